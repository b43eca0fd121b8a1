/// <summary>
/// Builds the Italian text table: a static method creates a TS.S, registers one Italian string per
/// TS.ID key through Add, and returns the filled object. Nothing is kept between calls, so each
/// call of GetStrings allocates and fills a new table and no caller shares an instance through this
/// class. By ID prefix the entries fall into groups: general prompts and labels, level-editor hints
/// (LVLEDT_), three tutorial runs (QUICKGUIDE1 to QUICKGUIDE3), a restart prompt and chapter
/// titles. Some values carry format items such as {0}, \n line breaks, escaped quotes or
/// &lt;color=...&gt; spans, all stored as literal text.
/// </summary>
public class TS_IT : TS
{
    /// <summary>
    /// Static, so it is called on the type rather than on an instance, even though TS_IT derives
    /// from TS. It takes no input and reads no fields, so its result is fixed by the literals
    /// below. Each ID is added only once in this body, so repeated keys never reach Add here.
    /// </summary>
    public static TS.S GetStrings()
    {
        // A new instance per call: changes one caller makes to the returned table are not seen by
        // others, and a later call rebuilds it from these literals.
        TS.S s = new TS.S();

        s.Add(TS.ID.CREATE_NEW_FILE,                  "Creare un nuovo file...");
        s.Add(TS.ID.CONNECTION_ERROR,                 "Connessione errata ! Riprovare?");
        // {0} is a composite-format item: passed through string.Format with 5, it yields "Giocato
        // 5 volta/e". The "volta/e" form covers singular and plural in one string, so no text is
        // chosen by count.
        s.Add(TS.ID.PLAYED_X_TIMES,                   "Giocato {0} volta/e");
        s.Add(TS.ID.TYPE_FILE_NAME,                   "Digitare il nome del file:");
        s.Add(TS.ID.WANT_TO_CLOSE_TUTORIAL,           "Vuoi chiudere l'introduzione?");
        s.Add(TS.ID.WANT_TO_OVERWRITE,                "Vuoi sovrascrivere questa posizione?");
        s.Add(TS.ID.WANT_TO_DELETE,                   "Vuoi eliminare questa posizione?");
        // Two format items numbered from zero: string.Format with 3 and "Intro" gives "Level 3:
        // Intro". Arguments bind in that order, and string.Format throws a FormatException if
        // fewer than two are passed.
        s.Add(TS.ID.LEVEL_X_Y,                        "Level {0}: {1}");
        // The \n splits the result over two lines: {0} alone on the first, and "autore: " followed
        // by {1} on the second.
        s.Add(TS.ID.LEVEL_X_BY_Y,                     "{0}\nautore: {1}");
        s.Add(TS.ID.WANT_TO_CLEAR,                    "Vuoi veramente azzerare il livello?");
        s.Add(TS.ID.WANT_TO_LOAD,                     "Vuoi veramente caricare questo livello?");
        s.Add(TS.ID.COMMUNICATION_ERROR,              "Errore di comunicazione! Riprovare?");
        s.Add(TS.ID.WANT_TO_EXIT,                     "Vuoi veramente uscire?");
        s.Add(TS.ID.WANT_TO_RESET,                    "Sei sicuro?");
        // The embedded \n breaks this upper-case label into two lines, unlike the single-line
        // CONTINUE and QUIT_LEVEL labels.
        s.Add(TS.ID.AVAILABLE_IN_FULL_VERSION,        "DISPONIBILI IN\nVERSIONE COMPLETA");
        // Despite the X in the ID, this string holds no format item; the double \n places an empty
        // line between its two words.
        s.Add(TS.ID.NEED_X_TO_UNLOCK,                 "NECESSARIO\n\nPER SBLOCARE");
        s.Add(TS.ID.CONTINUE,                         "CONTINUA");
        s.Add(TS.ID.QUIT_LEVEL,                       "USCITA");
        s.Add(TS.ID.UNSAVED_CHANGES,                  "Hai modifiche non salvate. sei sicuro che voi continuare?");
        s.Add(TS.ID.NEED_TO_SAVE,                     "Devi salvare le modifiche al tuo livello. Vuoi fare ora?");
        s.Add(TS.ID.NEED_TO_TEST_AND_SOLVE,           "Prima di pubblicazione del livello devi testarlo e passarlo con successo. Vuoi fare ora?");
        s.Add(TS.ID.RATE_SOLUTION,                    "TASSO LA SOLUZ.");
        s.Add(TS.ID.SHARE_SOLUTION,                   "PUBBLICA LA SOLUZ.");
        s.Add(TS.ID.WANT_LOAD_SOLUTION,               "Sei sicuro di voler caricare la soluzione?");
        s.Add(TS.ID.WANT_CLEAR_SOLUTION,              "Sei sicuro di voler cancellare la soluzione?");
        // OK_BUTTON is registered in this table, while TS_PL adds no entry for it, so the two
        // language tables do not hold identical key sets.
        s.Add(TS.ID.OK_BUTTON,                        "Ok");
        s.Add(TS.ID.DUPLICATE_SOLUTION,               "Qualcuno aveva già messo una tale soluzione, mi dispiace");
        // {0} takes the number of states; with 4 the text reads "4 Condizioni".
        s.Add(TS.ID.STATE_COUNT,                      "{0} Condizioni");
        
        // Level-editor hints under the LVLEDT_ prefix: first one per placing or clearing tool,
        // then one per element configuration mode.
        s.Add(TS.ID.LVLEDT_WRENCH,                    "Premere l'elemento attivo per configurarlo");
        s.Add(TS.ID.LVLEDT_CLEAR,                     "Clicca dovunque per rimuovere un elemento");
        s.Add(TS.ID.LVLEDT_FLOOR,                     "Clicca in qualsiasi punto per inserire il pavimento");
        s.Add(TS.ID.LVLEDT_PROGRAM,                   "Clicca ovunque per inserire il programma");
        s.Add(TS.ID.LVLEDT_SENTINEL,                  "Clicca ovunque per inserire la guardia");
        s.Add(TS.ID.LVLEDT_DOCUMENT,                  "Clicca ovunque per inserire il documento");
        s.Add(TS.ID.LVLEDT_SWITCH,                    "Clicca ovunque per inserire interruttore");
        s.Add(TS.ID.LVLEDT_TELEPORT,                  "Clicca ovunque per inserire teletrasporto");
        s.Add(TS.ID.LVLEDT_LASERS1,                   "Clicca ovunque per inserire i laser da sinistra a destra");
        s.Add(TS.ID.LVLEDT_LASERS2,                   "Clicca ovunque per inserire i laser da cima a fondo della tavola");
        // The range 1 to 4 appears only in this text; nothing in this method stores or checks it.
        s.Add(TS.ID.LVLEDT_CONFPROGRAM,               "Imposta numero del programma selezionando un numero da 1 a 4");
        s.Add(TS.ID.LVLEDT_CONFSENTINEL,              "Utilizza i pulsanti per aggiungere o rimuovere ultima guardia waypoint. Trascinare i waypoint aggiunti per modificare il percorso di una guardia di pattuglia.");
        s.Add(TS.ID.LVLEDT_CONFSWITCH,                "Utilizzare i pulsanti per selezionare il comportamento dello switch e determinare il suo stato iniziale. Clicca su qualsiasi laser o altro interruttore per connetterlo in combinazione con questo interruttore.");
        s.Add(TS.ID.LVLEDT_CONFTELEPORT,              "Clicca ovunque per selezionare la destinazione del teletrasporto.");
        s.Add(TS.ID.LVLEDT_CONFLASER,                 "Utilizzare il pulsante per determinare lo stato iniziale di una barriera laser.");
        
        // \" escapes a double quote inside the C# literal, so the stored text contains the quote
        // marks around "infiltrazione" themselves.
        s.Add(TS.ID.QUICKGUIDE1_1,                    "Hacker! Sembri un po stanco, così un piccolo promemoria. Il nostro datore di lavoro ti paga per \"infiltrazione\" e per ottenere informazioni riservate.");
        s.Add(TS.ID.QUICKGUIDE1_2,                    "Se il tuo cervello ancora non ha capito contattato - quello che vedi è il cyberspazio, connessione sicura al tuo primo obiettivo, per essere precisi. Segui le mie istruzioni, e forse qualcosa ti ricorderai.");
        // QUICKGUIDE1_2B, 1_2C and 1_2D carry letter suffixes on the QUICKGUIDE1_2 number rather
        // than numbers of their own.
        s.Add(TS.ID.QUICKGUIDE1_2B,                   "Questa è una rappresentazione grafica del Tuo programma");
        s.Add(TS.ID.QUICKGUIDE1_2C,                   "Questo è il file che il Tuo programma deve rubare per completare l'operazione");
        s.Add(TS.ID.QUICKGUIDE1_2D,                   "Segui le mie indicazioni e magari ti ricorderai qualcosa");
        s.Add(TS.ID.QUICKGUIDE1_3,                    "Apri la vista del programma");
        s.Add(TS.ID.QUICKGUIDE1_4,                    "Sposta la vista");
        s.Add(TS.ID.QUICKGUIDE1_5,                    "Trascina e rilascia lo stato");
        s.Add(TS.ID.QUICKGUIDE1_6,                    "Un altro");
        s.Add(TS.ID.QUICKGUIDE1_7,                    "Ottimo! Come si aggiunge stati. Ora l'eliminazione...");
        s.Add(TS.ID.QUICKGUIDE1_8,                    "Tocca questo stato");
        s.Add(TS.ID.QUICKGUIDE1_9,                    "Premi X");
        s.Add(TS.ID.QUICKGUIDE1_10,                   "Ora tocca questo");
        s.Add(TS.ID.QUICKGUIDE1_11,                   "Ancora una volta, premi X");
        s.Add(TS.ID.QUICKGUIDE1_12,                   "Ok! La tua testa inizia a lavorare. Forse non perdo di tempo e denaro del nostro datore di lavoro. Continuiamo");
        s.Add(TS.ID.QUICKGUIDE1_13,                   "Aggiungi questo stato");
        s.Add(TS.ID.QUICKGUIDE1_14,                   "Scegli lo stato di partenza");
        // The text between <color=grey> and </color> is stored with its tags; in these tutorial
        // strings every opening tag is closed by a matching </color>, and a rewrite should keep
        // those pairs intact.
        s.Add(TS.ID.QUICKGUIDE1_15,                   "Trascinare e rilasciare la maniglia <color=grey>griglia</color> sul nuovo stato...");
        s.Add(TS.ID.QUICKGUIDE1_16,                   "Ok! Hai creato una condizione grazie a quale il tuo programma cambia lo stato e fa qualcosa di utile");
        s.Add(TS.ID.QUICKGUIDE1_17,                   "Chiudi il programa");
        s.Add(TS.ID.QUICKGUIDE1_18,                   "Premi il PLAY per avviare e osservare");
        // The \n puts "Continuiamo" on its own line after the sentence.
        s.Add(TS.ID.QUICKGUIDE1_19,                   "Ottimo! Hai rubato ... cioè. Hai guadagnato i primi dati hacker.\nContinuiamo");
        
        s.Add(TS.ID.QUICKGUIDE2_1,                    "È ora di ricordare come cambiare la direzione del movimento");
        s.Add(TS.ID.QUICKGUIDE2_2,                    "Sposta la vista");
        s.Add(TS.ID.QUICKGUIDE2_3,                    "Scegli il <color=red>rosso</color> colore");
        s.Add(TS.ID.QUICKGUIDE2_4,                    "Tocca la piastra");
        s.Add(TS.ID.QUICKGUIDE2_5,                    "Ottimo! Hai segnato la piastra in memoria di programma. I tuoi programmi possono ora reagire quando si trova sopra");
        s.Add(TS.ID.QUICKGUIDE2_6,                    "Apri il programma");
        s.Add(TS.ID.QUICKGUIDE2_7,                    "Aggiungi questo stato");
        s.Add(TS.ID.QUICKGUIDE2_8,                    "Adesso questo");
        s.Add(TS.ID.QUICKGUIDE2_9,                    "Scegliere lo stato di partenza");
        s.Add(TS.ID.QUICKGUIDE2_10,                   "Trascinara la maniglia <color=grey>griglia</color>");
        s.Add(TS.ID.QUICKGUIDE2_11,                   "Trascinara la maniglia <color=red>rossa</color>");
        s.Add(TS.ID.QUICKGUIDE2_12,                   "L'ultima condizione significa che il Tuo programma cambierà il suo stato ogni volta che si trovera sul la piastra <color=red>rossa</color>");
        s.Add(TS.ID.QUICKGUIDE2_13,                   "Premi PLAY e osserva");
        s.Add(TS.ID.QUICKGUIDE2_14,                   "Ottimo!\nAll prossimo sistema...");
        // QUICKGUIDE2X, 2Y, 2Z and 2ZZ use letter suffixes instead of numbers and are added after
        // the numbered QUICKGUIDE2 run.
        s.Add(TS.ID.QUICKGUIDE2X,                     "Mostra cio che hai imparato ...");
        s.Add(TS.ID.QUICKGUIDE2Y,                     "Bene, prova di nuovo! Ricorda che meno risorse consumate (Stati) significa maggior premio!");
        s.Add(TS.ID.QUICKGUIDE2Z,                     "Suggerimento a questo sistema! Questo è un interruttore - si attiva quando arriva il  programma.");
        s.Add(TS.ID.QUICKGUIDE2ZZ,                    "Cosa? Non lo so che cosa fa! Questo e cio che devi scoprire!");
        
        s.Add(TS.ID.QUICKGUIDE3_1,                    "Ora comincia la magia...");
        s.Add(TS.ID.QUICKGUIDE3_2,                    "Ccegli il colore <color=red>rosso</color>...");
        s.Add(TS.ID.QUICKGUIDE3_3,                    "Marcara questa piastra");
        s.Add(TS.ID.QUICKGUIDE3_4,                    "Adesso questa");
        s.Add(TS.ID.QUICKGUIDE3_6,                    "Aperti il programma");
        s.Add(TS.ID.QUICKGUIDE3_7,                    "Aggiungi questo stato");
        s.Add(TS.ID.QUICKGUIDE3_8,                    "Adesso questo");
        s.Add(TS.ID.QUICKGUIDE3_9,                    "Alla fine questo");
        // The value begins with a space character, which is part of the stored string.
        s.Add(TS.ID.QUICKGUIDE3_9B,                   " Quando il programma si trova in questo stato si fermerà fino a quando non lo  lascerà  nelle seguenti passi");
        s.Add(TS.ID.QUICKGUIDE3_10,                   "Scegli lo stato di partenza");
        s.Add(TS.ID.QUICKGUIDE3_11,                   "Trascinara la maniglia <color=grey>griglia</color>");
        s.Add(TS.ID.QUICKGUIDE3_12,                   "Trascinara la maniglia <color=red>rossa</color>");
        // Two colour spans in one string, red and then blue, each closed by its own </color>.
        s.Add(TS.ID.QUICKGUIDE3_13,                   "Ora trascina <color=red>ROSSA</color> MANIGIA però rilasciarlo sul <color=blue>BLU</color> MANIGIA");
        s.Add(TS.ID.QUICKGUIDE3_14,                   "Ottimo! Hai creato una condizione speciale che modifica lo stato ma anche i colori delle tavole");
        s.Add(TS.ID.QUICKGUIDE3_14B,                  "Spingi QUESTO stato");
        s.Add(TS.ID.QUICKGUIDE3_15,                   "Alla fine trascinare <color=blue>BLU</color> MANIGIA");
        s.Add(TS.ID.QUICKGUIDE3_16,                   "Premi PLAY e osserva");
        s.Add(TS.ID.QUICKGUIDE3_17A,                  "Può accadere che uno dei programmi dovrà attendere un certo numero di passi, fermo in un posto facendo nulla. Sarà possibile utilizzare al posto di alcuni stati vuoti  uno cambiando il colore di cubo  sul quale sta il programma.");
        s.Add(TS.ID.QUICKGUIDE3_17,                   "Questo è tutto per ora hacker. Buona fortuna con altri ordini!");
        
        s.Add(TS.ID.PRESS_RESTART,                    "Prima della modifica, premere RESTART");

        // Each chapter title is its own literal with the number written in, not a {0} item, so
        // CHAPTER1 to CHAPTER4 and EPILOGUE are five separate keys.
        s.Add(TS.ID.CHAPTER1,                         "Capitolo 1");
        s.Add(TS.ID.CHAPTER2,                         "Capitolo 2");
        s.Add(TS.ID.CHAPTER3,                         "Capitolo 3");
        s.Add(TS.ID.CHAPTER4,                         "Capitolo 4");
        s.Add(TS.ID.EPILOGUE,                         "Epilogo");

        // The filled table goes back to the caller; this class keeps no reference to it.
        return s;
    }
}
