/*
 * Lists community levels from the server and loads a chosen one. Assigning page, userId or
 * sortType stores the value and starts GetList, which fetches a '\0'-separated listing, rebuilds
 * the rows from the item prefab, then rebuilds the page buttons in MakePagination. During each
 * request GUIBaseBehaviour is disabled and pnlProgress is shown; a network or parse failure goes
 * to OnFailQuestion's retry dialog. LoadUserLevel, started from a row, fetches one level into
 * GameBehaviour.customLevel and loads the MainGame scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

public class CommunityLevelsBehaviour : MonoBehaviour
{
    public static CommunityLevelsBehaviour instance;
    public GameObject communityLevelItemPrefab;
    public RectTransform scrollContent;
    public GameObject txtLevelsBy;
	public Text txtUserName;
    public RawImage imgPortraitPicture;
    public RectTransform rtBtnSortBy;
    public Text txtBtnSortBy;
    public Button[] btnSortButtons;
    public RectTransform paginationContent;
    public GameObject pageIndexPrefab;
    public GameObject ellipsisPrefab;
    public GameObject pnlProgress;

	public YesNoDialogBoxBehaviour yesNoDialogBox;
	public LevelStatsBehaviour pnlLevelStats;


    public enum SortType { ByTime = 0, ByScore=1, ByPopularity=2 }

    private int _count = 0;
    private int _page = 0;
    private int _userId = 0;
    private SortType _sortType;

    private bool sortByComboOpened = false;

    public int count {
        get { return _count; }
        set { _count = value; }
    }

    public int page {
        get { return _page; }
        set {
            _page = value;
            StartCoroutine(GetList());
        }
    }

    public int userId {
        get { return _userId; }
        set {
            _userId = value;
            _page = 0;
            StartCoroutine(GetList());
        }
    }

    public SortType sortType {
        get { return _sortType; }
        set {
            _sortType = value;
            _page = 0;
            // Reads the label from the button at the enum's index, so btnSortButtons must follow
            // the SortType order.
            txtBtnSortBy.text = btnSortButtons[(int)value].GetComponentInChildren<Text>().text;
            sortByComboOpened = false;
            StartCoroutine(GetList());
        }
    }

    void OnEnable()
    {
        // Runs on every enable, so the list returns to ByTime and page 0 and is fetched again.
        sortType = SortType.ByTime;
    }

    void Start()
    {
        instance = this;
    }

	void HideProgress()
	{
		GUIBaseBehaviour.instance.enabled = true;
		pnlProgress.SetActive (false);
	}

	void OnFailQuestion()
	{
		HideProgress ();
		// If the component had been disabled, setting enabled runs OnEnable, which resets the sort
		// and calls GetList again.
		yesNoDialogBox.ShowDialog(TS.T (TS.ID.CONNECTION_ERROR), delegate(bool yes) {
			if (yes) {
				GUIBaseBehaviour.instance.SetCurrentPanel(gameObject);
				enabled = true;
			} else {
				GUIBaseBehaviour.instance.OnBackButtonClick();
				HideProgress();
			}
		}, false);
	}

    IEnumerator GetList() 
	{
		GUIBaseBehaviour.instance.enabled = false;
		pnlProgress.SetActive(true);

		string[] sSortTypes = new string[] { "time", "score", "popularity" };
        string url = string.Format("http://community.example/CyberSentinel/ajax/listing/{0},{1},{2}", sSortTypes[(int)sortType], page, userId);
		WWW w = new WWW(url);
		yield return w;
		if (!string.IsNullOrEmpty(w.error)) {
			OnFailQuestion();
			yield break;
		}

		//Remove childs
		for (int i = 0; i < scrollContent.childCount; i++) {
			scrollContent.GetChild(i).gameObject.SetActive(false);
			DestroyObject(scrollContent.GetChild(i).gameObject);
		}

		// Split always returns at least one element, so result[0] exists; an empty body gives ""
		// and fails the parse below.
		string[] result = w.text.Split('\0');

		int pos = 0;

        float ypos = -8;

		// The first field is the total across all pages, used only for pagination; a non-number
		// here is a failed request.
		int total;
		if (!int.TryParse(result[pos++], out total)) {
			OnFailQuestion();
			yield break;
		}
		count = total;
        scrollContent.anchoredPosition3D = Vector3.zero;
		while (pos < result.Length)
		{
			int id;
			string title;
			string desc;
			int plays;
			int userId;
			string sUserName;
			string sProfilePictureUrl;
			float rating = 0;

			// A record has eight fields: id, title, description, rating, plays, user id, user name
			// and picture URL. Each read requires another element after it, so a record is built
			// only if something follows its URL, such as the empty element after a trailing '\0';
			// a short or unparsable record ends the list.
			if (!int.TryParse(result[pos++], out id) || pos>=result.Length) {break;}
			title = result[pos++];
			if (pos>=result.Length) {break;}
			desc = result[pos++];  
			if (pos>=result.Length) {break;}

			if (!float.TryParse(result[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out rating) || pos>=result.Length) {break;}
			if (!int.TryParse(result[pos++], out plays) || pos>=result.Length) {break;}
			if (!int.TryParse(result[pos++], out userId) || pos>=result.Length) {break;}
			sUserName = result[pos++];
			if (pos>=result.Length) {break;}

			sProfilePictureUrl = result[pos++];
			if (pos>=result.Length) {break;}


            var go = Instantiate(communityLevelItemPrefab);
			var rt = go.GetComponent<RectTransform>();
			rt.SetParent(scrollContent);
			rt.localScale = Vector3.one;
            // Rows start 8 units from the left and top and sit 182 apart; the width leaves 8 on
            // each side.
            rt.anchoredPosition3D = new Vector2(8, ypos);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollContent.rect.width - 16);
            ypos -= 182;

			var c = go.GetComponent<CommunityLevelItemBehaviour>();
			c.levelId = id;
			c.txtTitle.text = title;
			c.txtDescription.text = desc;
			c.userId = userId;
			c.txtUserName.text = sUserName;
			c.txtPlays.text = string.Format(TS.T(TS.ID.PLAYED_X_TIMES), plays);
			c.sProfilePictureUrl = sProfilePictureUrl;
			c.rating = rating;
		}

        // Covers every row plus a bottom margin: three rows leave ypos at -554, giving a height of
        // 562.
        scrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,-ypos + 8);

        MakePagination();

		GUIBaseBehaviour.instance.enabled = true;
		pnlProgress.SetActive (false);
    }

    void MakePagination()
    {
        // Ten per page, rounded up: 25 levels make 3 pages.
        int pageCount = Mathf.CeilToInt(count / 10.0f);
        const int SPAN = 1;
        int i = 0;
        int lastpage = 0;
        int curpage = 0;
        int nextpage = 0;
        float totalWidth = 64;

        // Pairs of first and last page index: the first two pages, the current one with a
        // neighbour on each side, and the last two. With 10 pages and page 5 (label 6) the indices
        // are 0,1,4,6,8,10 and the buttons read 1 2 … 5 6 7 … 9 10.
        int[] indices = new int[] { 0, SPAN, page - SPAN, page + SPAN, pageCount - SPAN - 1, pageCount };

        //Remove childs
        for (int i1 = 1; i1 < paginationContent.childCount; i1++) {
            paginationContent.GetChild(i1).gameObject.SetActive(false);
            DestroyObject(paginationContent.GetChild(i1).gameObject);
        }

        for (; i < indices.Length; ++i)
        {
            curpage = indices[i];
            // Reads the pair's end; if it lies below both its start and the pages already drawn,
            // it and the following entry are skipped and the next one becomes the end.
            while ((++i) < indices.Length) {
                nextpage = indices[i];
                if (nextpage < curpage && nextpage < lastpage) {
                    ++i;
                    continue;
                }
                break;
            }
            if (curpage - lastpage > 0) 
            {
                var go = Instantiate(ellipsisPrefab);
                var rt = go.GetComponent<RectTransform>();
                rt.SetParent(paginationContent);
                rt.localScale = Vector3.one;
                rt.anchoredPosition3D = new Vector2(totalWidth, 0);
                totalWidth += rt.rect.width;
            }

            // Overlapping ranges resume after pages already drawn: on page 1 the middle pair 0,2
            // adds only page index 2.
            lastpage = Mathf.Max(lastpage, curpage);

            for (; lastpage <= nextpage; ++lastpage)
            {
                // Drops indices past the last page, such as the final pageCount entry; with no
                // levels no button is drawn.
                if (lastpage < pageCount) 
                {
                    var go = Instantiate(pageIndexPrefab);
                    go.GetComponent<Image>().color = Color.white * (lastpage == page ? 1.0f : 0.8f);
                    go.GetComponentInChildren<Text>().text = (lastpage + 1).ToString();
                    // Copied so each listener keeps its own page, not the shared loop variable.
                    int iTmp = lastpage;
                    go.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        GUIBaseBehaviour.instance.sndClick.Play ();
                        page = iTmp;
                    });
                    var rt = go.GetComponent<RectTransform>();
                    rt.SetParent(paginationContent);
                    rt.localScale = Vector3.one;
                    rt.anchoredPosition3D = new Vector2(totalWidth, 0);
                    totalWidth += rt.rect.width;
                }
            }
        }

        paginationContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, totalWidth-64);
        paginationContent.anchoredPosition3D = new Vector2(-totalWidth/2, paginationContent.anchoredPosition3D.y);
    }

    public IEnumerator LoadUserLevel(int id) 
	{
		GUIBaseBehaviour.instance.enabled = false;
		pnlProgress.SetActive(true);

		string url = string.Format("http://community.example/CyberSentinel/ajax/getlevel/{0}", id);
		WWW w = new WWW(url);
		yield return w;
		if (!string.IsNullOrEmpty(w.error)) {
			OnFailQuestion();
			yield break;
		}

		int pos = 0;
		string[] result = w.text.Split('\0');
		string title = string.Empty;
		string desc = string.Empty;
		string userName = string.Empty;
		string level = string.Empty;
		bool success = false;
		int levelId;

		// Fields: id, title, description, level data, rating, plays, user id, user name, then at
		// least one more element; any gap or failed parse leaves success false. Rating, plays and
		// user id are parsed only as a check.
		if (int.TryParse(result[pos++], out levelId) && pos < result.Length) {
			title = result[pos++];
			if (pos < result.Length) {
				desc = result[pos++];
				if (pos < result.Length) {
					level = result[pos++];
					float rating;
					if (pos < result.Length && float.TryParse(result[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out rating) && pos < result.Length) {
						int plays;
						if (int.TryParse(result[pos++], out plays) && pos < result.Length) {
							int uId;
							if (int.TryParse(result[pos++], out uId) && pos < result.Length) {
								userName = result[pos++];
								if (pos < result.Length) {
									success = true;
								}
							}
						}
					}
				}
			}
		}
		
		if (!success) 
		{
			OnFailQuestion();
			yield break;
		}

		GameBehaviour.customLevel = new GameBehaviour.Level {
			levelId = levelId,
			title = title,
			desc = desc,
			level = level,
			author = userName
		};
		GameBehaviour.gameLevelMode = GameBehaviour.GameLevelMode.CommunityLevel;

		pnlProgress.SetActive (true);
		Application.LoadLevelAsync ("MainGame");
	}
	
    //--Buttons
    public void OnChangeSortType(int sortType)
    {
        GUIBaseBehaviour.instance.sndClick.Play ();
        this.sortType = (SortType)sortType;
    }

    public void OnSortByClick()
    {
        GUIBaseBehaviour.instance.sndClick.Play ();
        sortByComboOpened = !sortByComboOpened;
    }

    public void OnShowAllClick()
    {
        GUIBaseBehaviour.instance.sndClick.Play ();
        userId = 0;
		txtLevelsBy.SetActive(false);
    }
	
	public void Update()
	{
        // Each frame covers 10 × deltaTime of the gap to 181 (open) or 43.416 (closed), about a
        // sixth at 60 fps.
        float target = Mathf.Lerp(rtBtnSortBy.rect.height, sortByComboOpened ? 181 : 43.416f, 10.0f * Time.deltaTime);
        rtBtnSortBy.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, target);
	}
}
