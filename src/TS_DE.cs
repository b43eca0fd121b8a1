/*
 * Builds the German text table for the game. GetStrings creates a new S, calls Add once per entry
 * with an ID key and its German text, and returns the filled table. The entries come in groups:
 * confirmation and error dialogs, menu and lock labels, level-editor hints, three runs of tutorial
 * lines, and chapter titles. Nothing is cached, so each call allocates and fills a fresh S, and a
 * caller that wants to reuse the table must keep the returned instance. TS_EN.GetStrings fills
 * exactly the same IDs in the same order, so one ID resolves in either language.
 */
using UnityEngine;

public class TS_DE : TS {

	/// <summary>
	/// The constructor only forwards to TS. GetStrings is static and needs no instance of this
	/// class.
	/// </summary>
	public TS_DE() : base()
	{
	}

	/// <summary>
	/// Returns a newly built S. Every ID here also appears in TS_EN, so keeping the two languages
	/// in step means adding any new ID to both methods.
	/// </summary>
	public static S GetStrings()
	{
		// A new S is created on every call rather than shared between calls.
		S strings = new S();

        // General dialog texts. Most are questions, and the caller decides what a yes or no answer
        // does.
        strings.Add(ID.CREATE_NEW_FILE, "Bilden Sie eine neue Datei...");
        strings.Add(ID.CONNECTION_ERROR, "Verbindungsfehler! Versuchen Sie es noch mal?");
        // {0} is a composite-format placeholder. If this text goes through string.Format with 5 as
        // the first argument, it reads "Gespielt 5 -mal". Without formatting, the braces stay in
        // the text.
        strings.Add(ID.PLAYED_X_TIMES, "Gespielt {0} -mal");
        strings.Add(ID.TYPE_FILE_NAME, "Schreiben Sie den Dateinamen ein:");
        strings.Add(ID.WANT_TO_CLOSE_TUTORIAL, "Wollen Sie  die Einführung schließen?");
        strings.Add(ID.WANT_TO_OVERWRITE, "Wollen Sie diese Position überschreiben?");
        strings.Add(ID.WANT_TO_DELETE, "Wollen Sie diese Position löschen?");
        // Takes two arguments in order. Formatting with 3 and "Start" gives "Stufe 3: Start".
        strings.Add(ID.LEVEL_X_Y, "Stufe {0}: {1}");
        // The \n splits the result into two lines. The first argument stands alone on line one,
        // and "Autor: " plus the second argument makes line two.
        strings.Add(ID.LEVEL_X_BY_Y, "{0}\nAutor: {1}");
        strings.Add(ID.WANT_TO_CLEAR, "Wollen Sie wirklich die Stufe zurücksetzen?");
        strings.Add(ID.WANT_TO_LOAD, "Wollen Sie wirklich diese Stufe einlesen?");
        strings.Add(ID.COMMUNICATION_ERROR, "Verbindungsfehler! Noch einmal versuchen?");
        strings.Add(ID.WANT_TO_EXIT, "Wollen Sie wirklich ausgehen?");
        strings.Add(ID.WANT_TO_RESET, "Seien Sie sicher?");

        // Upper-case lock labels broken by \n. NEED_X_TO_UNLOCK holds \n\n, so it has an empty
        // middle line between its two text lines, and it has no format placeholder.
        strings.Add(ID.AVAILABLE_IN_FULL_VERSION, "ERHÄLTLICH\nIN VOLLVERSION");
        strings.Add(ID.NEED_X_TO_UNLOCK, "SIE BRAUCHEN DAS\n\nUM ZU ENTSPERREN");

        // Short upper-case labels, as in the English table.
        strings.Add(ID.CONTINUE, "SETZ ES FORT");
        strings.Add(ID.QUIT_LEVEL, "AUSGANG");

        // Texts for saving, testing, publishing and rating level solutions. NEED_TO_TEST_AND_SOLVE
        // writes LÖSEN in capitals to stress it, matching SOLVE in the English text.
        strings.Add(ID.UNSAVED_CHANGES, "Sie haben nicht gespeicherte Änderungen. Wollen Sie es trotzdem fortsetzen?");
        strings.Add(ID.NEED_TO_SAVE, "Sie müssen Änderungen in Ihrer Stufe speichern. Wollen Sie es jetzt machen?");
        strings.Add(ID.NEED_TO_TEST_AND_SOLVE, "Vor der Stufeveröffentlichung müssen Sie sie testen und erfolgreich LÖSEN. Wollen Sie es jetzt machen?");
        strings.Add(ID.RATE_SOLUTION, "LÖSUNG BENOTEN");
        strings.Add(ID.SHARE_SOLUTION, "LÖSUNG SCHICKEN");
        strings.Add(ID.WANT_LOAD_SOLUTION, "Wollen Sie diese Lösung einlesen?");
        strings.Add(ID.WANT_CLEAR_SOLUTION, "Wollen Sie bestimmt die Lösung entfernen?");
        strings.Add(ID.OK_BUTTON, "Ok");
        strings.Add(ID.DUPLICATE_SOLUTION, "Jemand hat schon früher solche Lösung eingetragen, Entschuldigung");
        // {0} receives the number of states. Formatting with 4 gives "4 Zustände".
        strings.Add(ID.STATE_COUNT, "{0} Zustände");

        // One hint per level-editor tool, followed by the configuration hints shown for an already
        // placed piece.
        strings.Add(ID.LVLEDT_WRENCH, "Drücken Sie einen aktiven Teil an, um ihn zu konfigurieren");
        strings.Add(ID.LVLEDT_CLEAR, "Drücken Sie in einem beliebigen Platz an, um den Teil zu löschen");
        strings.Add(ID.LVLEDT_FLOOR, "Drücken Sie in einem beliebigen Platz an, um einen Boden hineinzustellen");
        strings.Add(ID.LVLEDT_PROGRAM, "Drücken Sie in einem beliebigen Platz an, um ein Programm hineinzustellen");
        strings.Add(ID.LVLEDT_SENTINEL, "Drücken Sie in einem beliebigen Platz an, um einen Wachmann hineinzustellen");
        strings.Add(ID.LVLEDT_DOCUMENT, "Drücken Sie in einem beliebigen Platz an, um einen Dokument hineinzustellen");
        strings.Add(ID.LVLEDT_SWITCH, "Drücken Sie in einem beliebigen Platz an, um einen Umschalter hineinzustellen");
        strings.Add(ID.LVLEDT_TELEPORT, "Drücken Sie in einem beliebigen Platz an, um ein Teleport hineinzustellen");
        // LASERS1 and LASERS2 differ only in the laser direction they describe: left to right, and
        // top to bottom of the board.
        strings.Add(ID.LVLEDT_LASERS1, "Drücken Sie in einem beliebigen Platz an, um Laser von links bis rechts hineinzustellen");
        strings.Add(ID.LVLEDT_LASERS2, "Drücken Sie in einem beliebigen Platz an, um Laser von oben bis unten des Brettes hineinzustellen");
        // The 1 to 4 range exists only as text here, and nothing in this table limits the chosen
        // number.
        strings.Add(ID.LVLEDT_CONFPROGRAM, "Konfigurieren Sie den Programmnummer, indem Sie eine Zahl von 1 bis 4 wählen");
        strings.Add(ID.LVLEDT_CONFSENTINEL, "Nutzen Sie Knöpfe, um den letzten Routepunkt des Wachmannes zuzugeben oder zu entfernen. Zieh zugegebene Routepunkten durch, um die Patrouillenroute des Wachmannes zu ändern.");
        strings.Add(ID.LVLEDT_CONFSWITCH, "Nutzen Sie Knöpfe, um Verhaltensweise des Umschalters zu wählen und seine Anfangszustand zu bestimmen. Klicke einen beliebigen Laser oder einen anderen Umschalter, um ihn mit diesem Umschalter zu verbinden.");
        strings.Add(ID.LVLEDT_CONFTELEPORT, "Drücken Sie in einem beliebigen Platz an, um den Zielort dieses Teleports zu wählen.");
        strings.Add(ID.LVLEDT_CONFLASER, "Nutzen Sie den Knopf, um den Anfangszustand der Laserbarriere zu bestimmen.");

        // First tutorial run. The \" escapes put literal quotation marks around Infiltriren in the
        // shown text.
        strings.Add(ID.QUICKGUIDE1_1, "Hacker! Du scheinst ein bisschen verkatert, also eine kleine Erinnerung. Unser Arbeitgeber zahlt Dir für das \"Infiltriren\" und das Erlangen von vertraulichen Informationen.");
        strings.Add(ID.QUICKGUIDE1_2, "Wenn Deine grauen Zellen noch nicht kapieren - das, was du siehst, ist das Cyberspace, eine sichere Verbindung zu deinem ersten Ziel, um genau zu sein.");
        strings.Add(ID.QUICKGUIDE1_2B, "Das ist eine graphische Darstellung Deines Programms");
        strings.Add(ID.QUICKGUIDE1_2C, "Das ist die Datei, die Dein Programm stehlen muss, um die Aufgabe zu beenden");
        strings.Add(ID.QUICKGUIDE1_2D, "Hör auf meine Anweisungen und vielleicht erinnerst Du Dich an etwas");
        strings.Add(ID.QUICKGUIDE1_3, "Öffne den Programmblick");
        strings.Add(ID.QUICKGUIDE1_4, "Verschiebe den Blick");
        strings.Add(ID.QUICKGUIDE1_5, "Zieh diesen Zustand durch und lass ihn fallen");
        strings.Add(ID.QUICKGUIDE1_6, "Noch einen");
        strings.Add(ID.QUICKGUIDE1_7, "Prima! So gibt man Zustände zu. Jetzt das Löschen...");
        strings.Add(ID.QUICKGUIDE1_8, "Berühr diesen Zustand");
        strings.Add(ID.QUICKGUIDE1_9, "Drück X an");
        strings.Add(ID.QUICKGUIDE1_10, "Jetzt berühr diesen");
        strings.Add(ID.QUICKGUIDE1_11, "Noch einmal drück X an");
        strings.Add(ID.QUICKGUIDE1_12, "Ok! Dein Kopf beginnt zu arbeiten. Vielleicht verschwende ich keine Zeit und kein Geld unseres Arbeitgebers für. Gehen wir weiter");
        strings.Add(ID.QUICKGUIDE1_13, "Gib diesen Zustand zu");
        strings.Add(ID.QUICKGUIDE1_14, "Wähl diesen Anfangszustand");   
        // <color=grey>…</color> is Unity rich-text markup. It shows as coloured text only where
        // the displaying component has rich text enabled; elsewhere the tags appear literally. The
        // colour keywords stay in English inside German text because Unity only recognises its own
        // names.
        strings.Add(ID.QUICKGUIDE1_15, "Zieh den <color=grey>GRAU</color> Henkel durch und lass ihn auf den neuen Zustand fallen...");
        strings.Add(ID.QUICKGUIDE1_16, "Ok! Du hast eine Voraussetzung gebildet, dank dem dein Programm sein Zustand ändern und etwas Nützliches machen wird");
        strings.Add(ID.QUICKGUIDE1_17, "Schließe den Programm");
        strings.Add(ID.QUICKGUIDE1_18, "Drück PLAY an, um anzufangen und beobachte");
        // \n moves "Gehen wir weiter" onto its own line.
        strings.Add(ID.QUICKGUIDE1_19, "Hervorragend! Gerade hast Du erste Dateien gestohl... d.h. erlagt, Hacker!\nGehen wir weiter");

        // Second tutorial run, on marking tiles and reacting to them. Red handles and red tiles
        // are tagged the same way as the grey handle.
        strings.Add(ID.QUICKGUIDE2_1, "Es ist Zeit, sich daran zu erinnern, wie man die Bewegungsrichtung ändert");
        strings.Add(ID.QUICKGUIDE2_2, "Verschiebe den Blick");
        strings.Add(ID.QUICKGUIDE2_3, "Wähl <color=red>ROTE</color> Farbe");
        strings.Add(ID.QUICKGUIDE2_4, "Berühr dieses Plättchen");
        strings.Add(ID.QUICKGUIDE2_5, "Super! Du hast das Plättchen im Programmspeicher markiert. Deine Programmen können jetzt reagieren, wenn sie es betreten");
        strings.Add(ID.QUICKGUIDE2_6, "Öffne den Programm");
        strings.Add(ID.QUICKGUIDE2_7, "Gib DIESEN Zustand zu");
        strings.Add(ID.QUICKGUIDE2_8, "Jetzt DIESEN");
        strings.Add(ID.QUICKGUIDE2_9, "Wähl diesen Anfangszustand");
        strings.Add(ID.QUICKGUIDE2_10, "Zieh den <color=grey>GRAU</color> Henkel durch");
        strings.Add(ID.QUICKGUIDE2_11, "Zieh den <color=red>ROT</color> Henkel durch");
        // The tag wraps the whole word ROTEN, so the colour covers the full inflected adjective.
        strings.Add(ID.QUICKGUIDE2_12, "Die letzte Voraussetzung bedeutet, dass dein Programm sein Zustand ändert, sobald er das <color=red>ROTEN</color> Plättchen betretet");
        strings.Add(ID.QUICKGUIDE2_13, "Drück PLAY an und beobachte");
        strings.Add(ID.QUICKGUIDE2_14, "Toll! \nZum nächsten System...");

        // Lines after the second tutorial run, including the hint about switches used in a later
        // system.
        strings.Add(ID.QUICKGUIDE2X, "Jetzt zeig uns, wofür wir Dir zahlen, wiederhole, was Du gelernt hast...");
        strings.Add(ID.QUICKGUIDE2Y, "Gut, versuch nochmals! Vergiss nicht, dass je weniger Vorräte (Zustände) du benutzest, desto größeren Preis bekommst Du!");
        strings.Add(ID.QUICKGUIDE2Z, "Ein Tipp zu diesem System! Das ist ein Schalter – er wird aktiviert, wenn ein Programm auf ihn tritt.");
        strings.Add(ID.QUICKGUIDE2ZZ, "Was? Ich weiß nicht, was er da tut! Das ist Deine Aufgabe, um das zu ergründen!");
 
        // Third tutorial run. Letter-suffixed IDs such as 3_9B and 3_14B are added right after the
        // numbered step they follow.
        strings.Add(ID.QUICKGUIDE3_1, "Jetzt beginnt die Zauberei.\nVerschiebe den Blick...");     
        strings.Add(ID.QUICKGUIDE3_2, "Wähl die <color=red>ROTE</color> Farbe...");
        strings.Add(ID.QUICKGUIDE3_3, "Markier dieses Plättchen");
        strings.Add(ID.QUICKGUIDE3_4, "Jetzt dieses");
        strings.Add(ID.QUICKGUIDE3_6, "Öffne den Programm");
        strings.Add(ID.QUICKGUIDE3_7, "Gib DIESEN Zustand");
        strings.Add(ID.QUICKGUIDE3_8, "Jetzt DIESEN");
        strings.Add(ID.QUICKGUIDE3_9, "Am Ende DIESEN");
        strings.Add(ID.QUICKGUIDE3_9B, "Wenn dein Programm in diesen Zustand kommt, hielt es an, bis es ihn in nächsten Schritten verlässt");
        strings.Add(ID.QUICKGUIDE3_10, "Drück diesen Anfangszustand an");
        strings.Add(ID.QUICKGUIDE3_11, "Zieh den <color=grey>GRAU</color> Henkel durch");
        strings.Add(ID.QUICKGUIDE3_12, "Zieh den <color=red>ROT</color> Henkel durch");
        // Holds two tagged spans in one string, red then blue. Each opening tag is closed before
        // the next one starts, so nesting stays flat.
        strings.Add(ID.QUICKGUIDE3_13, "Zieh es jetzt durch <color=red>ROT</color> HENKEL aber lass ihn auf den <color=blue>BLAUEN</color> Henkel fallen");
        strings.Add(ID.QUICKGUIDE3_14, "Proma! Du hast eine speziellen Voraussetzung gebildet, die den Zustand, aber auch die Farbe des Plättchens ändert");
        strings.Add(ID.QUICKGUIDE3_14B, "Druck DIESEN Zustand an");
        strings.Add(ID.QUICKGUIDE3_15, "Zum Schluss zieh den <color=blue>BLAUEN</color> Henkel durch");
        strings.Add(ID.QUICKGUIDE3_16, "Drück PLAY an und beobachte");
        // The longest tutorial text here. It has no markup or line breaks, so any wrapping is left
        // to the displaying component.
        strings.Add(ID.QUICKGUIDE3_17A, "Es kann passieren, dass eines der Programmen eine bestimmte  Schrittenanzahl warten müssen wird, auf einem Platz stehend und nichts machend. Du kannst dann, anstatt einigen leeren Zuständen, einen nutzen, der die Farbe des Klötzchens, auf dem das Programm steht, ändern wird.");
        strings.Add(ID.QUICKGUIDE3_17, "Soweit alles, Hacker. Viel Erfolg mit nächsten Aufträgen!");

        // Shown when a change is attempted while a run has not been restarted.
        strings.Add(ID.PRESS_RESTART, "Vor der Modifikation drück RESTART an");

        // Plain chapter and epilogue titles without placeholders.
        strings.Add(ID.CHAPTER1, "Kapitel 1");
        strings.Add(ID.CHAPTER2, "Kapitel 2");
        strings.Add(ID.CHAPTER3, "Kapitel 3");
        strings.Add(ID.CHAPTER4, "Kapitel 4");
        strings.Add(ID.EPILOGUE, "Epilog");


		// Hands the caller the table filled with every entry above.
		return strings;
	}
}
