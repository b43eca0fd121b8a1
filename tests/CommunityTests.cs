/*
 * xUnit tests of the community levels and community solutions screens, driven through a TestHost
 * with text commands and pointed at a local HTTP endpoint through the WWW_SERVER environment
 * variable. Each test picks one kind of endpoint: a CommunityServer on a free loopback port, which
 * logs each requested path in Requests; a fake HttpListener that answers every path with one fixed
 * text; or a port where nothing listens. Checks read the behaviour singletons, the logged paths
 * and PlayerPrefs. Dispose stops whichever endpoint was started and clears the variable, so each
 * test sets its own endpoint before the game makes a request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommunityTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own host and
    /// endpoint fields.
    /// </summary>
    readonly TestHost host = new TestHost();
    CommunityServer server;
    HttpListener fake;

    static int FreePort()
    {
        // Binding to port 0 makes the OS pick an unused port. It is released again at Stop, so
        // callers bind it right away, and FailedRequestAsksToRetry relies on nothing binding it at
        // all.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    void StartServer()
    {
        server = new CommunityServer(FreePort());
        server.Start();
        // Set after Start so the game's first request already reaches a listening server.
        Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + server.Port);
    }

    /// <summary>A server that answers every path with the same text.</summary>
    void StartFake(string reply)
    {
        int port = FreePort();
        fake = new HttpListener();
        fake.Prefixes.Add($"http://127.0.0.1:{port}/");
        fake.Start();
        // Answers each request on a background task with the same bytes. Once Dispose closes the
        // listener, GetContextAsync throws and the catch ends the loop.
        System.Threading.Tasks.Task.Run(async () =>
        {
            while (fake.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await fake.GetContextAsync(); } catch { break; }
                var body = Encoding.UTF8.GetBytes(reply);
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        });
        Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
        host.Dispose();
        server?.Stop();
        fake?.Close();
        // Cleared so a later test in the same process does not send requests to a stopped
        // endpoint.
        Environment.SetEnvironmentVariable("WWW_SERVER", null);
    }

    static void Run(string command) => Host.Run(command);
    /// <summary>
    /// Keeps only /ajax/ paths, so any other path the server logged is not counted. Last throws if
    /// no such request was made.
    /// </summary>
    string LastRequest => server.Requests.Last(r => r.Contains("/ajax/"));
    static CommunityLevelItemBehaviour[] LevelRows() => CommunityLevelsBehaviour.instance.scrollContent.GetComponentsInChildren<CommunityLevelItemBehaviour>();
    /// <summary>
    /// Skips the first child of the pagination container and hidden children. A page label gets a
    /// "*" when its Image's red channel is exactly 1, which marks the current page, e.g. { "1*",
    /// "2" } on the first listing.
    /// </summary>
    static string[] Pages(RectTransform pagination) =>
        pagination.Children.Skip(1).Where(c => c.gameObject.activeSelf)
            .Select(c => c.GetComponentInChildren<Text>().text + (c.GetComponent<Image>() is Image i && i.color.r == 1 ? "*" : "")).ToArray();

    /// <summary>
    /// Each 0.1 s wait gives the scene, then the listing request started by the click, time to
    /// finish before the checks.
    /// </summary>
    void OpenCommunityLevels()
    {
        host.Start("Title");
        Run("wait 0.1");
        Run("click btnCommunityLevels");
        Run("wait 0.1");
    }

    [Fact]
    public void ListingPagesSortsAndFiltersByAuthor()
    {
        StartServer();
        OpenCommunityLevels();
        // The path reads sort,page,author: sort by time, page index 0, and author 0 for everyone.
        // Later steps change one part at a time.
        Assert.EndsWith("/ajax/listing/time,0,0", LastRequest);
        var rows = LevelRows();
        Assert.Equal(10, rows.Length);
        Assert.Equal("Finale", rows[0].txtTitle.text);
        Assert.Equal("Played 7 times", rows[0].txtPlays.text);
        Assert.Equal(4, rows[0].imgRating.Count(i => i.sprite == rows[0].ratingSprite1));
        Assert.NotNull(rows[0].imgThumbnail.texture);
        // Ten rows on page one and two rows on page two, so the listing spans two pages.
        Assert.Equal(new[] { "1*", "2" }, Pages(CommunityLevelsBehaviour.instance.paginationContent));

        Run("click btnSort1");
        Assert.EndsWith("/ajax/listing/score,0,0", LastRequest);
        Assert.Equal("U-turn", LevelRows()[0].txtTitle.text);
        // PageIndex#2 is the second page button, and it requests page index 1.
        Run("click PageIndex#2");
        Assert.EndsWith("/ajax/listing/score,1,0", LastRequest);
        Assert.Equal(2, LevelRows().Length);

        // Filtering by the row's author requests author 2, and every row then shows that user.
        // btnShowAll puts the author back to 0 and hides the "levels by" label.
        Run("click btnUserName");
        Assert.EndsWith("/ajax/listing/score,0,2", LastRequest);
        Assert.All(LevelRows(), r => Assert.Equal("Ada", r.txtUserName.text));
        Assert.True(CommunityLevelsBehaviour.instance.txtLevelsBy.activeSelf);
        Run("click btnShowAll");
        Assert.EndsWith("/ajax/listing/score,0,0", LastRequest);
        Assert.False(CommunityLevelsBehaviour.instance.txtLevelsBy.activeSelf);
    }

    [Fact]
    public void CommunityLevelOpensInMainGameAndKeepsItsSolution()
    {
        StartServer();
        OpenCommunityLevels();
        // Clicking the third row opens its stats panel. Starting the game fetches that level, id
        // 110, by getlevel.
        Run("click CommunityLevelItem#3");
        Assert.True(GameObject.Find("pnlLevelStats"));
        Run("click btnStartGame");
        Run("wait 0.2");

        Assert.Equal("MainGame", Engine.currentScene);
        Assert.EndsWith("/ajax/getlevel/110", server.Requests.First(r => r.Contains("getlevel")));
        Assert.Equal("Spiral\nby: Ada", TestHost.Text("txtLevelDescription"));
        // Loads a fixed program and saves it again. The stored text must equal the loaded one,
        // under a key named with the community level's id.
        GameBehaviour.instance.DeserializeSolution(Levels.Always(0));
        Run("call Game.SerializeCurrentSolution");
        Assert.Equal(Levels.Always(0), PlayerPrefs.GetString("CommunityLevelSolution_110"));
    }

    [Fact]
    public void PickedSolutionIsLoadedIntoTheGrid()
    {
        StartServer();
        host.Start("MainGame");
        host.Play(0, 6);
        Run("click btnCommunitySolutions");
        // The solution listing request ends with the level opened by Play(0, 6). The first picked
        // solution then has id 501 and three states, and confirming closes the panel.
        Assert.EndsWith("/ajax/solutionlisting/score,0,1,6", LastRequest);
        Run("click CommunitySolutionItem");
        Run("click btnYes");

        Assert.Equal(501, GameBehaviour.instance.loadedSolutionId);
        Assert.Equal(3, GameBehaviour.instance.programGrid.GetComponentsInChildren<StateBehaviour>().Length);
        Assert.False(GUIBehaviour.instance.pnlCommunitySolutions.activeSelf);
    }

    [Fact]
    public void SharedSolutionIsListedAndASecondShareIsADuplicate()
    {
        StartServer();
        var opened = new List<string>();
        // URLs the game opens are collected in a list instead. The finally block puts back a no-op
        // so later tests do not add to this list.
        Application.urlOpened = opened.Add;
        try
        {
            host.Start("MainGame");
            host.Play(0, 6);
            GameBehaviour.instance.DeserializeSolution(Levels.Always(3));
            Run("call GUICamera.ShareSolution");
            Run("wait 0.1");
            Assert.Single(opened);
            Assert.Contains("ACHIEVEMENT_ID_FIRST_SOLUTION", GooglePlayGames.PlayGamesPlatform.Instance.reports);

            Run("click btnCommunitySolutions");
            var mine = GUIBehaviour.instance.pnlCommunitySolutions.GetComponentsInChildren<CommunitySolutionItemBehaviour>();
            Assert.Contains(mine, r => r.txtUserName.text == "Player" && r.txtTitle.text == "Back and forth and back again solution");
            Run("key Escape");

            // Sharing the same solution again shows the duplicate message with only a yes button,
            // and opens no second URL.
            Run("call GUICamera.ShareSolution");
            Run("wait 0.1");
            Assert.Equal(TS.T(TS.ID.DUPLICATE_SOLUTION), GUIBehaviour.instance.yesNoDialogBox.txtMessage.text);
            Assert.False(GUIBehaviour.instance.yesNoDialogBox.btnNo.gameObject.activeSelf);
            Assert.Single(opened);
        }
        finally { Application.urlOpened = u => { }; }
    }

    [Fact]
    public void FailedRequestAsksToRetryAndGivesTheGuiBack()
    {
        // A free port with nothing listening, so the connection is refused.
        Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + FreePort());
        OpenCommunityLevels();
        var dialog = GameObject.Find("pnlYesNoDialog").GetComponent<YesNoDialogBoxBehaviour>();
        Assert.Equal(TS.T(TS.ID.CONNECTION_ERROR), dialog.txtMessage.text);
        // After the failure the GUI is enabled again and the progress panel is gone, so the user
        // is not left locked out.
        Assert.True(GUIBaseBehaviour.instance.enabled);
        Assert.False(GameObject.Find("pnlProgress"));

        // The server comes up only after the failure. Yes retries, and a sort click then loads the
        // full first page.
        StartServer();
        Run("click btnYes");
        Run("click btnSort0");
        Assert.Equal(10, LevelRows().Length);
    }

    [Fact]
    public void NonNumericReplyIsAFailedRequestAndGivesTheGuiBack()
    {
        // "busy" is not a number, so both the level listing and the solution listing treat the
        // reply as a failed request.
        StartFake("busy");
        OpenCommunityLevels();
        Assert.True(GameObject.Find("pnlYesNoDialog"));
        Assert.True(GUIBaseBehaviour.instance.enabled);
        Assert.False(GameObject.Find("pnlProgress"));

        host.Start("MainGame");
        host.Play(0, 6);
        Run("click btnCommunitySolutions");
        Assert.True(GameObject.Find("pnlYesNoDialog"));
        Assert.True(GUIBaseBehaviour.instance.enabled);
        Assert.False(GameObject.Find("pnlProgress"));
    }

    [Fact]
    public void TruncatedRecordEndsTheListAndRatingsReadAPointInAnyLocale()
    {
        // A count of 3, then NUL-separated records of eight fields. The second record breaks off
        // after four fields with "bad" in the rating's place. The list ends there, so the whole
        // third record is dropped too.
        StartFake("3\0" + "1\0One\0Desc\02.6\010\02\0Ada\0pic\0" + "2\0Two\0Desc\0bad\0" + "3\0Three\0Desc\04\010\02\0Ada\0pic\0");
        host.Start("Title");
        Run("wait 0.1");
        // German formatting uses a comma for decimals, so the rating 2.6 must be read with a point
        // regardless of culture. It then shows 3 full stars.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Run("click btnCommunityLevels");
        Run("wait 0.1");
        Assert.Equal(new[] { "One" }, LevelRows().Select(r => r.txtTitle.text));
        Assert.Equal(3, LevelRows()[0].imgRating.Count(i => i.sprite == LevelRows()[0].ratingSprite1));
    }

    [Fact]
    public void PaginationShowsFirstCurrentAndLastPagesWithEllipses()
    {
        // A total of 100 at ten rows a page gives ten pages, though only one record is sent.
        StartFake("100\0" + "1\0One\0Desc\04\010\02\0Ada\0pic\0");
        OpenCommunityLevels();
        var pagination = CommunityLevelsBehaviour.instance.paginationContent;
        Assert.Equal(new[] { "1*", "2", "...", "9", "10" }, Pages(pagination));
        // page is zero-based: 5 marks "6*" with 5 and 7 beside it. The first two and last two
        // pages stay, and each gap shows as "...".
        CommunityLevelsBehaviour.instance.page = 5;
        Run("wait 0.1");
        Assert.Equal(new[] { "1", "2", "...", "5", "6*", "7", "...", "9", "10" }, Pages(pagination));
    }
}
