/// <summary>
/// Builds a quick guide that links one node to two others, plus a short follow-up guide in init2.
/// Both methods replace gui.QuickGuidePages completely and restart at page 0.
/// </summary>
public class QuickGuide3Behaviour {
	/// <summary>
	/// gui.stateButtons needs at least four entries and gui.colorTileButtons at least two.
	/// </summary>
	public static void init(GUIBehaviour gui) {
        // Fourteen pages. The guide recolours a floor tile, opens the program, and creates NODE1,
        // NODE2 and NODE3 from stateButtons 0, 2 and 3, the last two sharing one text ID. It then
        // links START1 to NODE1 and NODE1 to NODE2, reselects NODE1 and links it to NODE3. Every
        // bezier endpoint except START1 comes from an earlier page. The list ends on the
        // play-button page, the only one advancing on Success.
        gui.QuickGuidePages = new QuickGuidePage[] {
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE3_1), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
            new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE3_2), gui.colorTileButtons[1], string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ColorFloor, TS.T(TS.ID.QUICKGUIDE3_3), null, string.Empty, string.Empty, 1, -1, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.OpenProgram, TS.T(TS.ID.QUICKGUIDE3_6), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateNode, TS.T(TS.ID.QUICKGUIDE3_7), gui.stateButtons[0], "NODE1", string.Empty, 0, 0, -4f, 2f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateNode, TS.T(TS.ID.QUICKGUIDE3_8), gui.stateButtons[2], "NODE2", string.Empty, 0, 0, 0f, 2f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateNode, TS.T(TS.ID.QUICKGUIDE3_8), gui.stateButtons[3], "NODE3", string.Empty, 0, 0, -4f, -2.25f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.SelectNode, TS.T(TS.ID.QUICKGUIDE3_10), null, "START1", string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateBezier, TS.T(TS.ID.QUICKGUIDE3_11), null, "START1", "NODE1", 0, 0, 0f, 0f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateBezier, TS.T(TS.ID.QUICKGUIDE3_13), null, "NODE1", "NODE2", 1, 3, 0f, 0f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE3_14), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.SelectNode, TS.T(TS.ID.QUICKGUIDE3_14B), null, "NODE1", string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.CreateBezier, TS.T(TS.ID.QUICKGUIDE3_15), null, "NODE1", "NODE3", 3, 3, 0f, 0f, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE3_16), gui.btnPlayButton, string.Empty, string.Empty, 0, 0, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.Success, null)
        };
		gui.currentQuickGuidePage = 0;
	}
	
	/// <summary>
	/// Two pages; only the first passes gui.objQuickGuideFlower as its last argument, and the
	/// second passes null.
	/// </summary>
	public static void init2(GUIBehaviour gui) {
		gui.QuickGuidePages = new QuickGuidePage[] {
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE3_17A), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, gui.objQuickGuideFlower),
			new QuickGuidePage(QuickGuidePage.QuickGuidePageType.ButtonPress, TS.T(TS.ID.QUICKGUIDE3_17), null, string.Empty, string.Empty, 1000, 1000, 0, 0, 0, 0, QuickGuidePage.QuickGuideAdvancePageCondition.None, null),
		};
		// Restarting at 0 shows the first page of this follow-up guide.
		gui.currentQuickGuidePage = 0;
	}
}
