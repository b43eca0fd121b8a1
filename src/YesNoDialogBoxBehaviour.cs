/*
 * ShowDialog sets the message, hides No for a one-button dialog, keeps the callback and makes this
 * object the current GUI panel; a click then runs the GUI's back-button handler before handing
 * true or false to the kept callback, if any.
 */
using UnityEngine;
using UnityEngine.UI;

public class YesNoDialogBoxBehaviour : MonoBehaviour
{
    public delegate void OnYesNoClickDelegate(bool yes);

    public OnYesNoClickDelegate onYesNoClickDelegate = null;
    public Text txtMessage = null;
    public Button btnNo = null;

    public void ShowDialog(string message, OnYesNoClickDelegate onClick, bool oneBtn)
    {
        txtMessage.text = message;
        // A one-button dialog only acknowledges; it has no No answer.
        btnNo.gameObject.SetActive(!oneBtn);
        this.onYesNoClickDelegate = onClick;

        GUIBaseBehaviour.instance.SetCurrentPanel(gameObject);
    }

    public void OnYesClicked()
    {
        Answer(true);
    }

    public void OnNoClicked()
    {
        Answer(false);
    }

    private void Answer(bool yes)
    {
        GUIBaseBehaviour.instance.OnBackButtonClick();
        if (onYesNoClickDelegate != null)
            onYesNoClickDelegate(yes);
    }
}
