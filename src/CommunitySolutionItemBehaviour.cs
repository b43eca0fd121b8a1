/*
 * Shows one row of the community solution list: rating picks star sprites, setting
 * sProfilePictureUrl downloads the picture, and a click asks for confirmation before loading the
 * solution.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CommunitySolutionItemBehaviour : MonoBehaviour
{
	public RawImage imgProfilePicture;
	public Image[] imgRating;
	public Sprite ratingSprite0;
	public Sprite ratingSprite1;
	public Text txtUserName;
	public Text txtTitle;

	public int userId;
	public int solutionId;
	public Text txtStateCount;

	public string sProfilePictureUrl {
		set {
			StartCoroutine(GetRAWImage(imgProfilePicture, value));
		}
	}
	
	
	public float rating {
		set {
			int value_i = Mathf.RoundToInt(value);
			int i = 0;
			foreach (var img in imgRating) {
				// As in the level rows, 3.6 rounds to four lit stars.
				img.sprite = (i++ < value_i ? ratingSprite1 : ratingSprite0);
			}
		}
	}
	
	private IEnumerator GetRAWImage (RawImage image, string url)
	{
		// Cleared first so the row never shows another picture while loading; errors are only
		// printed.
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

	// Each download makes a texture of its own, which goes with the row.
	void OnDestroy()
	{
		Destroy(imgProfilePicture.texture);
	}
	
	public void OnSolutionClick() 
	{
		GUIBaseBehaviour.instance.sndClick.Play ();
		CommunitySolutionsBehaviour.instance.yesNoDialogBox.ShowDialog (TS.T (TS.ID.WANT_LOAD_SOLUTION), delegate(bool yes) {
			if (yes) {
				// The coroutine runs on this row, so it stops if the row is destroyed.
				StartCoroutine(CommunitySolutionsBehaviour.instance.LoadUserSolution(solutionId));
			}
		}, false);
	}
}
