// The community screens of the scenes: the levels panel of Title and the solutions panel of
// MainGame, with their row, page index and ellipsis prefabs.
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Both community panels are built here and share one layout: a row prefab, a page-index prefab, an
/// ellipsis prefab, a scroll content rectangle and a pagination strip. Only the row prefab and a
/// few extra fields differ between them.
/// </summary>
public static class Community
{
    /// <summary>
    /// Makes a Sprite in code that carries only the sprite name. The rating rows use "star0" as the
    /// off sprite and "star1" as the on sprite.
    /// </summary>
    static Sprite Star(string name) => new Sprite { spriteName = name };

    /// <summary>
    /// The page-number button is 40x40 and has an empty Text child. Its anchor and pivot both sit
    /// at the left-middle (0, 0.5), so its x offset runs from the parent's left edge to its own
    /// left edge.
    /// </summary>
    static GameObject PageIndex() => Engine.Prefab(() =>
    {
        var p = UI("PageIndex", null, 0, 0, 40, 40, true, 0, 0.5f, 0, 0.5f);
        p.With<Button>();
        Label("Text", p.transform, 0, 0, "", 40, 40);
        return p;
    });

    /// <summary>
    /// The ellipsis uses the same left-middle anchor and pivot as a page index, but it is 30 wide
    /// and has no Image and no Button. It only shows "...".
    /// </summary>
    static GameObject Ellipsis() => Engine.Prefab(() =>
    {
        var e = UI("Ellipsis", null, 0, 0, 30, 40, false, 0, 0.5f, 0, 0.5f);
        Label("Text", e.transform, 0, 0, "...", 30, 40);
        return e;
    });

    /// <summary>
    /// Makes five 24x24 star images in a row at x = -200, -170, -140, -110 and -80 (that is, -200 +
    /// 30 * i), all at height y. UI adds an Image by default, so GetComponent&lt;Image&gt; finds
    /// one on each star.
    /// </summary>
    static (Image[] stars, Sprite off, Sprite on) Stars(Transform parent, float y)
    {
        var stars = new Image[5];
        for (int i = 0; i < 5; i++) stars[i] = UI("Star" + i, parent, -200 + 30 * i, y, 24, 24).GetComponent<Image>();
        return (stars, Star("star0"), Star("star1"));
    }

