/*
 * Lists community solutions for the level being played and loads a chosen one into GameBehaviour.
 * Setting page or sortType starts GetList, which queries by sort, page and level, rebuilds the
 * rows from the item prefab and then the page buttons in MakePagination. GUIBehaviour is disabled
 * and pnlProgress shown while a request runs. LoadUserSolution, started from a row, fetches one
 * solution and hands its text to GameBehaviour. Failures end in OnFailQuestion's dialog. Nothing
 * loads the list on enable; a caller has to assign page or sortType.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

public class CommunitySolutionsBehaviour : MonoBehaviour
{
    public static CommunitySolutionsBehaviour instance;
    public GameObject communitySolutionItemPrefab;
    public RectTransform scrollContent;
    public RectTransform paginationContent;
    public GameObject pageIndexPrefab;
    public GameObject ellipsisPrefab;
    public GameObject pnlProgress;
	public YesNoDialogBoxBehaviour yesNoDialogBox;


    public enum SortType { ByTime = 0, ByScore=1, ByPopularity=2 }

    private int _count = 0;
    private int _page = 0;
    private SortType _sortType = SortType.ByPopularity;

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

    public SortType sortType {
        get { return _sortType; }
        set {
            _sortType = value;
            _page = 0;
            StartCoroutine(GetList());
        }
    }

    void Start()
    {
        instance = this;
    }

	void HideProgress()
	{
		GUIBehaviour.instance.enabled = true;
		pnlProgress.SetActive (false);
	}

	void OnFailQuestion()
	{
		HideProgress ();
		// Yes only shows this panel again; nothing here fetches the list again.
		yesNoDialogBox.ShowDialog(TS.T (TS.ID.CONNECTION_ERROR), delegate(bool yes) {
			if (yes) {
				GUIBaseBehaviour.instance.SetCurrentPanel(gameObject);
			}
		}, false);
	}

    IEnumerator GetList() 
	{
		GUIBehaviour.instance.enabled = false;
		pnlProgress.SetActive(true);

		int chapterIdx = 0;
		int levelIdx = 0;
		// Built-in levels send the chapter index plus one, so chapter 2 goes out as 3; other modes
		// send chapter 0 with the community level id.
		if (GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel) {
			chapterIdx = GameBehaviour.currentChapterIndex;
			levelIdx = GameBehaviour.currentLevelIndex;
			chapterIdx++;
		} else {
			chapterIdx = 0;
			levelIdx = GameBehaviour.customLevel.levelId;
		}

		// Indexed by SortType, so ByPopularity is sent as "complexity".
		string[] sSortTypes = new string[] { "time", "score", "complexity" };
        string url = string.Format("http://community.example/CyberSentinel/ajax/solutionlisting/{0},{1},{2},{3}", sSortTypes[(int)sortType], page, chapterIdx, levelIdx);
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

		string[] result = w.text.Split('\0');

		int pos = 0;

        float ypos = -8;

		// The first field is the total across all pages; an empty or non-numeric body fails here.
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
			int plays;
			float rating = 0;
			int userId;
			string sUserName;
			string sProfilePictureUrl;

			// Seven fields per record: id, title, rating, state count, user id, user name and
			// picture URL; another element must follow the URL, and a short or bad record ends the
			// list.
			if (!int.TryParse(result[pos++], out id) || pos>=result.Length) {break;}
			title = result[pos++];
			if (pos>=result.Length) {break;}

			if (!float.TryParse(result[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out rating) || pos>=result.Length) {break;}
			if (!int.TryParse(result[pos++], out plays) || pos>=result.Length) {break;}
			if (!int.TryParse(result[pos++], out userId) || pos>=result.Length) {break;}
			sUserName = result[pos++];
			if (pos>=result.Length) {break;}

			sProfilePictureUrl = result[pos++];
			if (pos>=result.Length) {break;}


            var go = Instantiate(communitySolutionItemPrefab);
			var rt = go.GetComponent<RectTransform>();
			rt.SetParent(scrollContent);
			rt.localScale = Vector3.one;
            rt.anchoredPosition3D = new Vector2(8, ypos);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollContent.rect.width - 16);
            // Rows are 94 units apart, starting 8 from the top, so two rows give a height of 8 +
            // 188 + 8 = 204.
            ypos -= 94;

			var c = go.GetComponent<CommunitySolutionItemBehaviour>();
			c.solutionId = id;
			c.txtTitle.text = title;
			c.userId = userId;
			c.txtUserName.text = sUserName;
			c.txtStateCount.text = string.Format(TS.T(TS.ID.STATE_COUNT), plays);
			c.sProfilePictureUrl = sProfilePictureUrl;
			c.rating = rating;
		}

        scrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,-ypos + 8);

        MakePagination();

		GUIBehaviour.instance.enabled = true;
		pnlProgress.SetActive (false);
    }

    void MakePagination()
    {
        // Ten per page, rounded up.
        int pageCount = Mathf.CeilToInt(count / 10.0f);
        const int SPAN = 1;
        int i = 0;
        int lastpage = 0;
        int curpage = 0;
        int nextpage = 0;
        float totalWidth = 64;

        // Same page pairs as the level list: with 10 pages and page 0 the buttons read 1 2 … 9 10.
        int[] indices = new int[] { 0, SPAN, page - SPAN, page + SPAN, pageCount - SPAN - 1, pageCount };

        //Remove childs
        for (int i1 = 1; i1 < paginationContent.childCount; i1++) {
            paginationContent.GetChild(i1).gameObject.SetActive(false);
            DestroyObject(paginationContent.GetChild(i1).gameObject);
        }

        for (; i < indices.Length; ++i)
        {
            curpage = indices[i];
            while ((++i) < indices.Length) {
                nextpage = indices[i];
                // If an end lies below both its start and the pages drawn so far, it and the
                // following entry are skipped and the one after becomes the end.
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

            // Overlapping ranges resume after pages already drawn, so none is drawn twice.
            lastpage = Mathf.Max(lastpage, curpage);

            for (; lastpage <= nextpage; ++lastpage)
            {
                if (lastpage < pageCount) 
                {
                    var go = Instantiate(pageIndexPrefab);
                    go.GetComponent<Image>().color = Color.white * (lastpage == page ? 1.0f : 0.8f);
                    go.GetComponentInChildren<Text>().text = (lastpage + 1).ToString();
                    // Copy per button, so each listener sets its own page.
                    int iTmp = lastpage;
                    go.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        GUIBehaviour.instance.sndClick.Play ();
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

    public IEnumerator LoadUserSolution(int id) 
	{
		GUIBehaviour.instance.enabled = false;
		pnlProgress.SetActive(true);

		string url = string.Format("http://community.example/CyberSentinel/ajax/getsolution/{0}", id);
		WWW w = new WWW(url);
		yield return w;
		if (!string.IsNullOrEmpty(w.error)) 
		{
			OnFailQuestion();
			yield break;
		}

		int pos = 0;
		string[] result = w.text.Split('\0');
		string title = string.Empty;
		string userName = string.Empty;
		string solution = string.Empty;
		bool success = false;
		int solutionId;

		// Fields: id, title, solution text, rating, state count, user id, user name, then any
		// further element; rating, count and user id are only checked.
		if (int.TryParse(result[pos++], out solutionId) && pos < result.Length) 
		{
			title = result[pos++];
			if (pos < result.Length) 
			{
				solution = result[pos++];
				float rating;
				if (pos < result.Length && float.TryParse(result[pos++], NumberStyles.Float, CultureInfo.InvariantCulture, out rating) && pos < result.Length) 
				{
					int plays;
					if (int.TryParse(result[pos++], out plays) && pos < result.Length) 
					{
						int uId;
						if (int.TryParse(result[pos++], out uId) && pos < result.Length) 
						{
							userName = result[pos++];
							if (pos < result.Length) 
							{
								success = true;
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

		GameBehaviour.instance.ClearResetSolution ();
		if (GameBehaviour.instance.DeserializeSolution (solution)) {
			// Stores the requested id, not the parsed solutionId.
			GameBehaviour.instance.loadedSolutionId = id;
			GameBehaviour.instance.loadedSolution = solution;
			GUIBehaviour.instance.OnBackButtonClick ();
			HideProgress ();
		} else {
			GameBehaviour.instance.SnapStatesPositions ();
			OnFailQuestion ();
			yield break;
		}
    }
  }
