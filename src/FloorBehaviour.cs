/*
 * Base floor tile: Color shifts the texture of every listed renderer to pick a color. The virtual
 * members are empty defaults that tile subclasses override for type id, saving, loading, reset,
 * selection gizmos and touch handling.
 */
using System.IO;
using UnityEngine;

public class FloorBehaviour : MonoBehaviour {
    private int _color;

    public Renderer[] floorRenderers;

    public int Color {
        get {
            return _color;
        }

        set {
            _color = value;
            foreach (Renderer r in floorRenderers) {
                // Each color step moves the texture a quarter across, so color 2 gives an x offset
                // of 0.5.
                r.material.mainTextureOffset = new Vector2(0.25f * _color, 0);
            }
        }
    }

    public virtual byte TileType { get { return 0; } }

    public virtual void serialize(BinaryWriter bw) { }
    public virtual void deserialize(BinaryReader br) { }
    public virtual void setup() { }
    public virtual void setActiveSelectionGizmos(bool active) { }
    public virtual void handleTouchBegan(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2) { }
    public virtual void handleTouchMoved(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2) { }
    public virtual void handleTouchEnded(Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2) { }
}
