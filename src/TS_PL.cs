/// <summary>
/// Builds the Polish text table in the same way: GetStrings creates a TS.S, adds one Polish string
/// per TS.ID key with Add, and returns it. Each call allocates and fills a new object, and no
/// static field keeps it. The keys cover the same groups as the Italian table, from dialog prompts
/// through editor hints, three tutorial runs and chapter titles, though the Add calls come in a
/// slightly different order and OK_BUTTON is not among them. Values may hold {0} or {1} format
/// items, \n breaks, escaped quotes and &lt;color=...&gt; spans.
/// </summary>
public class TS_PL : TS
{
    /// <summary>
    /// Takes no parameters and touches no instance state, so the table it returns depends only on
    /// the literals in its body.
    /// </summary>
    public static TS.S GetStrings()
    {
        // A fresh instance per call; what one caller changes in it stays out of view of every
        // other caller.
        TS.S s = new TS.S();

        s.Add(TS.ID.CREATE_NEW_FILE,                  "Stwórz nowy plik...");
        s.Add(TS.ID.CONNECTION_ERROR,                 "Błąd połaczenia! Spróbować jeszcze raz?");
        // With 3 passed to string.Format, {0} makes "Grano 3 raz(y)"; "raz(y)" covers both noun
        // forms in one string instead of picking one from the count.
        s.Add(TS.ID.PLAYED_X_TIMES,                   "Grano {0} raz(y)");
        s.Add(TS.ID.TYPE_FILE_NAME,                   "Wpisz nazwę pliku:");
        // WANT_TO_OVERWRITE is added before WANT_TO_CLOSE_TUTORIAL here, the reverse of the order
        // in TS_IT.
        s.Add(TS.ID.WANT_TO_OVERWRITE,                "Czy chcesz nadpisać tę pozycję?");
        s.Add(TS.ID.WANT_TO_DELETE,                   "Czy chcesz usunąć tę pozycję?");
        s.Add(TS.ID.WANT_TO_CLOSE_TUTORIAL,           "Czy chcesz zamknąć wprowadzenie?");
        // Format items {0} and {1}: arguments 12 and "Start" give "Poziom 12: Start" through
        // string.Format, which throws if a format item has no matching argument.
        s.Add(TS.ID.LEVEL_X_Y,                        "Poziom {0}: {1}");
        // Two-line result: {0} alone on the first line, then "autor: " followed by {1} on the
        // second.
        s.Add(TS.ID.LEVEL_X_BY_Y,                     "{0}\nautor: {1}");
        s.Add(TS.ID.WANT_TO_CLEAR,                    "Czy naprawdę chcesz wyczyścić poziom?");
        s.Add(TS.ID.WANT_TO_LOAD,                     "Czy na pewno chcesz wczytać ten poziom?");
        s.Add(TS.ID.COMMUNICATION_ERROR,              "Błąd komunikacji! Spróbować jeszcze raz?");
        s.Add(TS.ID.WANT_TO_EXIT,                     "Na pewno chcesz wyjść?");
        s.Add(TS.ID.WANT_TO_RESET,                    "Czy jesteś pewien?");
        // The \n splits the upper-case label into "DOSTĘPNE" and "W PEŁNEJ WERSJI" on separate
        // lines.
        s.Add(TS.ID.AVAILABLE_IN_FULL_VERSION,        "DOSTĘPNE\nW PEŁNEJ WERSJI");
        // No format item despite the X in the ID; the two \n characters leave an empty line
        // between "POTRZEBUJESZ" and "BY ODBLOKOWAĆ".
        s.Add(TS.ID.NEED_X_TO_UNLOCK,                 "POTRZEBUJESZ\n\nBY ODBLOKOWAĆ");
        s.Add(TS.ID.CONTINUE,                         "KONTYNUUJ");
        s.Add(TS.ID.QUIT_LEVEL,                       "WYJŚCIE");
        s.Add(TS.ID.UNSAVED_CHANGES,                  "Masz niezapisane zmiany. Czy mimo to chcesz kontynować?");
        s.Add(TS.ID.NEED_TO_SAVE,                     "Musisz zapisać zmiany w swoim poziomie. Chcesz to zrobić teraz?");
        s.Add(TS.ID.NEED_TO_TEST_AND_SOLVE,           "Przed opublikowaniem poziomu musisz go przetestować i pomyślnie ROZWIĄZAĆ. Chcesz to zrobić teraz?");
        s.Add(TS.ID.RATE_SOLUTION,                    "OCEŃ ROZWIĄZANIE");
        s.Add(TS.ID.SHARE_SOLUTION,                   "WYŚLIJ ROZWIĄZANIE");
        s.Add(TS.ID.WANT_LOAD_SOLUTION,               "Czy na pewno chcesz wczytać to rozwiązanie?");
        s.Add(TS.ID.WANT_CLEAR_SOLUTION,              "Czy na pewno chcesz wyczyścić rozwiązanie?");  
        // This table registers no OK_BUTTON entry; the Add after WANT_CLEAR_SOLUTION goes straight
        // to DUPLICATE_SOLUTION.
        s.Add(TS.ID.DUPLICATE_SOLUTION,               "Ktoś wcześniej już umieścił takie rozwiązanie, przepraszamy");
        // With 7 for {0} the text reads "7 stanów"; the noun form stays the same whatever count is
        // passed.
        s.Add(TS.ID.STATE_COUNT,                      "{0} stanów");

        // LVLEDT_ entries: one hint per editor tool, followed by configuration hints for the
        // program, sentinel, switch, teleport and laser elements.
        s.Add(TS.ID.LVLEDT_WRENCH,                    "Naciśnij aktywny element by go skonfigurować");
        s.Add(TS.ID.LVLEDT_CLEAR,                     "Naciśnij w dowolnym miejscu aby usunąć element");
        s.Add(TS.ID.LVLEDT_FLOOR,                     "Naciśnij w dowolnym miejscu by wstawić podłogę");
        s.Add(TS.ID.LVLEDT_PROGRAM,                   "Naciśnij w dowolnym miejscu by wstawić program");
        s.Add(TS.ID.LVLEDT_SENTINEL,                  "Naciśnij w dowolnym miejscu by wstawić strażnika");
        s.Add(TS.ID.LVLEDT_DOCUMENT,                  "Nacisnij w dowolnym miejscu by wstawić dokument");
        s.Add(TS.ID.LVLEDT_SWITCH,                    "Naciśnij w dowolnym miejscu by wstawić przełącznik");
        s.Add(TS.ID.LVLEDT_TELEPORT,                  "Naciśnij w dowolnym miejscu by wstawić teleport");
        s.Add(TS.ID.LVLEDT_LASERS1,                   "Naciśnij w dowolnym miejscu by wstawić lasery od lewej do prawej");
        s.Add(TS.ID.LVLEDT_LASERS2,                   "Naciśnij w dowolnym miejscu by wstawić lasery od góry do dołu planszy");
        // The allowed range 1 to 4 is only stated in the text; this method neither stores nor
        // enforces any such limit.
        s.Add(TS.ID.LVLEDT_CONFPROGRAM,               "Skonfiguruj numer programu wybierając liczbę od 1 do 4");
        s.Add(TS.ID.LVLEDT_CONFSENTINEL,              "Użyj przycisków by dodać lub usunąć ostatni punkt trasy strażnika. Przeciągnij dodane punkty trasy by zmienić ścieżkę patrolową strażnika.");
        s.Add(TS.ID.LVLEDT_CONFSWITCH,                "Użyj przycisków by wybrać zachowanie przełącznika i określić jego stan początkowy. Kliknij dowolny laser lub inny przełącznik by połaczyć go z tym przełącznikiem.");
        s.Add(TS.ID.LVLEDT_CONFTELEPORT,              "Naciśnij w dowolnym miejscu by wybrać miejsce docelowe tego teleportu.");
        s.Add(TS.ID.LVLEDT_CONFLASER,                 "Użyj przycisku by określić stan początkowy laserowej bariery.");   
       
        // The \" sequences are C# escapes, so the stored text holds plain double quotes around
        // "infiltrowanie".
        s.Add(TS.ID.QUICKGUIDE1_1,                    "Hakerze! Wydajesz się trochę wczorajszy, więc małe przypomnienie. Nasz pracodawca płaci Ci za \"infiltrowanie\" i pozyskiwanie poufnych informacji.");
        s.Add(TS.ID.QUICKGUIDE1_2,                    "Jeśli Twoje szare komórki jeszcze nie kontaktują - to co widzisz to cyberprzestrzeń, bezpieczne połączenie do Twojego pierwszego celu, by być dokładnym. Wykonuj moje instrukcje, a może coś sobie przypomnisz.");
        // QUICKGUIDE1_2B, 1_2C and 1_2D extend the QUICKGUIDE1_2 step with letter suffixes; by
        // name they fall between QUICKGUIDE1_2 and QUICKGUIDE1_3.
        s.Add(TS.ID.QUICKGUIDE1_2B,                   "To jest graficzna reprezentacja Twojego programu");
        s.Add(TS.ID.QUICKGUIDE1_2C,                   "To jest plik, który Twój program musi wykraść by ukończyć zadanie");
        s.Add(TS.ID.QUICKGUIDE1_2D,                   "Słuchaj moich poleceń a może sobie coś przypomnisz");
        s.Add(TS.ID.QUICKGUIDE1_3,                    "Otwórz widok programu");
        s.Add(TS.ID.QUICKGUIDE1_4,                    "Przesuń widok");
        s.Add(TS.ID.QUICKGUIDE1_5,                    "Przeciągnij i upuść ten stan");
        s.Add(TS.ID.QUICKGUIDE1_6,                    "Jeszcze jeden");
        s.Add(TS.ID.QUICKGUIDE1_7,                    "Świetnie! Tak się dodaje stany. Teraz usuwanie...");
        s.Add(TS.ID.QUICKGUIDE1_8,                    "Dotknij ten stan");
        s.Add(TS.ID.QUICKGUIDE1_9,                    "Naciśnij X");
        s.Add(TS.ID.QUICKGUIDE1_10,                   "Teraz dotknij ten");
        s.Add(TS.ID.QUICKGUIDE1_11,                   "Ponownie naciśnij X");
        s.Add(TS.ID.QUICKGUIDE1_12,                   "Ok! Twoja głowa zaczyna pracować. Może nie tracę na Ciebie czasu i pieniędzy naszego pracodawcy. Kontynuujmy");
        s.Add(TS.ID.QUICKGUIDE1_13,                   "Dodaj ten stan");
        s.Add(TS.ID.QUICKGUIDE1_14,                   "Wybierz stan startowy");
        // The grey span opens with <color=grey> and closes with </color>; the trailing "..." lies
        // outside the span.
        s.Add(TS.ID.QUICKGUIDE1_15,                   "Przeciągnij i upuść <color=grey>SZARY</color> uchwyt na nowy stan...");
        s.Add(TS.ID.QUICKGUIDE1_16,                   "Ok! Stworzyłeś warunek dzięki któremu Twój program zmieni stan i zrobi coś pożytecznego");
        s.Add(TS.ID.QUICKGUIDE1_17,                   "Zamknij program");
        s.Add(TS.ID.QUICKGUIDE1_18,                   "Naciśnij PLAY by wystartować i obserwuj");
        // The \n places "Kontynuujmy" on its own line after the sentence.
        s.Add(TS.ID.QUICKGUIDE1_19,                   "Świetnie! Właśnie ukrad... tzn. pozyskałeś pierwsze dane, Hakerze!\nKontynuujmy");
        
        s.Add(TS.ID.QUICKGUIDE2_1,                    "Czas przypomnieć sobie jak zmienić kierunek ruchu");
        s.Add(TS.ID.QUICKGUIDE2_2,                    "Przesuń widok");
        s.Add(TS.ID.QUICKGUIDE2_3,                    "Wybierz <color=red>CZERWONY</color> kolor");
        s.Add(TS.ID.QUICKGUIDE2_4,                    "Dotknij tę płytkę");
        s.Add(TS.ID.QUICKGUIDE2_5,                    "Świetnie! Zaznaczyłeś płytkę w pamięci programu. Twoje programy mogą teraz zareagować gdy na niej staną");
        s.Add(TS.ID.QUICKGUIDE2_6,                    "Otwórz program");
        s.Add(TS.ID.QUICKGUIDE2_7,                    "Dodaj TEN stan");
        s.Add(TS.ID.QUICKGUIDE2_8,                    "Teraz TEN");
        s.Add(TS.ID.QUICKGUIDE2_9,                    "Wybierz stan startowy");
        s.Add(TS.ID.QUICKGUIDE2_10,                   "Przeciągnij <color=grey>SZARY</color> uchwyt");
        s.Add(TS.ID.QUICKGUIDE2_11,                   "Przeciągnij <color=red>CZERWONY</color> uchwyt");
        s.Add(TS.ID.QUICKGUIDE2_12,                   "Ostatni warunek oznacza, że Twój program zmieni swój stan gdy tylko stanie na <color=red>CZERWONEJ</color> płytce");
        s.Add(TS.ID.QUICKGUIDE2_13,                   "Naciśnij PLAY i obserwuj");
        s.Add(TS.ID.QUICKGUIDE2_14,                   "Świetnie!\nDo następnego systemu...");
        // QUICKGUIDE2X, 2Y, 2Z and 2ZZ follow the numbered QUICKGUIDE2 run and take letters as
        // suffixes.
        s.Add(TS.ID.QUICKGUIDE2X,                     "Teraz pokaż za co Ci płacimy, powtórz czego się nauczyłeś...");
        s.Add(TS.ID.QUICKGUIDE2Y,                     "Dobrze, spróbuj jeszcze raz! Pamiętając teraz, że mniej użytych zasobów (stanów) oznacza większą nagrodę!!");
        s.Add(TS.ID.QUICKGUIDE2Z,                     "Podpowiedź do tego systemu! To jest przełącznik - jest aktywowany gdy wejdzie na niego program.");
        s.Add(TS.ID.QUICKGUIDE2ZZ,                    "Co? Nie wiem co on robi! To Twoje zadanie by się dowiedzieć!");
        
        s.Add(TS.ID.QUICKGUIDE3_1,                    "Teraz zaczyna się magia...");
        s.Add(TS.ID.QUICKGUIDE3_2,                    "Wybierz <color=red>CZERWONY</color> kolor...");
        s.Add(TS.ID.QUICKGUIDE3_3,                    "Zaznacz tę płytkę");
        s.Add(TS.ID.QUICKGUIDE3_4,                    "Teraz tę");
        // The QUICKGUIDE3 run goes from 3_4 to 3_6, and both language tables add the same
        // QUICKGUIDE3 IDs.
        s.Add(TS.ID.QUICKGUIDE3_6,                    "Otwórz program");
        s.Add(TS.ID.QUICKGUIDE3_7,                    "Dodaj TEN stan");
        s.Add(TS.ID.QUICKGUIDE3_8,                    "Teraz TEN");
        s.Add(TS.ID.QUICKGUIDE3_9,                    "Na końcu TEN");
        s.Add(TS.ID.QUICKGUIDE3_9B,                   "Gdy twój program znajdzie się w tym stanie zatrzyma się do czasu aż go nie opuści w kolejnych krokach");
        s.Add(TS.ID.QUICKGUIDE3_10,                   "Naciśnij na stan startowy");
        s.Add(TS.ID.QUICKGUIDE3_11,                   "Przeciągnij <color=grey>SZARY</color> uchwyt");
        s.Add(TS.ID.QUICKGUIDE3_12,                   "Przeciągnij <color=red>CZERWONY</color> uchwyt");
        // Two tagged spans, red then blue, each closed by its own </color> before the text that
        // follows.
        s.Add(TS.ID.QUICKGUIDE3_13,                   "Teraz przeciągnij <color=red>CZERWONY</color> UCHWYT ale upuść go na <color=blue>NIEBIESKIM</color> uchwycie");
        s.Add(TS.ID.QUICKGUIDE3_14,                   "Świetnie! Utworzyłeś specjalny warunek który zmienia stan ale też i kolor płytki");
        s.Add(TS.ID.QUICKGUIDE3_14B,                  "Nacisnij TEN stan");
        s.Add(TS.ID.QUICKGUIDE3_15,                   "Na koniec przeciągnij <color=blue>NIEBIESKI</color> uchwyt");
        s.Add(TS.ID.QUICKGUIDE3_16,                   "Nacisnij PLAY i obserwuj");
        s.Add(TS.ID.QUICKGUIDE3_17A,                  "Może się zdarzyć, że jeden z programów będzie musiał poczekać określoną ilość kroków stojąc w jednym miejscu nic nie robiąc. Możesz wtedy użyć zamiast kilku pustych stanów, jeden zmieniający kolor klocka na którym stoi program.");
        s.Add(TS.ID.QUICKGUIDE3_17,                   "To na razie wszystko Hakerze. Powodzenia z kolejnymi zleceniami!");
        
        // PRESS_RESTART is the only entry between the tutorial runs and the chapter titles.
        s.Add(TS.ID.PRESS_RESTART,                    "Przed modyfikacją naciśnij RESTART");

        // Each chapter title is a separate literal with its number written in, so CHAPTER1 to
        // CHAPTER4 and EPILOGUE are five keys rather than one formatted string.
        s.Add(TS.ID.CHAPTER1,                         "Rozdział 1");
        s.Add(TS.ID.CHAPTER2,                         "Rozdział 2");
        s.Add(TS.ID.CHAPTER3,                         "Rozdział 3");
        s.Add(TS.ID.CHAPTER4,                         "Rozdział 4");
        s.Add(TS.ID.EPILOGUE,                         "Epilog");

        // The filled table is handed back to the caller; this class holds no reference to it
        // afterwards.
        return s;
    }
}
