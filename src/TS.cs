/*
 * Looks up user-facing strings by ID in the table of the current language. TS_array holds one
 * getter per language, indexed by Translator.currentLangID, and the first table is kept as
 * nativeStrings for fallback. T tries the current table, then the native one, then returns a
 * placeholder. Reinit must be called after the language index changes, because currentStrings is
 * otherwise fixed when the class is first used.
 */
using System.Collections.Generic;

public class TS
{
    /// <summary>
    /// Named Dictionary&lt;ID, string&gt; type returned by each language getter.
    /// </summary>
    public class S : Dictionary<ID, string>
    {
    }

    public delegate S GetStringsDelegate();

    /// <summary>
    /// Its order is the index space for Translator.currentLangID, eight entries 0 to 7. It must
    /// stay declared above the two fields below: static initializers run in text order and would
    /// otherwise read a null array.
    /// </summary>
    static GetStringsDelegate[] TS_array = new GetStringsDelegate[]
        {
            TS_EN.GetStrings,
            TS_PL.GetStrings,
            TS_IT.GetStrings,
            TS_DE.GetStrings,
            TS_ES.GetStrings,
            TS_PT.GetStrings,
            TS_RU.GetStrings,
            TS_FR.GetStrings
        };

    static S nativeStrings = TS_array[0]();
    static S currentStrings = TS_array[Translator.currentLangID]();

    /// <summary>
    /// Rebuilds the current table by calling its getter again; nativeStrings is never rebuilt.
    /// </summary>
    public static void Reinit()
    {
        currentStrings = TS_array[Translator.currentLangID]();
    }

    /// <summary>
    /// An ID missing from both tables, such as LEVEL_X_Y, returns "string#LEVEL_X_Y", since the
    /// enum formats as its member name.
    /// </summary>
    public static string T(ID stringID)
    {
        if (currentStrings.ContainsKey(stringID))
            return currentStrings[stringID];
        else if (nativeStrings.ContainsKey(stringID))
            return nativeStrings[stringID];
        else
            return string.Format("string#{0}", stringID);
    }

    /// <summary>
    /// Keys shared by all language tables; members get consecutive implicit values, so inserting
    /// one renumbers those after it.
    /// </summary>
    public enum ID
    {
        CREATE_NEW_FILE,
        CONNECTION_ERROR,
        PLAYED_X_TIMES,
        WANT_TO_CLOSE_TUTORIAL,
        TYPE_FILE_NAME,
        WANT_TO_OVERWRITE,
        WANT_TO_DELETE,
        LEVEL_X_Y,
        LEVEL_X_BY_Y,
        WANT_TO_CLEAR,
        WANT_TO_LOAD,
        COMMUNICATION_ERROR,
        WANT_TO_EXIT,
        WANT_TO_RESET,
        AVAILABLE_IN_FULL_VERSION,
        NEED_X_TO_UNLOCK,
        CONTINUE,
        QUIT_LEVEL,
        UNSAVED_CHANGES,
        NEED_TO_SAVE,
        NEED_TO_TEST_AND_SOLVE,
        RATE_SOLUTION,
        SHARE_SOLUTION,
        OK_BUTTON,
        DUPLICATE_SOLUTION,
        WANT_LOAD_SOLUTION,
        WANT_CLEAR_SOLUTION,
        STATE_COUNT,

        LVLEDT_WRENCH,
        LVLEDT_CLEAR,
        LVLEDT_FLOOR,
        LVLEDT_PROGRAM,
        LVLEDT_SENTINEL,
        LVLEDT_DOCUMENT,
        LVLEDT_SWITCH,
        LVLEDT_TELEPORT,
        LVLEDT_LASERS1,
        LVLEDT_LASERS2,
        LVLEDT_CONFPROGRAM,
        LVLEDT_CONFSENTINEL,
        LVLEDT_CONFSWITCH,
        LVLEDT_CONFTELEPORT,
        LVLEDT_CONFLASER,

        QUICKGUIDE1_1,
        QUICKGUIDE1_2,
        QUICKGUIDE1_2B,
        QUICKGUIDE1_2C,
        QUICKGUIDE1_2D,
        QUICKGUIDE1_3,
        QUICKGUIDE1_4,
        QUICKGUIDE1_5,
        QUICKGUIDE1_6,
        QUICKGUIDE1_7,
        QUICKGUIDE1_8,
        QUICKGUIDE1_9,
        QUICKGUIDE1_10,
        QUICKGUIDE1_11,
        QUICKGUIDE1_12,
        QUICKGUIDE1_13,
        QUICKGUIDE1_14,
        QUICKGUIDE1_15,
        QUICKGUIDE1_16,
        QUICKGUIDE1_17,
        QUICKGUIDE1_18,
        QUICKGUIDE1_19,

        QUICKGUIDE2_1,
        QUICKGUIDE2_2,
        QUICKGUIDE2_3,
        QUICKGUIDE2_4,
        QUICKGUIDE2_5,
        QUICKGUIDE2_6,
        QUICKGUIDE2_7,
        QUICKGUIDE2_8,
        QUICKGUIDE2_9,
        QUICKGUIDE2_10,
        QUICKGUIDE2_11,
        QUICKGUIDE2_12,
        QUICKGUIDE2_13,
        QUICKGUIDE2_14,
        QUICKGUIDE2X,
        QUICKGUIDE2Y,
        QUICKGUIDE2Z,
        QUICKGUIDE2ZZ,

        QUICKGUIDE3_1,
        QUICKGUIDE3_2,
        QUICKGUIDE3_3,
        QUICKGUIDE3_4,
        QUICKGUIDE3_6,
        QUICKGUIDE3_7,
        QUICKGUIDE3_8,
        QUICKGUIDE3_9,
        QUICKGUIDE3_9B,
        QUICKGUIDE3_10,
        QUICKGUIDE3_11,
        QUICKGUIDE3_12,
        QUICKGUIDE3_13,
        QUICKGUIDE3_14,
        QUICKGUIDE3_14B,
        QUICKGUIDE3_15,
        QUICKGUIDE3_16,
        QUICKGUIDE3_17A,
        QUICKGUIDE3_17,

        PRESS_RESTART,

        CHAPTER1,
        CHAPTER2,
        CHAPTER3,
        CHAPTER4,
        EPILOGUE
    };
}
