/// <summary>
/// Supplies the Spanish text for the program's message keys. The static GetStrings builds a new
/// TS.S, calls Add once per TS.ID with a Spanish string, and returns it. No field or cache is kept,
/// so each call yields a separate set. The constructor does nothing, so the text is reached without
/// an instance. Entries fall into general dialogs and buttons, level-editor hints, three tutorial
/// guides and chapter titles. The {0}/{1} placeholders, \n escapes and &lt;color&gt; tags inside
/// the strings are part of the text and must keep their form when the wording changes.
/// </summary>
public class TS_ES : TS
{
    /// <summary>
    /// Empty constructor: all text comes from the static GetStrings, so no instance state is set up
    /// here.
    /// </summary>
    public TS_ES()
    {
    }

    /// <summary>
    /// Builds a fresh set on every call instead of returning a stored one. Each caller therefore
    /// pays for filling every entry again, and gets its own object.
    /// </summary>
    public static TS.S GetStrings()
    {
        TS.S S = new TS.S();
        // Each Add pairs one TS.ID key with the text shown for it. Only the quoted string is meant
        // for translation; moving a string to another key would show it for a different message.
        S.Add (TS.ID.CREATE_NEW_FILE,						"Crea el nuevo archivo...");
        S.Add (TS.ID.CONNECTION_ERROR, 						"conección fallado! ¿Probar otra vez?");
        // {0} is a composite-format placeholder. Formatting with 12 gives "Jugado 12 veces", so
        // the braces and the index must stay intact.
        S.Add (TS.ID.PLAYED_X_TIMES,						"Jugado {0} veces");
        S.Add (TS.ID.TYPE_FILE_NAME,						"Introduce el nombre del archivo:");
        S.Add (TS.ID.WANT_TO_CLOSE_TUTORIAL,					"¿Quiere cerrar el tutorial?");
        S.Add (TS.ID.WANT_TO_OVERWRITE,						"Sobrescribir este posición?");
        S.Add (TS.ID.WANT_TO_DELETE,						"Eliminar este posición?");
        // Two slots filled in order. With 3 and "Inicio" the text reads "Nivel 3: Inicio".
        S.Add (TS.ID.LEVEL_X_Y,							"Nivel {0}: {1}");
        // The \n escape puts the author line on its own line below the title that fills {0}.
        S.Add (TS.ID.LEVEL_X_BY_Y,							"{0}\nautor: {1}");
        S.Add (TS.ID.WANT_TO_CLEAR,						"¿Vacíar este nivel?");
        S.Add (TS.ID.WANT_TO_LOAD,						"¿Cargar este nivel?");
        S.Add (TS.ID.COMMUNICATION_ERROR,					"Comunicación fallado! ¿probar otra vez?");
        S.Add (TS.ID.WANT_TO_EXIT,						"¿Salir el programa?");
        S.Add (TS.ID.WANT_TO_RESET,						"¿Reiniciar tu progreso?");
        S.Add (TS.ID.AVAILABLE_IN_FULL_VERSION,				"DISPONIBLE EN LA VERSIÓN COMPLETA");
        // This text has no placeholder; the \n\n escape leaves an empty line between its two
        // parts.
        S.Add (TS.ID.NEED_X_TO_UNLOCK,						"NECESITA\n\nPARA DESBLOQUEAR");
        S.Add (TS.ID.CONTINUE,							"CONTÍNUA");
        S.Add (TS.ID.QUIT_LEVEL,						"SALIR EL NIVEL");
        S.Add (TS.ID.UNSAVED_CHANGES,						"Hay modificaciones no guardadas. ¿Continuar?");
        S.Add (TS.ID.NEED_TO_SAVE,						"Primero hay que guardar los cambios en propio nivel. Ejecutarlo ahora?");
        S.Add (TS.ID.NEED_TO_TEST_AND_SOLVE,					"Primero hay que probar y solucionar el nivel antes de publicar. Ejecutarlo ahora?");
        S.Add (TS.ID.RATE_SOLUTION,						"CALIFICAR SOLUCIÓN");
        S.Add (TS.ID.SHARE_SOLUTION,						"COMPARTIR SOLUCIÓN");
        S.Add (TS.ID.WANT_LOAD_SOLUTION,					"¿Quiere cargar esta solución en lugar de la actual?");
        S.Add (TS.ID.WANT_CLEAR_SOLUTION,					"¿Realmente quiere borrar la solución?");
        S.Add (TS.ID.OK_BUTTON,							"Ok");
        S.Add (TS.ID.DUPLICATE_SOLUTION,					"Alguien ya ha puesto esa solución, lo sentimos");
        // The count goes into {0}: 5 gives "5 estados".
        S.Add (TS.ID.STATE_COUNT, 						"{0} estados");
        
        // Level-editor hints, one per tool key. LASERS1 and LASERS2 differ only in the direction
        // named in the text, so each string must stay with its key.
        S.Add (TS.ID.LVLEDT_WRENCH, 						"toca el azulejo activo para editar");
        S.Add (TS.ID.LVLEDT_CLEAR,							"toca en cualquier lugar para eliminar el azulejo");
        S.Add (TS.ID.LVLEDT_FLOOR,							"toca en cualquier lugar para crear azulejo ");
        S.Add (TS.ID.LVLEDT_PROGRAM,						"toca en cualquier lugar para crear programa");
        S.Add (TS.ID.LVLEDT_SENTINEL,						"toca en cualquier lugar para crear el guarda");
        S.Add (TS.ID.LVLEDT_DOCUMENT,						"toca en cualquier lugar para crear el documento");
        S.Add (TS.ID.LVLEDT_SWITCH,						"toca en cualquier lugar para crear el interruptor");
        S.Add (TS.ID.LVLEDT_TELEPORT,						"toca en cualquier lugar para crear telepuerto");
        S.Add (TS.ID.LVLEDT_LASERS1,						"toca en cualquier lugar para crear láser de la izquierda a la derecha");
        S.Add (TS.ID.LVLEDT_LASERS2,						"toca en cualquier lugar para crear láser del sur al norte");
        
        // Help texts for configuring a placed object. The program text states the range 1 to 4 as
        // fixed words rather than a placeholder.
        S.Add(TS.ID.LVLEDT_CONFPROGRAM,					"Configura el número del programa eligiendo el número del 1 al 4.");
        S.Add(TS.ID.LVLEDT_CONFSENTINEL, 					"Usa los botones para añadir o eliminar el último punto de la ruta del guarda. Arrastra y suelta los puntos para cambiar la ruta de los guardas.");
        S.Add(TS.ID.LVLEDT_CONFSWITCH, 					"Usa los botones para fijar el modo de ejecutar del interruptor y el estado inicial. Toca en cualquier láser u otros botones para conectarles con este interruptor.");
        S.Add(TS.ID.LVLEDT_CONFTELEPORT, 					"Toca en cualquier lugar para eligir el destino del telepuerto.");
        S.Add(TS.ID.LVLEDT_CONFLASER, 						"Usa el botón para elegir el estado inicial de la barrera del láser.");
        
        // Script of the first tutorial guide. The \" escapes put literal quote marks around
        // infiltrar. The lettered keys 1_2B to 1_2D are listed between 1_2 and 1_3.
        S.Add(TS.ID.QUICKGUIDE1_1, 						"Hacker! Pareces un poco despistado, entonces te doy una reintrodución. Nuestro empleador te paga para \"infiltrar\" y conseguir las info confidenciales.");
        S.Add(TS.ID.QUICKGUIDE1_2, 						"Si tus células grises no te han dado la idea todavía - lo que ves es el ciberespacio, una camino seguro a tu nueva tarea, para ser preciso.");
        S.Add(TS.ID.QUICKGUIDE1_2B, 						"Esta es la representación gráfica de sus programas");
        S.Add(TS.ID.QUICKGUIDE1_2C, 						"Y este es el archivo que sus programas necesitan robar para completar una asignación");
        S.Add(TS.ID.QUICKGUIDE1_2D, 						"Siga mis instrucciones y puede que solo necesite recordar algo");
        S.Add(TS.ID.QUICKGUIDE1_3, 						"Abre la vista del programa");
        S.Add(TS.ID.QUICKGUIDE1_4, 						"Mueve la vista");
        S.Add(TS.ID.QUICKGUIDE1_5, 						"Arrastra y suelta este estado");
        S.Add(TS.ID.QUICKGUIDE1_6, 						"Otra vez");
        S.Add(TS.ID.QUICKGUIDE1_7, 						"Perfecto! Así se añade los estados. Ahora, para eliminarles...");
        S.Add(TS.ID.QUICKGUIDE1_8, 						"Toca en este estado");
        S.Add(TS.ID.QUICKGUIDE1_9, 						"Toca X");
        S.Add(TS.ID.QUICKGUIDE1_10, 						"Ahora toca esto");
        S.Add(TS.ID.QUICKGUIDE1_11, 						"y ahora toca en X");
        S.Add(TS.ID.QUICKGUIDE1_12, 						"Perfecto! Tu cabeza empieza a funccionar y parece que eso no será una pérdida del tiempo y el dinero del empleador. Continuamos");
        S.Add(TS.ID.QUICKGUIDE1_13, 						"Añade este estado");
        S.Add(TS.ID.QUICKGUIDE1_14, 						"Haz clic al START modo.");
        // <color=grey> and </color> wrap only the word GRIS in a colour tag, and both tags must
        // stay paired around it.
        S.Add(TS.ID.QUICKGUIDE1_15, 						"Arrasta y suelta <color=grey>GRIS</color> mango a estado nuevo...");
        S.Add(TS.ID.QUICKGUIDE1_16, 						"Ok! Has creado una condición que permite al programa cambiar su estado para que haga algo útil.");
        S.Add(TS.ID.QUICKGUIDE1_17, 						"Sal del programa");
        S.Add(TS.ID.QUICKGUIDE1_18, 						"Toca en JUGAR para empezar y observar");
        // The \n escape moves Continuamos to a line of its own.
        S.Add(TS.ID.QUICKGUIDE1_19, 						"Perfecto! Acabas de robar...esto es, conseguir tus primeros datos, Hacker!\nContinuamos");
        
        // Second guide, about turning when a marked tile is reached. Each colour word sits inside
        // a tag of the colour it names, as red does with TINTO.
        S.Add(TS.ID.QUICKGUIDE2_1, 						"Ya es hora de recordar, cómo cambiar dirección del movimiento");
        S.Add(TS.ID.QUICKGUIDE2_2, 						"Mueve la vista del sistema");
        S.Add(TS.ID.QUICKGUIDE2_3, 						"Selecciona <color=red>TINTO</color> color");
        S.Add(TS.ID.QUICKGUIDE2_4, 						"Toca en este azulejo de suelo");
        S.Add(TS.ID.QUICKGUIDE2_5, 						"Perfecto! Has marcado un azulejo en la memoria del programa. Tus programas pueden ahora reaccionar después de alcanzarlo");
        S.Add(TS.ID.QUICKGUIDE2_6, 						"Abre la vista del programa");
        S.Add(TS.ID.QUICKGUIDE2_7, 						"Añade este estado");
        S.Add(TS.ID.QUICKGUIDE2_8, 						"y ESTO");
        S.Add(TS.ID.QUICKGUIDE2_9, 						"Selecciona estado de EMPEZAR");
        S.Add(TS.ID.QUICKGUIDE2_10, 						"Arrastra y suelta un <color=grey>GRIS</color> mango");
        S.Add(TS.ID.QUICKGUIDE2_11, 						"Arrastra y suelta un <color=red>TINTO</color> mango");
        S.Add(TS.ID.QUICKGUIDE2_12, 						"La condición última significa que tu programa va a cambiar el estado cuando se colocará en un <color=red>TINTO</color> azulejo");
        S.Add(TS.ID.QUICKGUIDE2_13, 						"Pulsa JUGAR y observa");
        S.Add(TS.ID.QUICKGUIDE2_14, 						"Genial!\nAl siguiente sistema...");
        
        // Keys with X, Y, Z and ZZ suffixes are kept apart from the numbered steps of the second
        // guide.
        S.Add(TS.ID.QUICKGUIDE2X, 				 		"Ahora muéstreme por qué le estamos pagando, repita lo que ha aprendido...");
        S.Add(TS.ID.QUICKGUIDE2Y, 				 		"¡Bien, intente otro! ¡Tenga en cuenta que menos recursos (estados) utilizados significa un premio más grande!");
        S.Add(TS.ID.QUICKGUIDE2Z, 				 		"¡Pista para este sistema! Este es un interruptor – se activa cuando es presionado por un programa.");
        S.Add(TS.ID.QUICKGUIDE2ZZ, 						"¿Qué? ¡Yo no sé lo que está haciendo! ¡Es su tarea descubrirlo!");
        
        // Third guide. The lettered keys 3_9B, 3_14B and 3_17A add lines after their numbered
        // neighbours.
        S.Add(TS.ID.QUICKGUIDE3_1, 						"Así la magia empieza...");
        S.Add(TS.ID.QUICKGUIDE3_2, 						"Selecciona <color=red>TINTO</color>...");
        S.Add(TS.ID.QUICKGUIDE3_3, 						"Marca ESTE azulejo");
        S.Add(TS.ID.QUICKGUIDE3_4, 						"Ahora ESTE");
        S.Add(TS.ID.QUICKGUIDE3_6, 						"Abre la vista del programa");
        S.Add(TS.ID.QUICKGUIDE3_7, 						"Añade ESTE estado");
        S.Add(TS.ID.QUICKGUIDE3_8, 						"Y ESTE");
        S.Add(TS.ID.QUICKGUIDE3_9, 						"Y al fin ESTE");
        S.Add(TS.ID.QUICKGUIDE3_9B, 						"Al entrar en este estado vacío el programa se parará, hasta que salga de ello en los pasos siguientes");
        S.Add(TS.ID.QUICKGUIDE3_10, 						"Toca en estado de EMPEZAR ");
        S.Add(TS.ID.QUICKGUIDE3_11, 						"Arrastra y suelta un <color=grey>GRIS</color> mango");
        S.Add(TS.ID.QUICKGUIDE3_12, 						"Ahora arrastra y suelta un <color=red>TINTO</color> mango");
        // Two tag pairs in one text: red for the dragged handle, blue for the drop target. Each
        // needs its own closing tag.
        S.Add(TS.ID.QUICKGUIDE3_13, 						"Otra vez, arrastra el <color=red>TINTO</color> mango pero suéltalo al mango <color=blue>AZUL</color>");
        S.Add(TS.ID.QUICKGUIDE3_14, 						"Genial! Has creado una condición especial que cambia el estado y color de azulejo");
        S.Add(TS.ID.QUICKGUIDE3_14B,						"Pulsa este estado");
        S.Add(TS.ID.QUICKGUIDE3_15,						"Al fin, arrastra y suelta el mango <color=blue>AZUL</color>");
        S.Add(TS.ID.QUICKGUIDE3_16, 						"Toca en JUGAR y observa...");
        // Explains that one colour-changing state can stand in for a run of empty waiting states.
        S.Add(TS.ID.QUICKGUIDE3_17A,						"Puede ocurrir que habrá que saltar unos turnos sin actuar. Puedes usar sólo uno estado que cambia colores en lugar de serie de estados vacíos.");
        S.Add(TS.ID.QUICKGUIDE3_17, 						"Ya esta todo hecho, Hacker. Mucha suerte con tus siguientes encargos!");
        // A hint outside the guide sequence, asking the player to press REINICIAR before changing
        // anything.
        S.Add(TS.ID.PRESS_RESTART, 						"primero pulsa REINICIAR antes de modificación");
        
        // Chapter and epilogue titles. The accents in Capítulo and Epílogo rely on the file
        // keeping its non-ASCII characters.
        S.Add(TS.ID.CHAPTER1,							"Capítulo 1");
        S.Add(TS.ID.CHAPTER2,							"Capítulo 2");
        S.Add(TS.ID.CHAPTER3,							"Capítulo 3");
        S.Add(TS.ID.CHAPTER4,							"Capítulo 4");
        S.Add(TS.ID.EPILOGUE,							"Epílogo");
        // Hands the filled set to the caller; nothing here keeps a reference to it.
        return S;
    }

}
