/*
 * Shows a modal text-entry panel: ShowDialog fills in the message and starting value, sizes the
 * panel to the text, stores the callback and makes the panel current. OK closes the panel through
 * the back-button handling and then runs the callback. Cancel only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputDialogBoxBehaviour : MonoBehaviour
{
    public delegate void OnOkClickDelegate();

    public OnOkClickDelegate onOkClickDelegate = null;
    public Text txtMessage = null;
    public InputField fldValue = null;

    public void ShowDialog(string message, string value, OnOkClickDelegate onOkClickDelegate)
    {
        txtMessage.text = message;
        txtMessage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, txtMessage.preferredHeight);
        // The panel height is 186 plus the message height, so a 40-unit message gives 226.
        this.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 186.0f + txtMessage.preferredHeight);
        fldValue.text = value;
        this.onOkClickDelegate = onOkClickDelegate;

        GUIBaseBehaviour.instance.SetCurrentPanel(gameObject);
    }

    public void OnOkClicked()
    {
        // An empty field ignores OK, so the callback never runs with no text.
        if(fldValue.text != string.Empty)
        {
            GUIBaseBehaviour.instance.OnBackButtonClick();
            onOkClickDelegate();
        }
    }

    public void OnCancelClicked()
    {
        GUIBaseBehaviour.instance.OnBackButtonClick();
    }
}
