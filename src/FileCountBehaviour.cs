/*
 * Shows and tracks the "collected/total" counter for file pickups: tiles raise FileTotal as they
 * start and FileCount as files are collected, and each setter rewrites the text. When the count
 * reaches a nonzero total, the level is marked won, a custom level is flagged solvable, and the
 * summary or stats panel opens.
 */
using UnityEngine;
using UnityEngine.UI;


public class FileCountBehaviour : MonoBehaviour {
    public static FileCountBehaviour instance;

    private Text txtFileCount;
    private int _fileCount = 0;
    private int _fileTotal = 0;

    /// <summary>
    /// Setting the total never triggers the win check; only the FileCount setter does.
    /// </summary>
    public int FileTotal {
        get {
            return _fileTotal;
        }

        set {
            _fileTotal = value;
            txtFileCount.text = _fileCount + "/" + _fileTotal;
        } 
    }
    public int FileCount {
        get {
            return _fileCount;
        }

        set {
            _fileCount = value;
            txtFileCount.text = _fileCount + "/" + _fileTotal;

            // Example: with a total of 3, setting the count to 3 shows "3/3" and wins, while a
            // level with no files (total 0) never wins here.
            if (_fileCount == _fileTotal && _fileTotal > 0) {
                // level solved
                GameBehaviour.instance.gameMode = GameBehaviour.GameMode.Success;
                if(GameBehaviour.customLevel != null) {
                    GameBehaviour.customLevel.isSolvable = true;
                }

                if(GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.LevelEditorTest) {
                    GUIBehaviour.instance.pnlLevelSummary.SetActive(true);
                } else {
                    GUIBehaviour.instance.pnlLevelStats.SetActive(true);
                }

                // QuickGuide: a page waiting for the level to be solved moves on, as a crash
                // moves on a page waiting for one (ProgramBehaviour.Die).
                GUIBehaviour gui = GUIBehaviour.instance;
                if (gui.currentQuickGuidePage >= 0 && !gui.bQuickGuideConditionMet)
                    gui.currentQuickGuidePage++;

            }
        }
    }
	
    public void Start () {
        // Singleton reference; FileIconBehaviour may call Start early to set it and the text
        // before this object's own Start runs.
        instance = this;

        txtFileCount = GetComponent<UnityEngine.UI.Text>();
    }
}
