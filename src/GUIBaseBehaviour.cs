/*
 * Base for the menu screens: Start registers the singleton, restores normal time, applies saved
 * volumes, the TV effect and bloom, and turns shadows off. Panels form a navigation stack.
 * SetCurrentPanel hides and pushes the open panel. OnBackButtonClick, also bound to Escape, pops
 * back to the previous panel, closes the menu when none is left, or opens the main panel when the
 * menu is closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.ImageEffects;

public class GUIBaseBehaviour : MonoBehaviour {
    public const int DEFAULT_BLOOM = 0;

    public static GUIBaseBehaviour instance;

    public AudioSource sndClick, sndError;

    public Stack<GameObject> breadCrumbs = new Stack<GameObject>();
    public GameObject btnBackApple;
    public GameObject pnlBackground, pnlMain, currentPanel;
    public bool menuVisible;

    public AudioMixer audioMixer;

    public GameObject tvEffect;
    public GameObject mainCamera2;
    public Light directionalLight;

    /*
     * Value 	dB 	Scale 
     * 0 dB 	0.00 dB 	1.000 
     * -3 dB 	-3.01 dB 	0.707 
     * -10 dB 	-10.00 dB 	0.316 
     * -20 dB 	-20.00 dB 	0.1 
     * -60 dB 	-60.00 dB 	0.001 
     * -80 dB 	-80.00 dB 	0.0
     * 
     * dB = -80 * (1-Log(linearVolume, 4))     
     * Log(X,B) = log(X) / log(B)
     * */

    public static float VOLUME_LOG = 1f / Mathf.Log(10f, 4f);

    public virtual void Start() {
        instance = this;
        Time.timeScale = 1;
        foreach (string vol_param in new List<string>() { "MasterVolume", "MusicVolume", "EffectsVolume" }) {
            var vol = PlayerPrefs.GetFloat(vol_param, 1);
            // Stored volumes are linear in 0..1 with a default of 1; raising to VOLUME_LOG (about
            // 0.602) and scaling gives decibels. A volume of 1 maps to 0 dB and 0 maps to -80 dB,
            // while 0.5 becomes 0.659 and so -80 × 0.341 ≈ -27.3 dB.
            vol = Mathf.Pow(Mathf.Clamp01(vol), VOLUME_LOG);

            audioMixer.SetFloat(vol_param, -80 * (1 - vol));
        }

        // With no saved preference, the TV effect is on and bloom uses DEFAULT_BLOOM, which is
        // off.
        SetTVEffect(PlayerPrefs.GetInt("FakeTVEffect", 1) == 1);
        SetBloomEffect(PlayerPrefs.GetInt("BloomEffect", DEFAULT_BLOOM) == 1);
        directionalLight.shadows = LightShadows.None;
    }

    private void Awake() {
        Translator.TranslateGUI(this.transform);
    }

    public void SetTVEffect(bool enabled) {
        tvEffect.SetActive(enabled);
    }

    public void SetBloomEffect(bool enabled) {
        Bloom b = mainCamera2.GetComponent<Bloom>();
        if (b != null) {
            b.enabled = enabled;
        }
        MotionBlur mb = mainCamera2.GetComponent<MotionBlur>();
        if (mb != null) {
            mb.enabled = enabled;
        }

        if (LevelConstructorBehaviour.instance) {
            foreach (AnimatedGameObjectBehaviour agb in LevelConstructorBehaviour.instance.GetComponentsInChildren<AnimatedGameObjectBehaviour>()) {
                // Halo has no public script type, so it is fetched by name and toggled through
                // reflection; halos show only while bloom is off.
                Component halo = agb.GetComponent("Halo");
                if (halo != null) {
                    halo.GetType().GetProperty("enabled").SetValue(halo, !enabled, null);
                }
            }
        }
    }

    public virtual void OnBackButtonClick() {
        instance.sndClick.Play();

        if (menuVisible) {
            currentPanel.SetActive(false);
            // When no earlier panel is left, closing the current one closes the whole menu and its
            // background.
            if (breadCrumbs.Count > 0) {
                currentPanel = breadCrumbs.Pop();
                currentPanel.SetActive(true);
            } else {
                if (pnlBackground != null) {
                    pnlBackground.SetActive(false);
                }
                menuVisible = false;
                currentPanel = null;
            }
        } else {
            menuVisible = true;
            if (pnlBackground != null) {
                pnlBackground.SetActive(true);
            }
            pnlMain.SetActive(true);
            currentPanel = pnlMain;
        }
    }

    public void SetCurrentPanel(GameObject newPanel) {
        // Opening the first panel also opens the menu; otherwise the open panel is hidden and
        // remembered so that back returns to it.
        if (currentPanel == null) {
            menuVisible = true;
            if (pnlBackground != null) {
                pnlBackground.SetActive(true);
            }
        } else {
            currentPanel.SetActive(false);
            breadCrumbs.Push(currentPanel);
        }

        currentPanel = newPanel;
        newPanel.SetActive(true);
    }

    public virtual void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnBackButtonClick();
        }
    }
}
