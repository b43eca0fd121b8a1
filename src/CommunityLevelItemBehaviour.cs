/*
 * Fills one row of the community level list: levelId and sProfilePictureUrl start picture
 * downloads, rating picks star sprites, and the click handlers hand this row's data to
 * CommunityLevelsBehaviour.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CommunityLevelItemBehaviour : MonoBehaviour
{
	private const string IMAGE_URL = "http://community.example/CyberSentinel/images/";
	public RawImage imgProfilePicture;
	public RawImage imgThumbnail;
	public Image[] imgRating;
	public Sprite ratingSprite0;
	public Sprite ratingSprite1;
	public Text txtUserName;
	public Text txtTitle;
	public Text txtDescription;
	public Text txtPlays;

	public int userId=0;

	private int _levelId=0;

	public int levelId {
		get {
			return _levelId;
		}
		set {
			_levelId = value;
			// Every assignment starts a fresh thumbnail download for the new id.
			StartCoroutine(GetRAWImage(imgThumbnail, IMAGE_URL + _levelId + ".jpg"));
		}
	}


	public string sProfilePictureUrl {
		set {
			StartCoroutine(GetRAWImage(imgProfilePicture, value));
		}
	}
	
	
	public float rating {
		set {
			// Mathf.RoundToInt sends .5 to the even number, so 3.6 lights four stars and 2.5
			// lights two; the remaining images get ratingSprite0.
			int value_i = Mathf.RoundToInt(value);
			int i = 0;
			foreach (var img in imgRating) {
				img.sprite = (i++ < value_i ? ratingSprite1 : ratingSprite0);
			}
		}
	}
	
	private IEnumerator GetRAWImage (RawImage image, string url)
	{
		// Cleared first so no earlier picture shows while loading; on error the image stays empty
		// and the error is only printed.
		image.texture = null;
		WWW w = new WWW (url);
		yield return w;
		if (string.IsNullOrEmpty (w.error))
		{
			image.texture = w.texture;
		}
		else
		{
			print (w.error);
		}
	}
	
	public void OnLevelClick() 
	{
		GUIBaseBehaviour.instance.sndClick.Play ();
		// Runs later, from the stats panel's start button; the coroutine is started on this row,
		// so it lasts only while the row exists.
		CommunityLevelsBehaviour.instance.pnlLevelStats.onStartGameClick = delegate {
			CommunityLevelsBehaviour.instance.enabled = false;
			CommunityLevelsBehaviour.instance.gameObject.SetActive(true);
			StartCoroutine(CommunityLevelsBehaviour.instance.LoadUserLevel(levelId));
		};
		GameBehaviour.currentChapterIndex = -1;
		GameBehaviour.currentLevelIndex = levelId;

		GUIBaseBehaviour.instance.SetCurrentPanel(CommunityLevelsBehaviour.instance.pnlLevelStats.gameObject);
	}
	
	public void OnUserNameClick() {
		GUIBaseBehaviour.instance.sndClick.Play ();
		CommunityLevelsBehaviour.instance.userId = userId;

		CommunityLevelsBehaviour.instance.imgPortraitPicture.texture = imgProfilePicture.texture;
		CommunityLevelsBehaviour.instance.txtUserName.text = txtUserName.text;
		CommunityLevelsBehaviour.instance.txtLevelsBy.SetActive(true);
	}
}
