/// <summary>
/// Fills the GUI's quick guide with tutorial pages in the order they are shown. Each entry is a
/// QuickGuidePage built from a page type, text from TS.T, an optional button or object, up to two
/// node names, numeric arguments and an advance condition. The sequence opens the program, moves
/// the view, creates and names nodes, links START1 to NODE1 with a bezier, closes the program and
/// ends with the play and next-level buttons.
/// </summary>
public class QuickGuide1Behaviour {
	/// <summary>
	/// gui.stateButtons must hold at least two entries, or building the array throws.
	/// </summary>
	public static void init(GUIBehaviour gui) {
        // Replaces any earlier page array with 18 pages. The node pages depend on earlier ones:
        // both CreateNode pages name their node NODE1, the second coming after the page that
        // carries btnDeleteState, and the CreateBezier page joins START1 to that NODE1. Only the
        // play-button page advances on Success; all others use None.
        gui.QuickGuidePages = new QuickGuidePage[] {
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_1), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_2), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_2B), null, string.Empty, string.Empty, 0, -3, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_2C), null, string.Empty, string.Empty, 0, 2, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_2D), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.OpenProgram, TS.T(TS.ID.QUICKGUIDE1_3), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.MoveView, TS.T(TS.ID.QUICKGUIDE1_4), null, string.Empty, string.Empty, 0, 0, 0f, -3.5f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateNode, TS.T(TS.ID.QUICKGUIDE1_5), gui.stateButtons[1], "NODE1", string.Empty, 0, 0, -2.5f, 3.75f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_7), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_9), gui.btnDeleteState, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_12), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateNode, TS.T(TS.ID.QUICKGUIDE1_13), gui.stateButtons[0], "NODE1", string.Empty, 0, 0, -2.5f, 3.75f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.SelectNode, TS.T(TS.ID.QUICKGUIDE1_14), null, "START1", string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateBezier, TS.T(TS.ID.QUICKGUIDE1_15), null, "START1", "NODE1", 0, 0, 0f, 0f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_16), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CloseProgram, TS.T(TS.ID.QUICKGUIDE1_17), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_18), gui.btnPlayButton, string.Empty, string.Empty, 0, 0, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.Success, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE1_19), gui.btnNextLevel, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null)
        };
		// Starting at page 0 also satisfies Die's check, so a destroyed program advances the guide
		// while the page's condition is unmet.
		gui.currentQuickGuidePage = 0;
    }
}
