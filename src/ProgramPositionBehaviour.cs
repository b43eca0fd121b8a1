/*
 * Marker that shows which state a program is in. Setting CurrentState reparents it under that
 * state's transform, and programNumber updates its label. Start must run before
 * TriggerWorkAnimation, since the animator is looked up there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgramPositionBehaviour : MonoBehaviour {
    public Transform t;

    private Animator anim;
    private int _programNumber;
    public Text txtProgramNumber;
    private StateBehaviour _currentState;

    public int programNumber {
        get {
            return _programNumber;
        }
        set {
            _programNumber = value;
            txtProgramNumber.text = _programNumber.ToString();
        }
    }

    public StateBehaviour CurrentState {
        get {
            return _currentState;
        }
        set {
            _currentState = value;
            // Parents with worldPositionStays false, then places the marker at local (0,0,-1)
            // under the state.
            transform.SetParent(_currentState.t, false);
            transform.localPosition = new Vector3(0, 0, -1);
        }
    }

    public void TriggerWorkAnimation() {
        anim.SetTrigger("work");
    }

    // Use this for initialization
    void Start() {
        t = transform;
        anim = GetComponent<Animator>();
    }
}
