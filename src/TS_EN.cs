/*
 * Builds the English text table. It uses the same pattern and the same IDs, in the same order, as
 * TS_DE.GetStrings. GetStrings creates a fresh S, adds one English string per ID, and returns it,
 * caching nothing between calls. Placeholders, line breaks and Unity colour tags sit in the same
 * entries as in the German table, so code that formats or displays an entry behaves alike in both
 * languages.
 */
using UnityEngine;

public class TS_EN : TS {

	/// <summary>
	/// Only forwards to TS. GetStrings is static and needs no instance.
	/// </summary>
	public TS_EN() : base()
	{
	}

	/// <summary>
	/// Returns a newly built S. A new ID must also be added in TS_DE for the German table to cover
	/// it.
	/// </summary>
	public static S GetStrings()
	{
		// A new S per call, not a shared table.
		S strings = new S();

        strings.Add(ID.CREATE_NEW_FILE, "Create new file...");
        strings.Add(ID.CONNECTION_ERROR, "Connection error! Try again?");
        // {0} is a composite-format placeholder. Formatting with 5 gives "Played 5 times".
        strings.Add(ID.PLAYED_X_TIMES, "Played {0} times");
        strings.Add(ID.TYPE_FILE_NAME, "Type file name:");
        strings.Add(ID.WANT_TO_CLOSE_TUTORIAL, "Do you want to close tutorial?");
        strings.Add(ID.WANT_TO_OVERWRITE, "Do you want to overwrite this slot?");
        strings.Add(ID.WANT_TO_DELETE, "Do you want to delete this slot?");
        // Two arguments in order. Formatting with 3 and "Start" gives "Level 3: Start".
        strings.Add(ID.LEVEL_X_Y, "Level {0}: {1}");
        // The \n puts the first argument alone on line one and "by: " plus the second argument on
        // line two.
        strings.Add(ID.LEVEL_X_BY_Y, "{0}\nby: {1}");
        strings.Add(ID.WANT_TO_CLEAR, "Do you really want to clear the level?");
        strings.Add(ID.WANT_TO_LOAD, "Do you really want to load this level?");
        strings.Add(ID.COMMUNICATION_ERROR, "Communication error! Try again?");
        strings.Add(ID.WANT_TO_EXIT, "Do you really want exit?");
        strings.Add(ID.WANT_TO_RESET, "Are you sure you want to reset your progress?");

        // \n breaks each label. NEED_X_TO_UNLOCK has an empty middle line from \n\n and takes no
        // format argument.
        strings.Add(ID.AVAILABLE_IN_FULL_VERSION, "AVAILABLE IN\nFULL VERSION");
        strings.Add(ID.NEED_X_TO_UNLOCK, "YOU NEED\n\nTO UNLOCK");

        strings.Add(ID.CONTINUE, "CONTINUE");
        strings.Add(ID.QUIT_LEVEL, "QUIT LEVEL");

        // Texts for saving, testing, publishing and rating solutions. WANT_LOAD_SOLUTION states
        // that a loaded solution takes the place of the current one.
        strings.Add(ID.UNSAVED_CHANGES, "You have unsaved changes. Do you want to continue?");
        strings.Add(ID.NEED_TO_SAVE, "You first need to save level changes locally. Do you want to do it now?");
        strings.Add(ID.NEED_TO_TEST_AND_SOLVE, "You first need to test and SOLVE the level before publishing. You want to do it now?");
        strings.Add(ID.RATE_SOLUTION, "RATE SOLUTION");
        strings.Add(ID.SHARE_SOLUTION, "SHARE SOLUTION");
        strings.Add(ID.WANT_LOAD_SOLUTION, "Do you want to load this solution in place of your current one?");
        strings.Add(ID.WANT_CLEAR_SOLUTION, "Do you really want to clear solution?");
        strings.Add(ID.OK_BUTTON, "Ok");
        strings.Add(ID.DUPLICATE_SOLUTION, "Someone already put that solution, sorry");
        // {0} receives the state count. 4 gives "4 states".
        strings.Add(ID.STATE_COUNT, "{0} states");

        // One hint per level-editor tool, then the hints shown when configuring a placed piece.
        strings.Add(ID.LVLEDT_WRENCH, "Tap active tile to edit");
        strings.Add(ID.LVLEDT_CLEAR, "Tap anywhere to clear tile");
        strings.Add(ID.LVLEDT_FLOOR, "Tap anywhere to insert tile");
        strings.Add(ID.LVLEDT_PROGRAM, "Tap anywhere to insert program");
        strings.Add(ID.LVLEDT_SENTINEL, "Tap anywhere to insert sentinel");
        strings.Add(ID.LVLEDT_DOCUMENT, "Tap anywhere to insert document");
        strings.Add(ID.LVLEDT_SWITCH, "Tap anywhere to insert switch");
        strings.Add(ID.LVLEDT_TELEPORT, "Tap anywhere to insert teleport");
        strings.Add(ID.LVLEDT_LASERS1, "Tap anywhere to insert lasers from left to right");
        strings.Add(ID.LVLEDT_LASERS2, "Tap anywhere to insert lasers from south to north");
        // The 1 to 4 range is only stated in text here, and nothing in this table enforces it.
        strings.Add(ID.LVLEDT_CONFPROGRAM, "Configure program number by picking number from 1 to 4.");
        strings.Add(ID.LVLEDT_CONFSENTINEL, "Use buttons to add or delete last sentinel search path waypoints. Drag and drop waypoints to change the path.");
        strings.Add(ID.LVLEDT_CONFSWITCH, "Use buttons to select the switch work mode and the initial state. Tap on any lasers or other switches to connect them with this switch.");
        strings.Add(ID.LVLEDT_CONFTELEPORT, "Tap anywhere to select the teleport's destination.");
        strings.Add(ID.LVLEDT_CONFLASER, "Use the button to select the initial state of the laser barrier.");

        // First tutorial run. The \" escapes keep literal quotation marks around infiltrate.
        strings.Add(ID.QUICKGUIDE1_1, "Hacker! You sound a little hangover, so a quick reintroduction. Our employer pays you to \"infiltrate\" and obtain sensitive information.");
        strings.Add(ID.QUICKGUIDE1_2, "If your braincells didn't give you an idea yet - what you see is cyberspace, a safe connection to your first target, to be specific.");
        strings.Add(ID.QUICKGUIDE1_2B, "This is the graphical representation of your programs");
        strings.Add(ID.QUICKGUIDE1_2C, "And this is file your programs need to steal to complete an assignment");
        strings.Add(ID.QUICKGUIDE1_2D, "Follow my instruction and you just might recall something");
        strings.Add(ID.QUICKGUIDE1_3, "Open program view");
        strings.Add(ID.QUICKGUIDE1_4, "Move program view");
        strings.Add(ID.QUICKGUIDE1_5, "Drag and drop this state");
        strings.Add(ID.QUICKGUIDE1_6, "Another one");
        strings.Add(ID.QUICKGUIDE1_7, "Great! This is how you add states. Now, to delete them...");
        strings.Add(ID.QUICKGUIDE1_8, "Tap this state");
        strings.Add(ID.QUICKGUIDE1_9, "Tap X");
        strings.Add(ID.QUICKGUIDE1_10, "Now tap this one");
        strings.Add(ID.QUICKGUIDE1_11, "Just tap X");
        strings.Add(ID.QUICKGUIDE1_12, "Great! Your head is starting to work and it seems I might not be wasting my time, and our employer money, on you. Let's continue");
        strings.Add(ID.QUICKGUIDE1_13, "Add this state");
        strings.Add(ID.QUICKGUIDE1_14, "Click your program START node");
        // Unity rich-text tags colour GREY only where rich text is enabled on the displaying
        // component; otherwise the tags show as plain text.
        strings.Add(ID.QUICKGUIDE1_15, "Drag and drop a <color=grey>GREY</color> handle on new state...");
        strings.Add(ID.QUICKGUIDE1_16, "Ok! You created a condition so your program can change its state and actually do something useful");
        strings.Add(ID.QUICKGUIDE1_17, "Close program");
        strings.Add(ID.QUICKGUIDE1_18, "Tap PLAY to start and observe");
        // \n moves "Let's continue" onto its own line.
        strings.Add(ID.QUICKGUIDE1_19, "Great! You just stole... erm obtained your first data, Hacker!\nLet's continue");

        // Second tutorial run, on marking a tile red and changing state when a program stands on
        // it.
        strings.Add(ID.QUICKGUIDE2_1, "Now let's recall how to change direction of movement");
        strings.Add(ID.QUICKGUIDE2_2, "Move system view");
        strings.Add(ID.QUICKGUIDE2_3, "Select the <color=red>RED</color> color");
        strings.Add(ID.QUICKGUIDE2_4, "Tap on this floor tile");
        strings.Add(ID.QUICKGUIDE2_5, "Great! You marked a tile in your program's memory. Your programs can now react differently when they reach it");
        strings.Add(ID.QUICKGUIDE2_6, "Open the program view");
        strings.Add(ID.QUICKGUIDE2_7, "Add this state");
        strings.Add(ID.QUICKGUIDE2_8, "And THIS one");
        strings.Add(ID.QUICKGUIDE2_9, "Select START state");
        strings.Add(ID.QUICKGUIDE2_10, "Drag and drop a <color=grey>GREY</color> handle");
        strings.Add(ID.QUICKGUIDE2_11, "Drag and drop a <color=red>RED</color> handle");
        strings.Add(ID.QUICKGUIDE2_12, "Last condition means your program will change state when it stands on a <color=red>RED</color> tile");
        strings.Add(ID.QUICKGUIDE2_13, "Press PLAY and observe");
        strings.Add(ID.QUICKGUIDE2_14, "Great!\nTo the next system then...");

        // Lines after the second tutorial run, including the hint about switches.
        strings.Add(ID.QUICKGUIDE2X, "Now show me what we are paying you for, repeat what you've learned...");
        strings.Add(ID.QUICKGUIDE2Y, "Good, try another one! Keep in mind less resources (states) used means bigger reward!");
        strings.Add(ID.QUICKGUIDE2Z, "Hint for this system! This is a switch - it is activated when stepped on by a program.");
        strings.Add(ID.QUICKGUIDE2ZZ, "What? I don't know what it's doing! It's your task to figure it out!");
 
        // Third tutorial run. Letter-suffixed IDs such as 3_9B and 3_14B follow the numbered step
        // they belong after.
        strings.Add(ID.QUICKGUIDE3_1, "This is where the magic happens...");     
        strings.Add(ID.QUICKGUIDE3_2, "Select <color=red>RED</color>...");
        strings.Add(ID.QUICKGUIDE3_3, "Mark THIS tile");
        strings.Add(ID.QUICKGUIDE3_4, "Now THIS");
        strings.Add(ID.QUICKGUIDE3_6, "Open the program view");
        strings.Add(ID.QUICKGUIDE3_7, "Add THIS state");
        strings.Add(ID.QUICKGUIDE3_8, "And THIS one");
        strings.Add(ID.QUICKGUIDE3_9, "And finally THIS one");
        strings.Add(ID.QUICKGUIDE3_9B, "When program goes into this empty state it will pause until it exits that state in next step(s)");
        strings.Add(ID.QUICKGUIDE3_10, "Tap START state");        
        strings.Add(ID.QUICKGUIDE3_11, "Drag and drop a <color=grey>GREY</color> handle");       
        strings.Add(ID.QUICKGUIDE3_12, "Now drag and drop a <color=red>RED</color> handle");  
        // Two tagged spans, red then blue. Each closes before the next opens.
        strings.Add(ID.QUICKGUIDE3_13, "Again, drag a <color=red>RED</color> handle but drop it specifically on the <color=blue>BLUE</color> handle");
        strings.Add(ID.QUICKGUIDE3_14, "Great! You've created a special condition that changes state and also changes tile color");
        strings.Add(ID.QUICKGUIDE3_14B, "Tap THIS state");        
        strings.Add(ID.QUICKGUIDE3_15, "Finally drag and drop a <color=blue>BLUE</color> handle");
        strings.Add(ID.QUICKGUIDE3_16, "Tap PLAY and observe...");
        // Ends with a trailing \n, so the displayed text ends in an empty line.
        strings.Add(ID.QUICKGUIDE3_17A, "In some situations you may need to have your program wait a certain amount of steps without executing an action. You can use a single state of multiple color changes instead of a series of blank states.\n");
        strings.Add(ID.QUICKGUIDE3_17, "That's all for now, Hacker. Good luck with your next assignments!");       

        // Shown when a change is attempted before a restart.
        strings.Add(ID.PRESS_RESTART, "Press RESTART first before modifying");

        // Plain chapter and epilogue titles without placeholders.
        strings.Add(ID.CHAPTER1, "Chapter 1");
        strings.Add(ID.CHAPTER2, "Chapter 2");
        strings.Add(ID.CHAPTER3, "Chapter 3");
        strings.Add(ID.CHAPTER4, "Chapter 4");
        strings.Add(ID.EPILOGUE, "Epilogue");
      

		// Returns the table filled with every entry above.
		return strings;
	}
}
