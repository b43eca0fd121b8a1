/*
 * Floor tile of type 3 that carries a collectible file icon. On start it adds itself to the
 * level's file total. Collect starts the pickup animation, Update hides the icon once that
 * animation finishes, and setup restores it.
 */
using UnityEngine;

public class FileIconBehaviour : FloorBehaviour {
    static int collectAnimId = Animator.StringToHash("collect");
    static int fileCollectAnimId = Animator.StringToHash("FileCollect");

    public Transform fileIcon;
    public Animator fileIconAnim;
    public Collider fileIconCollider;

    void Start () {
        if(!GameBehaviour.instance) {
            // game is not running.. probably in editor mode, nothing to do here
            return;
        }

        fileIconAnim.Play("File");

        // Unity's bool check is false for null or destroyed objects, so the counter is looked up
        // by name when its own Start hasn't run yet.
        if (FileCountBehaviour.instance == false) {
            FileCountBehaviour.instance = GameObject.Find("txtFileCount").GetComponent<FileCountBehaviour>();
            FileCountBehaviour.instance.Start();
        }

        FileCountBehaviour.instance.FileTotal++;
    }

    void Update() {
        if(fileIconAnim.enabled) {
            if(fileIconAnim.GetCurrentAnimatorStateInfo(0).shortNameHash == fileCollectAnimId) {
                // A normalizedTime above 1 means the FileCollect clip has played through once.
                if(fileIconAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1) {
                    fileIcon.gameObject.SetActive(false);
                }
            }
        }
    }

    public void Collect() {
        // The collider is disabled first, so the tile stops registering collider hits while the
        // animation plays.
        fileIconCollider.enabled = false;
        fileIconAnim.SetBool(collectAnimId, true);
    }

    public override void setup() {
        fileIcon.gameObject.SetActive(true);
        fileIconAnim.SetBool(collectAnimId, false);
        fileIconCollider.enabled = true;
    }

    public override byte TileType {
        get { return 3; }
    }
}
