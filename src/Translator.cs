using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks the language from PlayerPrefs "currentLocale" and translates GUI labels that hold a TS.ID
/// name.
/// </summary>
public class Translator {
    /// <summary>
    /// Same order as TS's tables.
    /// </summary>
    static readonly string[] LOCALES = { "EN", "PL", "IT", "DE", "ES", "PT", "RU", "FR" };

    public static int currentLangID = ReadLangID();

    static int ReadLangID() {
        int id = Array.IndexOf(LOCALES, PlayerPrefs.GetString("currentLocale", string.Empty));
        return id < 0 ? 0 : id;
    }

    public static void Reinit() {
        currentLangID = ReadLangID();
        TS.Reinit();
    }

    /// <summary>
    /// Every Text below root, inactive ones too, whose text is the name of a TS.ID gets that
    /// string.
    /// </summary>
    public static void TranslateGUI(Transform root) {
        foreach (Text txt in root.GetComponentsInChildren<Text>(true)) {
            if (Array.IndexOf(Enum.GetNames(typeof(TS.ID)), txt.text) >= 0) {
                txt.text = TS.T((TS.ID)Enum.Parse(typeof(TS.ID), txt.text));
            }
        }
    }
}
