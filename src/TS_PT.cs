/// <summary>
/// Builds the Portuguese text table: GetStrings creates a new S, registers one string per TS.ID
/// grouped by screen (title, new file, level, login, unlock, level editor, quick guide, chapter
/// titles) and returns it. Nothing is kept between calls, so each call yields a fresh collection.
/// Strings are stored exactly as written, including leading and trailing spaces, \n line breaks,
/// {0}-style slots and Unity rich-text color tags, so any edit here changes the shown text
/// directly.
/// </summary>
public class TS_PT : TS
{
    /// <summary>
    /// Static and parameterless: the caller gets the whole table in one call, and nothing here
    /// caches it, so a second call builds the same entries again into a new S.
    /// </summary>
    public static S GetStrings()
    {
        // The collection starts empty and is filled solely by the Add calls below, each pairing a
        // TS.ID key with its Portuguese text.
        S s = new S();

        // TITLE SCREEN
        s.Add(ID.CREATE_NEW_FILE,		" Criar ficheiro...");
        s.Add(ID.CONNECTION_ERROR,		" Erro de ligação! Tentar novamente? ");
        // {0} is a slot for a value filled in elsewhere; the wording must keep the slot for the
        // value to appear, e.g. with 5 it reads " Jogado 5 vezes ".
        s.Add(ID.PLAYED_X_TIMES,		" Jogado {0} vezes ");

        // NEW FILE SCREEN
        s.Add(ID.TYPE_FILE_NAME,		" Digitar nome de ficheiro:");
        s.Add(ID.WANT_TO_OVERWRITE,		" Deseja substituir este espaço?");
        s.Add(ID.WANT_TO_DELETE,		" Deseja pagar este espaço?");

        // LEVEL SCREEN
        s.Add(ID.LEVEL_X_Y,				"Nível {0}: {1}");
        // The \n escape splits the entry over two lines: the first holds {0}, the second starts
        // with "by: " and then {1}.
        s.Add(ID.LEVEL_X_BY_Y,			"{0}\nby: {1}");
        s.Add(ID.WANT_TO_CLEAR,			" Tem certeza que deseja apagar este nível?");
        s.Add(ID.WANT_TO_LOAD,			" Tem certeza que deseja carregar este nível?");

        // LOGIN SCREEN
        s.Add(ID.COMMUNICATION_ERROR,	" Erro de comunicação! Tentar novamente?");
        s.Add(ID.WANT_TO_EXIT,			" Tem certeza que deseja sair?");
        s.Add(ID.WANT_TO_RESET,			" Tem certeza que deseja reiniciar o seu progresso?");

        // UNLOCK SCREEN
        s.Add(ID.AVAILABLE_IN_FULL_VERSION,	" Disponível em versão completa");
        // The two \n escapes stack the two words with an empty line between them.
        s.Add(ID.NEED_X_TO_UNLOCK,			" É necessário\n\ndesbloquear");

        // LEVEL EDITOR SCREEN
        s.Add(ID.CONTINUE,				"CONTINUAR");
        s.Add(ID.QUIT_LEVEL,			"SAIR DE NÍVEL");
        s.Add(ID.UNSAVED_CHANGES,		" Existem alterações não gravadas. Deseja continuar?");
        s.Add(ID.NEED_TO_SAVE,			" Primeiro tem que guardar as alterações. Guardar agora?");
        // RESOLVER stays in capitals inside the sentence, matching the capitalised PLAY and
        // INICIAR wording used in the quick guide.
        s.Add(ID.NEED_TO_TEST_AND_SOLVE," Primeiro é necessário testar e RESOLVER o nível antes de publicar. Deseja fazer isso agora?");
        s.Add(ID.LVLEDT_WRENCH,			" Pressionar a peça activa para editar");
        s.Add(ID.LVLEDT_CLEAR,			" Pressionar em qualquer lugar para apagar a peça ");
        s.Add(ID.LVLEDT_FLOOR,			" Pressionar em qualquer lugar para introduzir peça ");
        s.Add(ID.LVLEDT_PROGRAM,		" Pressionar em qualquer lugar para inserir programa");
        s.Add(ID.LVLEDT_SENTINEL,		" Pressionar em qualquer lugar para inserir sentinela ");
        s.Add(ID.LVLEDT_DOCUMENT,		" Pressionar em qualquer lugar para inserir documento");
        s.Add(ID.LVLEDT_SWITCH,			" Pressionar em qualquer lugar para inserir interruptor ");
        s.Add(ID.LVLEDT_TELEPORT,		" Pressionar em qualquer lugar para inserir tele-transporte ");
        // The two laser entries differ only in direction: LASERS1 says left to right, LASERS2
        // south to north.
        s.Add(ID.LVLEDT_LASERS1,		" Pressionar em qualquer lugar para inserir lasers da esquerda para a direita");
        s.Add(ID.LVLEDT_LASERS2,		" Pressionar em qualquer lugar para inserir lasers de sul para norte");
        // The allowed program numbers, 1 to 4, appear here only as wording; this table does not
        // check any range.
        s.Add(ID.LVLEDT_CONFPROGRAM,	" Configure o número de programa escolhendo um algarismo de 1 a 4.");
        // One of the longest editor prompts; it describes both the add/remove buttons and dragging
        // route points, so it covers two actions in a single tooltip.
        s.Add(ID.LVLEDT_CONFSENTINEL,	" Use os botões para adicionar ou apagar a última pesquisa de caminhos da sentinela. Arraste e largue pontos de rota para alterar o caminho.");
        s.Add(ID.LVLEDT_CONFSWITCH,		" Use os botões para selecionar o modo interruptor em progresso e o estado inicial. Pressione num laser ou outro interruptor para os ligar a este interruptor.");
        s.Add(ID.LVLEDT_CONFTELEPORT,	" Pressionar em qualquer lugar para selecionar o destino do tele-transporte.");
        s.Add(ID.LVLEDT_CONFLASER,		" Use o botão para selecionar o estado inicial da barreira do laser");

        // QUICK GUIDE TIPS
        s.Add(ID.QUICKGUIDE1_1,			" Hacker! Você parece um pouco de ressaca, por isso vamos fazer uma pequena reintrodução. O nosso empregador paga para você infiltrar e obter informação sensível.."	);
        s.Add(ID.QUICKGUIDE1_2,			" Se o seu cérebro ainda não lhe deu uma ideia – o que está vendo é o ciberespaço, uma ligação segura com o seu primeiro alvo, para ser mais específico. Siga as minhas instruções e poderá se recordar de algo.");
        s.Add(ID.QUICKGUIDE1_3,			" Abrir vista de programa ");
        s.Add(ID.QUICKGUIDE1_4,			" Mover vista de progama");
        s.Add(ID.QUICKGUIDE1_5,			" Arrastar e largar este estado ");
        s.Add(ID.QUICKGUIDE1_6,			" Outro ");
        s.Add(ID.QUICKGUIDE1_7,			" Otímo! É assim que se adiciona estados. Agora para os pagar....");
        s.Add(ID.QUICKGUIDE1_8,			" Pressionar este estado ");
        s.Add(ID.QUICKGUIDE1_9,			" Pressionar X ");
        s.Add(ID.QUICKGUIDE1_10,		" Agora pressionar este ");
        s.Add(ID.QUICKGUIDE1_11,		" E agora pressionar X ");
        s.Add(ID.QUICKGUIDE1_12,		" Otímo! A sua cabeça está começando a trabalhar e parece que não estou desperdiçando o meu tempo, ou o dinheiro do nosso empregador. Vamos continuar. "	);
        s.Add(ID.QUICKGUIDE1_13,		" Adicionar este estado ");
        s.Add(ID.QUICKGUIDE1_14,		" Pressionar o seu programa ");
        // The color tags are Unity rich-text markup: where rich text is enabled, the word between
        // them shows in grey and the tags themselves are not displayed.
        s.Add(ID.QUICKGUIDE1_15,		" Arrastar e largar <color=grey>CINZENTO</color> para manejar um novo estado...");
        s.Add(ID.QUICKGUIDE1_16,		" Ok! Você criou a condição para que o seu programa possa mudar de estado e fazer algo realmente útil. "	);
        s.Add(ID.QUICKGUIDE1_17,		" Fechar programa");
        s.Add(ID.QUICKGUIDE1_18,		" Pressionar PLAY para começar e observar");
        s.Add(ID.QUICKGUIDE1_19,		" Ótimo! Você roubou…uh obteve os seus primeiros dados, Hacker! Vamos continuar "	);
        s.Add(ID.QUICKGUIDE2_1,			" Vamos recordar como mudar a direcção de movimento."									);
        s.Add(ID.QUICKGUIDE2_2,			"Mover a vista de sistema"																);
        s.Add(ID.QUICKGUIDE2_3,			"Selecionar a <color=red>VERMELHA</color> cor"											);
        s.Add(ID.QUICKGUIDE2_4,			" Pressionar nesta peça do chão "														);
        s.Add(ID.QUICKGUIDE2_5,			" Otímo! Você marcou uma peça na memória do seu programa. Os seus programas podem agora reagir de maneira diferente "	);
        s.Add(ID.QUICKGUIDE2_6,			" Abrir vista de programa"																);
        s.Add(ID.QUICKGUIDE2_7,			" Adicionar este estado"																);
        s.Add(ID.QUICKGUIDE2_8,			" E este"																				);
        s.Add(ID.QUICKGUIDE2_9,			" Selecionar modo INICIAR "																);
        s.Add(ID.QUICKGUIDE2_10,		"Arrastar e largar um comando <color=grey>CINZENTO</color>"							);
        s.Add(ID.QUICKGUIDE2_11,		"Arrastar e largar um comando <color=red>VERMELHO</color>"								);
        s.Add(ID.QUICKGUIDE2_12,		" A última condição significa que o seu programa vai mudar de estado quando está sobre uma peça <color=red>VERMELHA</color>"	);
        s.Add(ID.QUICKGUIDE2_13,		" Pressionar JOGAR e observar "															);
        s.Add(ID.QUICKGUIDE2_14,		" Otímo! Vamos seguir para o próximo sistema"											);
        s.Add(ID.QUICKGUIDE3_1,			" É aqui que a magia acontece..."														);
        s.Add(ID.QUICKGUIDE3_2,			" Selecionar cor <color=red>VERMELHA</color>..."										);
        s.Add(ID.QUICKGUIDE3_3,			" Marcar esta peça "																	);
        s.Add(ID.QUICKGUIDE3_4,			" Agora isto "																			);
        s.Add(ID.QUICKGUIDE3_6,			" Abrir a vista de programa "															);
        s.Add(ID.QUICKGUIDE3_7,			" E adicionar ESTE estado"																);
        s.Add(ID.QUICKGUIDE3_8,			" E ESTE"																				);
        s.Add(ID.QUICKGUIDE3_9,			" E finalmente ESTE "																	);
        // Keys with a B or A suffix (3_9B, 3_14B, 3_17A) are extra lines placed between the
        // numbered steps of the third lesson.
        s.Add(ID.QUICKGUIDE3_9B,		"Quando o programa se encontra neste estado vazio fica em pausa até existir no passo(s) seguinte(s) "	);
        s.Add(ID.QUICKGUIDE3_10,		" Pressionar modo INICIAR"																);
        s.Add(ID.QUICKGUIDE3_11,		"Arrastar e largar um comando <color=grey>CINZENTO</color>"							);
        s.Add(ID.QUICKGUIDE3_12,		" Agora arraste e largue um comando <color=red>VERMELHO</color>"						);
        // Two tag pairs in one string: red and blue each mark only their own word, so both pairs
        // must stay closed for the rest of the line to keep its normal colour.
        s.Add(ID.QUICKGUIDE3_13,		" Outra vez, arraste um comando <color=red>VERMELHO</color> mas largue especificamente no comando <color=blue>AZUL</color>");
        s.Add(ID.QUICKGUIDE3_14,		" Otímo! Você criou uma condição especial que muda o estado e também a cor da peça"		);
        s.Add(ID.QUICKGUIDE3_14B,		"Pressionar este estado");
        s.Add(ID.QUICKGUIDE3_15,		"Finalmente arraste e largue um comando <color=blue>AZUL</color>"						);
        s.Add(ID.QUICKGUIDE3_16,		" Pressionar JOGAR e observar..."														);
        s.Add(ID.QUICKGUIDE3_17A,		" Em algumas situações os seus programas podem ter que esperar alguuns passos sem executar uma ação. Você pode usar apenas um estado com várias cores modificadas em vez de usar um série de estados em branco."								);
        s.Add(ID.QUICKGUIDE3_17,		" É tudo por agora, Hacker! Boa sorte nas suas próximas missões!"						);

        // Added outside the lesson groups; the prompt asks for REINICIAR before any change is
        // made.
        s.Add(ID.PRESS_RESTART,			" Pressionar REINICIAR antes de modificar"												);
        
        // Chapter titles and the epilogue close the table; each keeps a leading space like the
        // prompts.
        s.Add(ID.CHAPTER1,				" Capítulo 1"																			);
        s.Add(ID.CHAPTER2,				" Capítulo 2"																			);
        s.Add(ID.CHAPTER3,				" Capítulo 3"																			);
        s.Add(ID.CHAPTER4,				" Capítulo 4"																			);
        s.Add(ID.EPILOGUE,				" Epílogo "																				);

        // Returns the filled table, in which every ID added above maps to its Portuguese text.
        return s;
    }
}
