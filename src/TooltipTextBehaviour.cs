using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level editor's hint line.
/// </summary>
public class TooltipTextBehaviour : MonoBehaviour {
    public string text {
        get { return GetComponent<Text>().text; }
        set { GetComponent<Text>().text = value; }
    }
}