    /// <summary>
    /// Builds the row prefab first, then the panel, which Scenes.Panel leaves inactive. The caller
    /// sets the dialog and progress fields afterwards, as Title does.
    /// </summary>
    public static CommunityLevelsBehaviour LevelsPanel(Transform root, LevelStatsBehaviour levelStats)
    {
        var item = Engine.Prefab(() =>
        {
            // The row is 600x170. It is anchored at the parent's top-centre (0.5, 1) and pivots on
            // its own top-left corner (0, 1).
            var row = UI("CommunityLevelItem", null, 0, 0, 600, 170, true, 0.5f, 1, 0, 1);
            var c = row.With<CommunityLevelItemBehaviour>();
            // The whole row is a button, and its click goes to the item's OnLevelClick.
            row.With<Button>().onClick.AddPersistent(c, "OnLevelClick");
            c.imgThumbnail = UI("imgThumbnail", row.transform, -220, 0, 120, 120, false).With<RawImage>();
            c.imgProfilePicture = UI("imgProfilePicture", row.transform, 240, 20, 60, 60, false).With<RawImage>();
            c.txtTitle = Label("txtTitle", row.transform, 0, 60, "");
            c.txtDescription = Label("txtDescription", row.transform, 0, 20, "");
            c.txtPlays = Label("txtPlays", row.transform, 0, -20, "");
            // The author name is a separate nested button with its own handler, OnUserNameClick.
            // Its label fills the button's 120x30 area.
            var author = Button("btnUserName", row.transform, 240, -40, 120, 30, c, "OnUserNameClick");
            c.txtUserName = Label("txtUserName", author.transform, 0, 0, "", 120, 30);
            (c.imgRating, c.ratingSprite0, c.ratingSprite1) = Stars(row.transform, -60);
            return row;
        });
        var panel = Scenes.Panel("pnlCommunityLevels", root);
        var list = panel.With<CommunityLevelsBehaviour>();
        list.communityLevelItemPrefab = item;
        list.pageIndexPrefab = PageIndex();
        list.ellipsisPrefab = Ellipsis();
        list.pnlLevelStats = levelStats;
        // The scroll content pivots on its top edge, so a change in its height extends it downward
        // from a fixed top.
        list.scrollContent = (RectTransform)UI("ScrollContent", panel.transform, 0, 230, 640, 400, false, 0.5f, 1, 0.5f, 1).transform;
        list.paginationContent = (RectTransform)UI("Pagination", panel.transform, 0, -260, 400, 40, false).transform;
        // A 64x40 label centred in the pagination strip.
        Label("txtPages", list.paginationContent, 0, 0, "", 64, 40);
        var sortBy = UI("btnSortBy", panel.transform, 380, 250, 200, 43.416f);
        // The sort button's click goes to the list behaviour, not to any sub-button.
        sortBy.With<Button>().onClick.AddPersistent(list, "OnSortByClick");
        list.rtBtnSortBy = (RectTransform)sortBy.transform;
        list.txtBtnSortBy = Label("txtSortBy", sortBy.transform, 0, 0, "", 200, 40);
        // Each loop index is both the name suffix and the handler argument: 0 is "Newest", 1 is
        // "Best rated" and 2 is "Most played". The buttons hang under the sort button at y = -45,
        // -90 and -135.
        var sorts = new[] { "Newest", "Best rated", "Most played" };
        list.btnSortButtons = new Button[3];
        for (int i = 0; i < 3; i++)
            list.btnSortButtons[i] = Button("btnSort" + i, sortBy.transform, 0, -45 * (i + 1), 200, 40, list, "OnChangeSortType", i, label: sorts[i]);
        // A hidden container for the user name, the portrait and the show-all button. It starts
        // inactive, so none of its children show.
        list.txtLevelsBy = UI("txtLevelsBy", panel.transform, -380, 250, 200, 60, false);
        list.txtLevelsBy.SetActive(false);
        list.txtUserName = Label("txtUserName", list.txtLevelsBy.transform, 0, 0, "");
        list.imgPortraitPicture = UI("imgPortraitPicture", list.txtLevelsBy.transform, -80, 0, 40, 40, false).With<RawImage>();
        Button("btnShowAll", list.txtLevelsBy.transform, 80, 0, 60, 30, list, "OnShowAllClick");
        return list;
    }

    /// <summary>
    /// Unlike LevelsPanel, this adds the behaviour onto a panel the caller already made. The caller
    /// also supplies the dialog and the progress panel, which MainGame shares with its own GUI.
    /// </summary>
    public static CommunitySolutionsBehaviour SolutionsPanel(GameObject panel, YesNoDialogBoxBehaviour dialog, GameObject progress)
    {
        var item = Engine.Prefab(() =>
        {
            // This row is 90 high and uses the same anchoring as the level row. It has no
            // thumbnail and no description, and shows a state count where the level row shows
            // plays.
            var row = UI("CommunitySolutionItem", null, 0, 0, 600, 90, true, 0.5f, 1, 0, 1);
            var c = row.With<CommunitySolutionItemBehaviour>();
            row.With<Button>().onClick.AddPersistent(c, "OnSolutionClick");
            c.imgProfilePicture = UI("imgProfilePicture", row.transform, 240, 0, 60, 60, false).With<RawImage>();
            c.txtTitle = Label("txtTitle", row.transform, 0, 20, "");
            c.txtStateCount = Label("txtStateCount", row.transform, 0, -20, "");
            c.txtUserName = Label("txtUserName", row.transform, 240, -35, "", 120, 20);
            (c.imgRating, c.ratingSprite0, c.ratingSprite1) = Stars(row.transform, -35);
            return row;
        });
        var list = panel.With<CommunitySolutionsBehaviour>();
        list.communitySolutionItemPrefab = item;
        list.pageIndexPrefab = PageIndex();
        list.ellipsisPrefab = Ellipsis();
        // Uses the same scroll and pagination rectangles as the levels panel, so both lists line
        // up identically on screen.
        list.scrollContent = (RectTransform)UI("ScrollContent", panel.transform, 0, 230, 640, 400, false, 0.5f, 1, 0.5f, 1).transform;
        list.paginationContent = (RectTransform)UI("Pagination", panel.transform, 0, -260, 400, 40, false).transform;
        Label("txtPages", list.paginationContent, 0, 0, "", 64, 40);
        list.yesNoDialogBox = dialog;
        list.pnlProgress = progress;
        return list;
    }
}
