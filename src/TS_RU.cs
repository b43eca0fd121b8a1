public class TS_RU : TS
{
    public static S GetStrings()
    {
        // Same ID set as the Portuguese table; an ID left out here has no Russian text in this
        // table.
        S s = new S();

        // TITLE SCREEN
        s.Add( ID.CREATE_NEW_FILE,             "Новый файл...");
        s.Add( ID.CONNECTION_ERROR,            "Ошибка связи! Попробуй еще раз");
        // {0} is the play count; the double space before the next word is part of the stored
        // string.
        s.Add( ID.PLAYED_X_TIMES,              "Ты играл {0}  раз");

        // NEW FILE SCREEN
        s.Add( ID.TYPE_FILE_NAME,              "Название файла:");
        s.Add( ID.WANT_TO_OVERWRITE,           "Ты хочешь надписать эту позицию?");
        // The trailing comment is an English gloss of the Russian text, and the lines marked with
        // an asterisk carry glosses that differ from the text beside them.
        s.Add( ID.WANT_TO_DELETE,              "Удалить эту позицию,");      // * YOU WANT TO REMOVE THIS POSITION

        // LEVEL SCREEN
        s.Add( ID.LEVEL_X_Y,                   "Уровень {0}: {1}");     // Level {0} : {1}
        // \n splits the level name and the author label across two lines, and {0} and {1} must
        // both stay.
        s.Add( ID.LEVEL_X_BY_Y,                "{0}\nавтор: {1}");      // {0}\nby: {1}
        s.Add( ID.WANT_TO_CLEAR,               "Удалить результаты из этого уровня?");     // Do you want to clear results from this level?
        s.Add( ID.WANT_TO_LOAD,                "Выбрать этот уровень?");        // want to choose this level?

        // LOGIN SCREEN
        s.Add( ID.COMMUNICATION_ERROR,         "Ошибка связи! Попробуй еще раз?");      // Communication error, wont to try?
        // This entry is just the word Exit, not a question, though it fills the exit-confirmation
        // slot.
        s.Add( ID.WANT_TO_EXIT,                "Выход");      // Exit
        s.Add( ID.WANT_TO_RESET,               "Хочешь закончить?");     // Want to finish

        // UNLOCK SCREEN
        s.Add( ID.AVAILABLE_IN_FULL_VERSION,   "Доступная\n ПОЛНАЯ ВЕРСИЯ");     // available at FULL VERSION
        // The run of spaces leaves a gap in the middle of the text, and there is no {0}
        // placeholder in it.
        s.Add( ID.NEED_X_TO_UNLOCK,            "\nНУЖЕН     ЧТОБЫ РАЗБЛОКИРОВАТЬ");      // NEEDS  TO UNLOCK

        // LEVEL EDITOR SCREEN
        s.Add( ID.CONTINUE,                    "ПРОДОЛЖАЙ" );      // Continue
        s.Add( ID.QUIT_LEVEL,                  "ВЫХОД");      // Exit level
        s.Add( ID.UNSAVED_CHANGES,             "У тебя незанписанные данные. Продолжать несмотря на них?");     // there are unsaved data. Do you want to continue?
        s.Add( ID.NEED_TO_SAVE,                "Запиши результаты своего уровня.");       // you need to save level results
        s.Add( ID.NEED_TO_TEST_AND_SOLVE,      "Перед публикацией результатов, ты должен протестировать и перейти уровень. Хочешь сделать это сейчас?");       // Before publishing your solution, you have to test and complete your level. Do you want to do it now?
        s.Add( ID.LVLEDT_WRENCH,               "Нажми активный элемент, чтобы его модифицировать");     // touch active tile to modify it
        s.Add( ID.LVLEDT_CLEAR,                "Нажми в каком-либо месте, чтобы удалить элемент");     // touch anywhere to remove tile
        s.Add( ID.LVLEDT_FLOOR,                "Нажми в каком-либо месте, чтобы вставить пол");     // touch anywhere to insert floor
        s.Add( ID.LVLEDT_PROGRAM,              "Нажми в каком-либо месте, чтобы вставить программу");      // touch anywhere to insert program
        s.Add( ID.LVLEDT_SENTINEL,             "Нажми в каком-либо месте, чтобы вставить сторожа");      // touch anywhere to insert sentinel
        s.Add( ID.LVLEDT_DOCUMENT,             "Нажми в каком-либо месте, чтобы вставить документ");      // document
        s.Add( ID.LVLEDT_SWITCH,               " Нажми в каком-либо месте, чтобы вставить переключатель ");      // switch
        s.Add( ID.LVLEDT_TELEPORT,             "Нажми в каком-либо месте, чтобы вставить  телепорт");      // teleport
        s.Add( ID.LVLEDT_LASERS1,              "Нажми в каком-либо месте, чтобы вставить лазер (по горизонтали)");
        s.Add( ID.LVLEDT_LASERS2,              "Нажми в каком-либо месте, чтобы вставить лазер (по вертикали)");
        // The 1 to 4 range shown to the user has to agree with the program numbers the editor
        // allows.
        s.Add( ID.LVLEDT_CONFPROGRAM,          "Выбери номер программы 1 - 4");      // set program number by choosing 1 - 4
        s.Add( ID.LVLEDT_CONFSENTINEL,         "Добавь или удаль последний пункт работы сторожа. Перетяги эти пункты, чтобы изменить путь работы сторожа.");     // add or remove last position of sentinel. move these positions to alter sentinel movement
        s.Add( ID.LVLEDT_CONFSWITCH,           "Выбери поведение и базовое состояние переключателя при помощи кнопок. Нажми лазер или другой переключатель, чтобы их связать.");     // choose switch progress mode and initial state use the buttons. touch laser or other switch to link them to this switch.
        // Tooltip shown while a teleport is selected in the editor; it reaches the screen through
        // TS.T.
        s.Add( ID.LVLEDT_CONFTELEPORT,         "Нажми в месте, куда хочешь перенести телепорт.");      // touch anywhere to select teleport destination
        s.Add( ID.LVLEDT_CONFLASER,            "Определи базовое состояние лазерной блокады при помощи кнопки.");      // choose laser barrier initial state using button

        // QUICK GUIDE TIPS
        s.Add( ID.QUICKGUIDE1_1,               "Хакер! Ты чего-то не понимаешь... Наш работодатель платит тебе за \"ИНФИЛЬТРАЦИЮ\" и тайные данные!");
        s.Add( ID.QUICKGUIDE1_2,               "Если ты еще не понял — то, что видишь — это кибер-пространство, безопасный путь к твоей первой цели. Выполняй мои инструкции а ты все вспомнишь.");     // * If your brain still did not give you an idea - this is the Cyberspace, a secure link to your first target, to be specific. Follow my instructions and you may recall something. 
        s.Add( ID.QUICKGUIDE1_3,               "Открой окно программы");      // open program view
        s.Add( ID.QUICKGUIDE1_4,               "Измени перспективу");      // Translate perspective
        s.Add( ID.QUICKGUIDE1_5,               "Перетяни и измени это состояние");      // drag and drop this state
        s.Add( ID.QUICKGUIDE1_6,               "Еще один");      // another state
        s.Add( ID.QUICKGUIDE1_7,               "Отлично! Ты знаешь уже, как добавлять состояния. Но как их удалить?...");     // * Great! this is how you add states. Now how to cancel them ...
        s.Add( ID.QUICKGUIDE1_8,               "Затронь это состояние");      // touch this state
        s.Add( ID.QUICKGUIDE1_9,               "Нажми X");      // press X
        s.Add( ID.QUICKGUIDE1_10,              "Теперь затронь это");     // now touch this     
        s.Add( ID.QUICKGUIDE1_11,              "Снова нажми X");     // and again X
        s.Add( ID.QUICKGUIDE1_12,              "Ок! Начинаешь что-то понимать. Может быть все-таки стоит разговаривать с тобой. Продолжаем! ");
        s.Add( ID.QUICKGUIDE1_13,              "Добавь это состояние");      // insert this state
        s.Add( ID.QUICKGUIDE1_14,              "Выбери базовое состояние");     // set your program's initial state
        // Colour tags must stay as written for UI rich text; only the words inside them are
        // translated.
        s.Add( ID.QUICKGUIDE1_15,              "Перетяни и оставь <color=grey>СЕРЫЙ</color> рукоятку на новое состояние...");     // drag and drop <color=grey>GRAY</color> handle to new state ...
        s.Add( ID.QUICKGUIDE1_16,              "ОК! Ты построил условие, благодаря которому твоя программа изменит состояние и начнет работу");     // ok! you've built a condition so your program can change state and do something very useful.
        s.Add( ID.QUICKGUIDE1_17,              "Выключи программу");      // close program
        s.Add( ID.QUICKGUIDE1_18,              "НАЖМИ PLAY чтобы начать");      // push PLAY to begin and watch
        s.Add( ID.QUICKGUIDE1_19,              "Прекрасно! Ты только что укр... значит, получил первые данные, Хакер!\n Продолжаем!");      // GREAT! You've just stolen... uh, you've obtained your first data, Hacker! Let’s continue
        s.Add( ID.QUICKGUIDE2_1,               "Сейчас вспомним как изменить направление");     // Let’s recall how to change movement direction
        s.Add( ID.QUICKGUIDE2_2,               "Измени перспективу");      // translate system view
        // This line ends with a word in Latin letters where the other lines use Cyrillic, so it
        // shows mixed scripts as stored.
        s.Add( ID.QUICKGUIDE2_3,               "Выбери <color=red>КРАСНЫЙ</color> kolor");     // select <color=red>RED</color> color
        s.Add( ID.QUICKGUIDE2_4,               "Затронь эту плитку");
        s.Add( ID.QUICKGUIDE2_5,               "Молодец! Ты означил плитку в памяти программы. Сейчас твои программы будут реагировать, когда они станут на нее");     // * Great! You've marked a tile on your program memory. your programs can now react when walking across such a tile!
        s.Add( ID.QUICKGUIDE2_6,               "Включи программу");      // open program view
        s.Add( ID.QUICKGUIDE2_7,               "Добавь ЭТО состояние");      // insert this state
        s.Add( ID.QUICKGUIDE2_8,               "Теперь ЭТО");      // and this
        s.Add( ID.QUICKGUIDE2_9,               "Выбери базовое состояние");      // set initial state
        s.Add( ID.QUICKGUIDE2_10,              "Перетяни <color=grey>СЕРУЮ</color> Рукоятку");     // drag and drop <color=grey>GREY</color> handle
        s.Add( ID.QUICKGUIDE2_11,              "Перетяни <color=red>КРАСНУЮ</color> рукоятку");     // drag and drop <color=red>RED</color> handle
        s.Add( ID.QUICKGUIDE2_12,              "Последнее условие обозначает, что твоя программа изменит состояние, когда она станет на <color=red>КРАСНОЙ</color> плитке");     // last condition means that your program will change state when it steps on a <color=red>RED</color> tile
        s.Add( ID.QUICKGUIDE2_13,              "НАЖМИ PLAY и смотри");      // push PLAY and watch
        s.Add( ID.QUICKGUIDE2_14,              "Прекрасно!\n Давай в следующую систему...");     // GREAT! Let's move to another system...
        s.Add( ID.QUICKGUIDE3_1,               "Смотри, какой космос!...");
        s.Add( ID.QUICKGUIDE3_2,               "Выбери <color=red>КРАСНЫЙ</color> цвет...");     // select <color=red>RED</color> color...
        s.Add( ID.QUICKGUIDE3_3,               "Выбери эту плитку");      // mark this tile
        s.Add( ID.QUICKGUIDE3_4,               "И эту...");      // and this...
        s.Add( ID.QUICKGUIDE3_6,               "Включи программу");      // open program
        s.Add( ID.QUICKGUIDE3_7,               "Добавь ЭТО состояние");      // add THIS
        s.Add( ID.QUICKGUIDE3_8,               "Сейчас ЭТО");      // and THIS
        s.Add( ID.QUICKGUIDE3_9,               "И наконец ЭТО");      // and this finally
        // Extra step sitting between 3_9 and 3_10 in the guide order.
        s.Add( ID.QUICKGUIDE3_9B,              "Когда программа найдется в этом состоянии, она задержится, пока она из него не выйдет в следующих шагах. ");      // When program is in this empty state - it will wait until next step
        s.Add( ID.QUICKGUIDE3_10,              "Нажми базовое состояние");      // select initial state
        s.Add( ID.QUICKGUIDE3_11,              "Перетяни <color=grey>СЕРУЮ</color> рукоятку");      // drag and drop <color=grey>GREY HANDLE</color>
        s.Add( ID.QUICKGUIDE3_12,              "Перетяни <color=red>КРАСНУЮ</color> рукоятку");     // drag and drop <color=red>RED HANDLE</color>
        s.Add( ID.QUICKGUIDE3_13,              "Перетяни <color=red>КРАСНЫЙ</color> ДЕРЖАТЕЛЬ, и брось его на <color=blue>ГОЛУБОМ</color> держателе");     // drag and drop <color=red>RED HANDLE</color> over <color=blue>BLUE HANDLE</color>
        s.Add( ID.QUICKGUIDE3_14,              "Молодец! Ты сделал специальное условиеЮ которое изменяет состояние и цвет плитки");     // GREAT! You've made a very special condition that changes program state and tile color
        s.Add( ID.QUICKGUIDE3_14B,             "Нажми ЭТО состояние");      // touch THIS state
        s.Add( ID.QUICKGUIDE3_15,              "Наконец перетяни <color=blue>ГОЛУБОЙ</color> держатель");     // drag and drop <color=blue>BLUE HANDLE</color> finally
        s.Add( ID.QUICKGUIDE3_16,              "Нажми PLAY и смотри");      // press PLAY and watch...
        s.Add( ID.QUICKGUIDE3_17A,             "В случае, когда одна из программ будет вынуждена подождать определенное число шагов, задержываясь на одном месте, ты можешь использовать одно состояние изменяющее цвет блока, вместо нескольких пустых состояний.");     //    Sometimes your programs might need to wait number of steps without make anything -  you might use one state that changes block color more times instead of series of empty states.
        s.Add( ID.QUICKGUIDE3_17,              "Пока это все, хакер! Успехов в дальнейшей  работе!");     // * That's all Hacker! Good luck inj further missions!

        // The button names PLAY and RESTART stay in English here, so they should match the
        // captions on the buttons.
        s.Add( ID.PRESS_RESTART,               "Перед модификацией нажми RESTART");      // press RESTART before modifying    
        
        s.Add( ID.CHAPTER1,               "Глава 1");      // Chapter 1    
        s.Add( ID.CHAPTER2,               " Глава 2");      // Chapter 2    
        s.Add( ID.CHAPTER3,               " Глава 3");      // Chapter 3    
        s.Add( ID.CHAPTER4,               " Глава 4");      // Chapter 4    
        // Each chapter title except the first begins with a space, as stored.
        s.Add( ID.EPILOGUE,               "Конец");      // Epilogue    

        return s;
    }
}
