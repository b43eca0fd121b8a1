/*
 * Plain data for one quick guide step: its page type, the condition for advancing past it, its
 * text, an optional button, generic string, number and vector parameters, and an object to
 * activate.
 */
using UnityEngine;
using UnityEngine.UI;


public class QuickGuidePage {
    public enum QuickGuidePageType {
        CreateNode = 0,
        CreateBezier,
        ButtonPress,
        SelectNode,
        SelectBezier,
        DeleteNode,
        DeleteBezier,
        MoveView,
        MoveNode,
        ColorFloor,
        OpenProgram,
        CloseProgram,
    };

    public enum QuickGuideAdvancePageCondition {
        None = 0,
        Success,
        Failure
    }

    public QuickGuidePageType type;
    public QuickGuideAdvancePageCondition condition;
    public string text;
    public Button btn;
    public string s1, s2;
    public int n1, n2;
    public Vector2 v1, v2;
    public GameObject objectToActivate = null;

    /// <summary>
    /// The numeric parameters default to 1000 and the vector components to 0, and each pair of
    /// floats becomes one Vector2.
    /// </summary>
    public QuickGuidePage(QuickGuidePageType _type, string _text = "", Button _btn = null, string _s1 = "", string _s2 = "", int _n1 = 1000, int _n2 = 1000, float v1x = 0, float v1y = 0, float v2x = 0, float v2y = 0, QuickGuideAdvancePageCondition _condition = QuickGuideAdvancePageCondition.None, GameObject objectToActivate = null) { 
        this.type = _type;
        this.text = _text;
        this.btn = _btn;
        this.s1 = _s1;
        this.s2 = _s2;
        this.n1 = _n1;
        this.n2 = _n2;
        this.v1 = new Vector2(v1x, v1y);
        this.v2 = new Vector2(v2x, v2y);
        this.condition = _condition;
        this.objectToActivate = objectToActivate;
    }
}
