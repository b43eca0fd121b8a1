using UnityEngine;

public class LevelBehaviour : MonoBehaviour {
    /// <summary>
    /// Tile codes in level data and indices into LevelConstructorBehaviour.levelPieces.
    /// </summary>
    public enum FloorType {
        program = 1
    }
}
