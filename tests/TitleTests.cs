/*
 * Drives the splash, title and settings screens through text commands and checks the results.
 * These cover the splash timeout and taps, stored volumes and visual-effect preferences, the
 * first-run locale, and the thank-you and credits panels. Each test builds its own TestHost, so
 * PlayerPrefs and static game state start empty. Commands run through Host.Run, and "wait"
 * advances engine time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    static void Run(string command) => Host.Run(command);

    [Fact]
    public void SplashReachesTitleByTimeoutAndSoonerByClicks()
    {
        using var host = new TestHost();
        host.Start("Splash");
        // At 20 seconds the splash is still shown and by 22 it has moved on, so the timeout lies
        // between the two.
        Run("wait 20");
        Assert.Equal("Splash", Engine.currentScene);
        Run("wait 2");
        Assert.Equal("Title", Engine.currentScene);

        // Two taps one second apart, then 1.2 seconds, reach the title well before the timeout.
        host.Start("Splash");
        Run("tap 500,300");
        Run("wait 1");
        Run("tap 500,300");
        Run("wait 1.2");
        Assert.Equal("Title", Engine.currentScene);

        // A splash scene built with only a camera, the final object and a start button, so one tap
        // and 0.1 seconds are enough to reach the title.
        Engine.RegisterScene("SplashWithoutLogo", () =>
        {
            var cam = Kit.Go("MainCamera");
            cam.tag = "MainCamera";
            cam.With<Camera>();
            cam.With<UnityStandardAssets.ImageEffects.MotionBlur>();
            Kit.Go("Splash").With<SplashBehaviour>(b => { b.finalObject = Kit.Go("Final"); b.btnStartGame = Kit.Go("btnStartGame"); b.nextScene = "Title"; });
        });
        Engine.LoadScene("SplashWithoutLogo");
        Run("tap 500,300");
        Run("wait 0.1");
        Assert.Equal("Title", Engine.currentScene);
    }

    [Theory]
    [InlineData(0f, -80f)]
    [InlineData(0.5f, -27.3f)]
    [InlineData(1f, 0f)]
    public void StoredVolumesReachTheMixerInDecibels(float volume, float db)
    {
        using var host = new TestHost();
        foreach (var name in new[] { "MasterVolume", "MusicVolume", "EffectsVolume" }) PlayerPrefs.SetFloat(name, volume);
        host.Start("MainGame");
        foreach (var name in new[] { "MasterVolume", "MusicVolume", "EffectsVolume" })
        {
            Assert.True(GUIBaseBehaviour.instance.audioMixer.GetFloat(name, out float value));
            Assert.Equal(db, value, 1);
        }
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(0, 1)]
    public void TvEffectBloomAndHaloFollowTheSettings(int tv, int bloom)
    {
        using var host = new TestHost();
        PlayerPrefs.SetInt("FakeTVEffect", tv);
        PlayerPrefs.SetInt("BloomEffect", bloom);
        host.Start("MainGame");
        host.Play(0, 6);
        var gui = GUIBaseBehaviour.instance;
        // The rows set the TV effect and bloom to opposite values, so each component is checked
        // both on and off. The robot's halo is expected only when bloom is off.
        Assert.Equal(tv == 1, gui.tvEffect.activeSelf);
        Assert.Equal(bloom == 1, gui.mainCamera2.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled);
        Assert.Equal(bloom == 1, gui.mainCamera2.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled);
        Assert.Equal(bloom == 0, Levels.Robots()[0].GetComponent<Halo>().enabled);
    }

    [Fact]
    public void FirstRunTakesTheSystemLanguageAndLaterRunsKeepIt()
    {
        var lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // The host is created before LANG is set, and the scene start reads the language. The
            // finally block restores LANG for later tests.
            using var host = new TestHost();
            Environment.SetEnvironmentVariable("LANG", "pl_PL.UTF-8");
            host.Start("MainGame");
            host.Play(0, 6);
            Assert.Equal("PL", PlayerPrefs.GetString("currentLocale"));
            Assert.StartsWith("Poziom 7", TestHost.Text("txtLevelDescription"));
            Assert.Equal(TS_PL.GetStrings()[TS.ID.CONTINUE], GUIBehaviour.instance.btnNextLevel.GetComponentInChildren<UnityEngine.UI.Text>(true).text);
            // The yes/no dialog's OK label is still expected in English while the rest of the
            // interface is in Polish.
            Assert.Equal(TS_EN.GetStrings()[TS.ID.OK_BUTTON], GUIBehaviour.instance.yesNoDialogBox.transform.Find("btnYes").GetComponentInChildren<UnityEngine.UI.Text>(true).text);
            // Only the Polish tutorial graphics panel is expected to remain under the tutorial
            // panel.
            Assert.Equal(new[] { "pnlTutorialGraphics_PL" }, GUIBehaviour.instance.pnlTutorial.transform.Children.Select(c => c.name));

            // The second start sees a German system language, yet the locale stored on the first
            // run is kept.
            Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
            host.Start("MainGame");
            host.Play(0, 6);
            Assert.Equal("PL", PlayerPrefs.GetString("currentLocale"));
            Assert.StartsWith("Poziom 7", TestHost.Text("txtLevelDescription"));
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
    }

    [Fact]
    public void ThankYouGoesBackToTheMenuAndCreditsLoop()
    {
        using var host = new TestHost();
        host.Start("Title");
        Run("wait 0.1");
        Run("click btnThankYou");
        Assert.True(GameObject.Find("pnlThankYou"));
        var opened = new List<string>();
        // Captures opened URLs instead of letting them go out, then puts back a no-op handler so
        // later tests open nothing.
        Application.urlOpened = opened.Add;
        Run("click btnHomepage");
        Application.urlOpened = u => { };
        Assert.Single(opened);
        Run("click btnBackToMenu");
        Assert.False(GameObject.Find("pnlThankYou"));
        Assert.False(GUIBaseBehaviour.instance.menuVisible);

        Run("click btnCredits");
        var credits = CreditsBehaviour.instance.transform;
        // Credits rise above y 5 within 30 seconds and are back below 0 after 40 more, which shows
        // they restart rather than stop.
        Run("wait 30");
        Assert.True(credits.localPosition.y > 5);
        Run("wait 40");
        Assert.True(credits.localPosition.y < 0);
    }
}
