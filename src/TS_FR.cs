/// <summary>
/// Supplies the French text for the same TS.ID keys, in the same order as the Spanish set. The
/// static GetStrings creates a new TS.S, adds one French string per key with Add, and returns it
/// without storing it anywhere. The constructor is empty, so no instance is needed to reach the
/// text. Entries are grouped as general dialogs, level-editor hints, three tutorial guides and
/// chapter titles. Placeholders such as {0}, escapes such as \n and \", and &lt;color&gt; tags
/// belong to each string's contract and must keep their exact form when the French wording is
/// edited.
/// </summary>
public class TS_FR : TS
{
    /// <summary>
    /// Empty constructor; all the text is produced by the static GetStrings, so nothing is
    /// initialised here.
    /// </summary>
    public TS_FR()
    {
    }

    /// <summary>
    /// A new set is filled on each call rather than cached, so repeated calls repeat every Add and
    /// return separate objects.
    /// </summary>
    public static TS.S GetStrings()
    {
        TS.S S = new TS.S();
        // The TS.ID key is the fixed part; only the quoted French text is localised. Putting a
        // string under another key would show it for the wrong message.
        S.Add (TS.ID.CREATE_NEW_FILE,						"Crée un nouveau fichier...");
        S.Add (TS.ID.CONNECTION_ERROR, 						"Erreur de connexion! Essayer encore une fois?");
        // {0} takes the count: with 7 the text reads "Tu as joué 7 fois".
        S.Add (TS.ID.PLAYED_X_TIMES,						"Tu as joué {0} fois");
        S.Add (TS.ID.TYPE_FILE_NAME,						"Met le nom du fichier:");
        S.Add (TS.ID.WANT_TO_CLOSE_TUTORIAL,					"Voulez-vous fermer le tutoriel?");
        S.Add (TS.ID.WANT_TO_OVERWRITE,						"Est-ce que tu veux surcharger cette position?");
        S.Add (TS.ID.WANT_TO_DELETE,						"Est-ce que tu veux supprimer cette position?");
        // Level number, then name: 2 and "Départ" give "Niveau 2: Départ".
        S.Add (TS.ID.LEVEL_X_Y,							"Niveau {0}: {1}");
        // \n starts the author line beneath the title that fills {0}.
        S.Add (TS.ID.LEVEL_X_BY_Y,							"{0}\nauteur: {1}");
        S.Add (TS.ID.WANT_TO_CLEAR,							"Est-ce que tu es sûr que tu veux effacer ce niveau?");
        S.Add (TS.ID.WANT_TO_LOAD,							" Est-ce que tu es sûr que tu veux charger ce niveau?");
        S.Add (TS.ID.COMMUNICATION_ERROR,					"Erreur de communication! Essayer encore une fois?");
        S.Add (TS.ID.WANT_TO_EXIT,							" Est-ce que tu es sûr que tu veux sortir?");
        S.Add (TS.ID.WANT_TO_RESET,							"Es-tu sûr?");
        // Split over two lines with \n, unlike the one-line texts around it.
        S.Add (TS.ID.AVAILABLE_IN_FULL_VERSION,				"ACCESSIBLE\nDANS UNE VERSION ENTIERE");
        // No placeholder is used here; \n\n leaves a blank line between the two phrases.
        S.Add (TS.ID.NEED_X_TO_UNLOCK,						"TU A BESOIN DE\n\nPOUR DEBLOQUER");
        S.Add (TS.ID.CONTINUE,							"CONTINUE");
        S.Add (TS.ID.QUIT_LEVEL,						"SORTIE");
        S.Add (TS.ID.UNSAVED_CHANGES,						"Tu as des changements qui ne sont pas enregistrées. Est-ce que tu veux continuer malgré cela? ");
        S.Add (TS.ID.NEED_TO_SAVE,						"Il faut que t'enregistre les changements sur ton niveau. Est-ce que tu veux le faire maintenant? ");
        S.Add (TS.ID.NEED_TO_TEST_AND_SOLVE,					"Avant de publier le niveau tu dois le tester et DÉCHIFRER correctement. Est-ce que tu veux le faire maintenant?");
        S.Add (TS.ID.RATE_SOLUTION,						"NOTER LA SOLUTION");
        S.Add (TS.ID.SHARE_SOLUTION,						"PARTAGER LA SOLUTION");
        S.Add (TS.ID.WANT_LOAD_SOLUTION,					"Voulez-vous charger cette solution à la place de votre actuelle?");
        S.Add (TS.ID.WANT_CLEAR_SOLUTION,					"Voulez-vous vraiment effacer la solution?");
        S.Add (TS.ID.OK_BUTTON,							"Ok");
        S.Add (TS.ID.DUPLICATE_SOLUTION,					"Quelqu'un a déjà mis cette solution, désolé");
        // {0} is the number of states, as in "4 états" for 4.
        S.Add (TS.ID.STATE_COUNT, 						"{0} états");
        
        // Editor hints, one per tool key. LASERS1 names left-to-right and LASERS2 top-to-bottom,
        // so each text must stay with its key.
        S.Add (TS.ID.LVLEDT_WRENCH, 						"Presse un élément actif afin de le configurer");
        S.Add (TS.ID.LVLEDT_CLEAR,						"Presse dans un endroit quelconque afin de supprimer un élément");
        S.Add (TS.ID.LVLEDT_FLOOR,						"Presse dans un endroit quelconque afin d'insérer le sol");
        S.Add (TS.ID.LVLEDT_PROGRAM,						"Presse dans un endroit quelconque afin d'insérer le programme");
        S.Add (TS.ID.LVLEDT_SENTINEL,						"Presse dans un endroit quelconque afin d'insérer la sentinelle");
        S.Add (TS.ID.LVLEDT_DOCUMENT,						"Presse dans un endroit quelconque afin d'insérer le document");
        S.Add (TS.ID.LVLEDT_SWITCH,						"Presse dans un endroit quelconque afin d'insérer le commutateur");
        S.Add (TS.ID.LVLEDT_TELEPORT,						"Presse dans un endroit quelconque afin d'insérer le téléport");
        S.Add (TS.ID.LVLEDT_LASERS1,						"Presse dans un endroit quelconque afin d'insérer les lasers de gauche a droit");
        S.Add (TS.ID.LVLEDT_LASERS2,						" Presse dans un endroit quelconque afin d'insérer les lasers de haut en bas");
        
        // Help texts for configuring a placed object. The program text gives the range 1 to 4 as
        // plain words, not as a placeholder, so no value is filled in.
        S.Add(TS.ID.LVLEDT_CONFPROGRAM,					"Configure le nombre du programme en choisissant le chiffre de 1 a 4");
        S.Add(TS.ID.LVLEDT_CONFSENTINEL, 					"Utilise des boutons afin d'ajouter ou de supprimer le dernier point du chemin de la sentinelle. Déplace des points de son chemin afin de changer la piste du patrouille de la sentinelle.");
        S.Add(TS.ID.LVLEDT_CONFSWITCH, 					"Utilise des boutons afin de choisir le comportement du commutateur  et de définir son état primaire.");
        S.Add(TS.ID.LVLEDT_CONFTELEPORT, 					"Utilise des boutons afin de choisir l'endroit final de ce téléport.");
        S.Add(TS.ID.LVLEDT_CONFLASER, 						"Utilise des boutons afin afin de définir l'état primaire d'une barrière de laser.");
        
        // Script of the first tutorial guide. The \" escapes put literal quotes around infiltrer.
        // The keys 1_2B to 1_2D are listed between 1_2 and 1_3.
        S.Add(TS.ID.QUICKGUIDE1_1, 						"Hacker! Tu parait ne pas être au courant donc un petit rappel. Notre employeur tu paie pour \"infiltrer\" et recueillir des informations secrètes.");
        S.Add(TS.ID.QUICKGUIDE1_2, 						"Si tes neurones ne fonctionnent pas encore - ce que tu vois c'est la cyberespace, une connexion sécurisé pour ton premier but, pour être précis.");
        S.Add(TS.ID.QUICKGUIDE1_2B, 						"C’est la représentation graphique de vos programmes");
        S.Add(TS.ID.QUICKGUIDE1_2C, 						"Et ceci est le fichier que vos programmes doivent voler pour accomplir une mission");
        S.Add(TS.ID.QUICKGUIDE1_2D, 						"Suivez mes instructions et vous pourriez juste se rappeler de quelque chose");
        S.Add(TS.ID.QUICKGUIDE1_3, 						"Ouvre la vue du programme");
        S.Add(TS.ID.QUICKGUIDE1_4, 						"Déplace la vue");
        S.Add(TS.ID.QUICKGUIDE1_5, 						"Tire et laisse tomber cet état");
        S.Add(TS.ID.QUICKGUIDE1_6, 						"Encore un");
        S.Add(TS.ID.QUICKGUIDE1_7, 						"Formidable! De cette façon-là tu peux ajouter des états... Et maintenant l'élimination...");
        S.Add(TS.ID.QUICKGUIDE1_8, 						"Touche cet état");
        S.Add(TS.ID.QUICKGUIDE1_9, 						"Presse X");
        S.Add(TS.ID.QUICKGUIDE1_10, 						"Maintenant touche celui-ci");
        S.Add(TS.ID.QUICKGUIDE1_11, 						"Presse encore une fois X");
        S.Add(TS.ID.QUICKGUIDE1_12, 						"Ok! Ton cerveau commence a travailler. Peut être je ne perds pas de temps ni d'argent de notre employeur. Continuons");
        S.Add(TS.ID.QUICKGUIDE1_13, 						"Ajoute cet état");
        S.Add(TS.ID.QUICKGUIDE1_14, 						"Choisi l'état primaire");
        // The <color=grey> tag colours only the word GRIS, and the closing </color> must stay with
        // it.
        S.Add(TS.ID.QUICKGUIDE1_15, 						"Tire et laisse tomber le poignée <color=grey>GRIS</color> sur un nouvel état...");
        S.Add(TS.ID.QUICKGUIDE1_16, 						"Ok! Tu viens de crée la condition grâce a laquelle ton programme changera d'état et fera qqch d'utile ");
        S.Add(TS.ID.QUICKGUIDE1_17, 						"Ferme le programme");
        S.Add(TS.ID.QUICKGUIDE1_18, 						"Presse PLAY afin de commencer et observe");
        // \n moves Continuons onto its own line after the praise.
        S.Add(TS.ID.QUICKGUIDE1_19, 						"Formidable! Tu viens de vole... c'est-à-dire de gagner tes premières données, Hacker!\nContinuons");
        
        // Second guide, about changing direction on marked tiles. ROUGE sits inside a red tag that
        // matches the colour it names.
        S.Add(TS.ID.QUICKGUIDE2_1, 						"Il est temps de se rappeler comment changer la direction du mouvement");
        S.Add(TS.ID.QUICKGUIDE2_2, 						"Déplace la vue");
        S.Add(TS.ID.QUICKGUIDE2_3, 						"Choisis le couleur <color=red>ROUGE</color>");
        S.Add(TS.ID.QUICKGUIDE2_4, 						"Touche cette plaque");
        // Praise after a tile is marked, telling that programs can now react when they reach that
        // tile.
        S.Add(TS.ID.QUICKGUIDE2_5, 						" Formidable! Tu as marqué la plaque dans le mémoire du programme. Maintenant tes programmes peuvent réagir quand ils vont se trouver sur cette plaque");
        S.Add(TS.ID.QUICKGUIDE2_6, 						"Ouvre le programme ");
        S.Add(TS.ID.QUICKGUIDE2_7, 						"Ajoute CET état");
        S.Add(TS.ID.QUICKGUIDE2_8, 						"Maintenant celui-ci");
        S.Add(TS.ID.QUICKGUIDE2_9, 						"Choisis l'état du début");
        S.Add(TS.ID.QUICKGUIDE2_10, 						"Tire le poignée <color=grey>GRIS</color>");
        S.Add(TS.ID.QUICKGUIDE2_11, 						"Tire le poignée <color=red>ROUGE</color>");
        S.Add(TS.ID.QUICKGUIDE2_12, 						"La dernière condition signifie que ton programme changera son état quand il se trouvera sur une plaque <color=red>ROUGE</color> ");
        S.Add(TS.ID.QUICKGUIDE2_13, 						"Presse PLAY et observe");
        // \n separates the praise from the pointer to the next system.
        S.Add(TS.ID.QUICKGUIDE2_14, 						"Formidable!\nA un autre système...");
        
        // The X, Y, Z and ZZ keys are kept apart from the numbered steps of the second guide.
        S.Add(TS.ID.QUICKGUIDE2X, 				 		"Maintenant, montrez-moi ce que nous vous payons pour, répéter ce que vous avez appris...");
        S.Add(TS.ID.QUICKGUIDE2Y, 				 		"Bon, essayez un autre! N'oubliez pas moins de ressources (états) utilisées signifie une plus grande récompense!");
        S.Add(TS.ID.QUICKGUIDE2Z, 				 		"Astuce pour ce système! Ceci est un commutateur - il est activé quand on marche dessus par un programme.");
        S.Add(TS.ID.QUICKGUIDE2ZZ, 						"Quoi? Je ne sais pas ce qu'il fait! C'est votre tâche de le comprendre!");
        
        // Third guide. The lettered keys 3_9B, 3_14B and 3_17A add extra lines after their
        // numbered neighbours.
        S.Add(TS.ID.QUICKGUIDE3_1, 						"Maintenant la magie commence...");
        S.Add(TS.ID.QUICKGUIDE3_2, 						"Choisis couleur <color=red>ROUGE</color>...");
        S.Add(TS.ID.QUICKGUIDE3_3, 						"Marque la plaque");
        S.Add(TS.ID.QUICKGUIDE3_4, 						"Maintenant celle-ci");
        S.Add(TS.ID.QUICKGUIDE3_6, 						"Ouvre le programme");
        S.Add(TS.ID.QUICKGUIDE3_7, 						"Ajoute CET état");
        S.Add(TS.ID.QUICKGUIDE3_8, 						"Maintenant celui-ci");
        S.Add(TS.ID.QUICKGUIDE3_9, 						"A la fin celui-ci");
        S.Add(TS.ID.QUICKGUIDE3_9B, 						"Quand ton programme se trouvera dans cet état il s'arrêtera jusqu'a ce qu'il ne le quittera pas pendant les pas suivants");
        S.Add(TS.ID.QUICKGUIDE3_10, 						"Presse un nouvel état du début");
        S.Add(TS.ID.QUICKGUIDE3_11, 						"Tire le poignée <color=grey>GRIS</color> ");
        S.Add(TS.ID.QUICKGUIDE3_12, 						"Tire le poignée <color=red>ROUGE</color> ");
        // Two tag pairs in one text: red for the dragged handle, blue for the drop target. Each
        // pair needs its own closing tag.
        S.Add(TS.ID.QUICKGUIDE3_13, 						"Maintenant tire le poignée <color=red>ROUGE</color> mais laisse le tomber sur le poignée <color=blue>BLEU</color>");
        S.Add(TS.ID.QUICKGUIDE3_14, 						"Formidable! Tu as créé une condition spéciale qui change aussi bien l'état que le couleur de la plaque");
        S.Add(TS.ID.QUICKGUIDE3_14B,						"Presse cet état");
        S.Add(TS.ID.QUICKGUIDE3_15,						"A la fin tire le poignée <color=blue>BLEU</color> ");
        S.Add(TS.ID.QUICKGUIDE3_16, 						"Presse PLAY et observe");
        // The longest tutorial line. It explains that one state that recolours the cube under the
        // program can replace a series of empty waiting states.
        S.Add(TS.ID.QUICKGUIDE3_17A,						"Il peut arriver qu'un des programmes doit attendre un nombre déterminé des pas en restant debout dans un même endroit sans rien faire. Dans ce cas-là, tu peux utiliser l'état qui change le couleur du cube sur lequel se trouve le programme au lieu d'utiliser plusieurs états vides.");
        S.Add(TS.ID.QUICKGUIDE3_17, 						"C'est tout pour le moment Hacker. Bonne chance avec des dispositions prochaines!");
        // A hint outside the guide sequence, asking the player to press RESTART before modifying
        // anything.
        S.Add(TS.ID.PRESS_RESTART, 						"Avant la modification presse RESTART");
        
        // Chapter and epilogue titles. The É in Épilogue depends on the file keeping its non-ASCII
        // characters.
        S.Add(TS.ID.CHAPTER1,							"Chapitre 1");
        S.Add(TS.ID.CHAPTER2,							"Chapitre 2");
        S.Add(TS.ID.CHAPTER3,							"Chapitre 3");
        S.Add(TS.ID.CHAPTER4,							"Chapitre 4");
        S.Add(TS.ID.EPILOGUE,							"Épilogue");
        // Returns the completed set to the caller, with no reference kept here.
        return S;
    }

}
