/// <summary>
/// Sets up quick guide pages through four entry points, each swapping in a whole new page array and
/// restarting at page 0. init walks through recolouring a floor tile, opening the program, adding
/// NODE2, linking NODE1 to it and pressing play. init2 and init3 each show one page, and init4
/// shows two.
/// </summary>
public class QuickGuide2Behaviour {
	/// <summary>
	/// gui.stateButtons needs at least four entries and gui.colorTileButtons at least two, or
	/// building the array throws.
	/// </summary>
	public static void init(GUIBehaviour gui) {
        // Twelve pages. The SelectNode and CreateBezier pages refer to NODE1, which no page in
        // this list creates. The SelectNode page takes its text from a QUICKGUIDE1_ ID. Only the
        // play-button page advances on Success.
        gui.QuickGuidePages = new QuickGuidePage[] {
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2_1), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.MoveView, TS.T(TS.ID.QUICKGUIDE2_2), null, string.Empty, string.Empty, 0, 0, 0f, -1.5f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2_3), gui.colorTileButtons[1], string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ColorFloor, TS.T(TS.ID.QUICKGUIDE2_4), null, string.Empty, string.Empty, 0, 2, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2_5), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.OpenProgram, TS.T(TS.ID.QUICKGUIDE2_6), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateNode, TS.T(TS.ID.QUICKGUIDE2_7), gui.stateButtons[3], "NODE2", string.Empty, 0, 0, 0.5f, 2.5f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.SelectNode, TS.T(TS.ID.QUICKGUIDE1_8), null, "NODE1", string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateBezier, TS.T(TS.ID.QUICKGUIDE2_11), null, "NODE1", "NODE2", 1, 1, 0f, 0f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2_12), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2_13), gui.btnPlayButton, string.Empty, string.Empty, 0, 0, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.Success, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2_14), gui.btnNextLevel, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null)
        };
		// Resetting to 0 shows the first page; Die advances from here while the page's condition
		// is unmet.
		gui.currentQuickGuidePage = 0;
    }
	
	/// <summary>
	/// A one-page guide; like init3, it only replaces the pages and resets the index.
	/// </summary>
	public static void init2(GUIBehaviour gui) {
		gui.QuickGuidePages = new QuickGuidePage[] {
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2X), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null)
		};
		gui.currentQuickGuidePage = 0;
	}
	
	public static void init3(GUIBehaviour gui) {
		gui.QuickGuidePages = new QuickGuidePage[] {
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2Y), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null)
		};
		gui.currentQuickGuidePage = 0;
	}

	/// <summary>
	/// Two pages; the first passes 1 and -1 where the single-page guides pass 1000 and 1000.
	/// </summary>
	public static void init4(GUIBehaviour gui) {
		gui.QuickGuidePages = new QuickGuidePage[] {
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2Z), null, string.Empty, string.Empty, 1, -1, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE2ZZ), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null)
        };
		gui.currentQuickGuidePage = 0;
	}
}
