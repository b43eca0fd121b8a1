using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel with the stats of a level: the transitions the robots took, shown each time it opens,
/// and a start button that runs whatever onStartGameClick was last set to.
/// </summary>
public class LevelStatsBehaviour : MonoBehaviour {
    public delegate void OnStartGameClickDelegate();

    public static int transitionsCount = 0;

    public OnStartGameClickDelegate onStartGameClick;
    public Text txtTransitionsCount;

    void OnEnable() {
        txtTransitionsCount.text = transitionsCount.ToString();
    }

    public void OnStartGameButtonClick() {
        GUIBaseBehaviour.instance.sndClick.Play();
        if (onStartGameClick != null)
            onStartGameClick();
    }
}
