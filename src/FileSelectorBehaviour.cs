/*
 * Save/load slot picker for user levels stored in PlayerPrefs under "UserLevelCount",
 * "UserLevelFilename" plus index and "UserLevel" plus index. ShowDialog stores the mode and
 * callback, builds one button row per slot and shows the panel. A click stores filename and
 * fileindex. When saving, it may ask to overwrite and then prompts for a name. It then closes the
 * panel and calls the callback, which reads those two fields. Deleting a slot shifts later slots
 * down and rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class FileSelectorBehaviour : MonoBehaviour {
    private const float ITEM_XOFFSET = 14;
    private const float ITEM_YOFFSET = -16;

    public enum DialogType { LoadDialog, SaveDialog };
    public delegate void OnFileSelectDelegate();

    DialogType dialogType;
    OnFileSelectDelegate onFileSelectDelegate;

    public string filename;
    public int fileindex;

    public RectTransform scrollContent;
    public GameObject fileSelectorItemPrefab;
    public Text txtMessage;
    public YesNoDialogBoxBehaviour yesNoDialogBoxBehaviour;
    public InputDialogBoxBehaviour inputDialogBoxBehaviour;

	private void FillFileList() {
        // Destroy takes effect at frame end, so childCount and the indices stay stable through
        // this loop, while deactivating hides the old rows at once.
        for(int i = 0; i < scrollContent.childCount; i++) {
            scrollContent.GetChild(i).gameObject.SetActive(false);
            DestroyObject(scrollContent.GetChild(i).gameObject);
        }

        int User_Level_Count = PlayerPrefs.GetInt("UserLevelCount");
        // Rows are stacked downward from y = -16, each moved by the previous row's height, and
        // sized 25 units narrower than the content.
        float currY = ITEM_YOFFSET;
        for(int i = 0; i < User_Level_Count; i++) {
            GameObject newItem = GameObject.Instantiate(fileSelectorItemPrefab);
            RectTransform newItemTransform = newItem.GetComponent<RectTransform>();
            newItemTransform.SetParent(scrollContent);
            newItemTransform.localScale = Vector3.one;
            newItemTransform.anchoredPosition3D = new Vector2(ITEM_XOFFSET, currY);
            newItemTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollContent.rect.width - 25);
            currY -= newItemTransform.rect.height;

            // A per-iteration copy: the lambdas would otherwise share the single loop variable and
            // all see its final value.
            var localI = i;

            newItem.GetComponent<Button>().onClick.AddListener(() => { OnItemClick(localI); });
            newItem.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("UserLevelFilename" + i);
            newItem.transform.GetChild(1).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => { OnItemDeleteButtonClick(localI); });
        }

        if(dialogType == DialogType.SaveDialog) {
            GameObject newItem = GameObject.Instantiate(fileSelectorItemPrefab);
            RectTransform newItemTransform = newItem.GetComponent<RectTransform>();
            newItemTransform.SetParent(scrollContent);
            newItemTransform.localScale = Vector3.one;
            newItemTransform.anchoredPosition3D = new Vector2(ITEM_XOFFSET, currY);
            newItemTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollContent.rect.width - 25);
            currY -= newItemTransform.rect.height;
            
            // Index -1 marks the "create new file" row, whose delete button is hidden.
            newItem.GetComponent<Button>().onClick.AddListener(() => { OnItemClick(-1); });
            newItem.transform.GetChild(0).GetComponent<Text>().text = TS.T(TS.ID.CREATE_NEW_FILE);
            newItem.transform.GetChild(1).GetComponent<UnityEngine.UI.Button>().gameObject.SetActive(false);
        }

        // Example: three 30-unit rows end at currY = -106, giving a content height of 106 + 16 =
        // 122, with a 16-unit margin at top and bottom.
        scrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -currY - ITEM_YOFFSET);
    }

    public void ShowDialog(DialogType dialogType, OnFileSelectDelegate onFileSelectDelegate) {
        txtMessage.text = dialogType == DialogType.SaveDialog ? "Select slot to save" : "Select slot to load";
        this.dialogType = dialogType;
        this.onFileSelectDelegate = onFileSelectDelegate;
        FillFileList();
        GUIBaseBehaviour.instance.SetCurrentPanel(gameObject);
    }

    void OnFileNameEntered() {
        filename = inputDialogBoxBehaviour.fldValue.text;
        GUIBaseBehaviour.instance.OnBackButtonClick();
        onFileSelectDelegate();
    }

    void OnFileSelectAccepted(bool yes) {
        if(yes) {
            if(dialogType == DialogType.SaveDialog) {
                // New slots suggest "New level" as the name; existing slots suggest their current
                // name.
                inputDialogBoxBehaviour.ShowDialog(TS.T(TS.ID.TYPE_FILE_NAME), fileindex == -1 ? "New level" : filename, OnFileNameEntered);
            } else {
                GUIBaseBehaviour.instance.OnBackButtonClick();
                onFileSelectDelegate();
            }
        }
    }

    void OnItemClick(int index) {
        GUIBaseBehaviour.instance.sndClick.Play();

        filename = PlayerPrefs.GetString("UserLevelFilename" + index);
        fileindex = index;

        if(dialogType == DialogType.SaveDialog) {
            // Saving to a new slot skips the overwrite question and goes straight to the name
            // prompt.
            if(index == -1) {
                OnFileSelectAccepted(true);
            } else {
                yesNoDialogBoxBehaviour.ShowDialog(TS.T(TS.ID.WANT_TO_OVERWRITE), OnFileSelectAccepted, false);
            }
        } else {
            OnFileSelectAccepted(true);
        }
    }

    void OnItemDeleteButtonClick(int index) {
        GUIBaseBehaviour.instance.sndClick.Play();

        yesNoDialogBoxBehaviour.ShowDialog(TS.T(TS.ID.WANT_TO_DELETE), (bool yes) => {
            if(yes) {
                int User_Level_Count = PlayerPrefs.GetInt("UserLevelCount");
                // Example: with 4 slots, deleting slot 1 copies slot 2 into 1 and slot 3 into 2,
                // then the count drops to 3, so the last slot's keys lie beyond the count.
                for(int j = index; j < User_Level_Count - 1; j++) {
                    PlayerPrefs.SetString("UserLevelFilename" + j, PlayerPrefs.GetString("UserLevelFilename" + (j + 1)));
                    PlayerPrefs.SetString("UserLevel" + j, PlayerPrefs.GetString("UserLevel" + (j + 1)));
                }

                PlayerPrefs.SetInt("UserLevelCount", User_Level_Count - 1);
                FillFileList();
            }
        }, false);
    }
}
