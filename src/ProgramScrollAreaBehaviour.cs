/*
 * Scroll view that drags only while the GUI edit phase is MoveView; all other drags are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ProgramScrollAreaBehaviour : ScrollRect {
    public override void OnDrag(PointerEventData eventData) {
        if (GUIBehaviour.instance.editPhase == GUIBehaviour.EditPhase.MoveView)
            base.OnDrag(eventData);
    }
}
