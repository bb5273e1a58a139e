using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : SceneTest
{
    [Fact]
    public void InertEnableAsksForAnInterstitialEachTimeItsPanelOpens()
    {
        // Strategy 3 is answered by the Android side, and MakeAD has already played one frame
        // before the panel is made.
        MakeAD(3);
        InertEnable panel = Make<InertEnable>("panel");
        // The request comes as soon as the panel activates, so one showInsert is counted at once.
        Assert.Equal(1, Calls("showInsert"));
        panel.gameObject.SetActive(false);
        // Reopening 1.1 simulated seconds later asks again, giving two calls.
        StandIn.Play(1.1f);
        panel.gameObject.SetActive(true);
        Assert.Equal(2, Calls("showInsert"));

        StandIn.Play(1.1f);
        // With isdelay set, activation alone asks for nothing: the count stays 2 until one more
        // 0.02-second frame passes, then reaches 3.
        Make<InertEnable>("delayed", p => p.isdelay = true);
        Assert.Equal(2, Calls("showInsert"));
        StandIn.Play(0.02f);
        Assert.Equal(3, Calls("showInsert"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void AdOnlyObjectHidesWithStrategyZero(int ggtype, bool shown)
    {
        // Strategy 0 hides the object and strategy 1 keeps it, but either way it starts active and
        // changes only after 0.1 seconds are played.
        MakeAD(ggtype, ADManager.gnhw.CN);
        GameObject adOnly = Make<ADGGType>("adOnly").gameObject;
        Assert.True(adOnly.activeSelf);
        StandIn.Play(0.1f);
        Assert.Equal(shown, adOnly.activeSelf);
    }

    [Fact]
    public void LoadingPanelHidesTwoSecondsAfterStart()
    {
        // At 1.9 seconds the panel is still shown and by 2.1 it is hidden, bracketing the
        // two-second delay.
        GameObject loading = Make<loadingEnable>("loading").gameObject;
        StandIn.Play(1.9f);
        Assert.True(loading.activeSelf);
        StandIn.Play(0.2f);
        Assert.False(loading.activeSelf);
    }

    [Fact]
    public void LoadingSceneOpensTheSavedLevelAfterTwoSeconds()
    {
        // With no saved "level", scene 1 opens, and -1 means nothing was loaded before.
        Make<health>("health");
        StandIn.Play(1.9f);
        Assert.Equal(-1, SceneManager.loadedScene);
        StandIn.Play(0.2f);
        Assert.Equal(1, SceneManager.loadedScene);

        // After saving level 4, a new health object opens scene 4 instead.
        PlayerPrefs.SetInt("level", 4);
        Make<health>("health");
        StandIn.Play(2.1f);
        Assert.Equal(4, SceneManager.loadedScene);
    }

    [Theory]
    [InlineData("zh-CN", false, true)]
    [InlineData("en-US", false, false)]
    [InlineData("zh-CN", true, false)]
    public void LanguageShowsAndTranslatesForTheDevicesLanguage(string culture, bool madeInChinese, bool translated)
    {
        // Chinese_show objects follow only the culture. Translation needs both a zh-CN device and
        // a manager not marked isChinese.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Font font = new Font();
        Sprite sprite = new Sprite { texture = new Texture2D() };
        LanguageManager manager = Make<LanguageManager>("Canvas", m => { m.isChinese = madeInChinese; m.font = font; });
        GameObject chinese = Make<Chinese_show>("chinese", null, manager).gameObject;
        GameObject english = Make<Chinese_show>("english", s => s.chinaShow = Chinese_show.showType.english_show, manager).gameObject;
        Text text = Make<Text>("label", t => t.text = "Start", manager);
        text.gameObject.AddComponent<ItemTransalte>().transstr = "开始";
        Image image = Make<Image>("image", null, manager);
        image.gameObject.AddComponent<ItemTransalte>().trancsprite = sprite;
        RawImage raw = Make<RawImage>("raw", null, manager);
        raw.gameObject.AddComponent<ItemTransalte>().trancsprite = sprite;
        StandIn.Play(0.02f);

        Assert.Equal(culture == "zh-CN", chinese.activeSelf);
        Assert.Equal(culture != "zh-CN", english.activeSelf);
        Assert.Equal(translated ? "开始" : "Start", text.text);
        Assert.Equal(translated, text.font == font);
        Assert.Equal(translated, image.sprite == sprite);
        Assert.Equal(translated, raw.texture == sprite.texture);
    }

    [Fact]
    public void TextExportWritesEachUITextOnceOnlyWhenAskedTo()
    {
        // The new temp folder holds the relative "E:" directory. Its prior "old" line shows the
        // export replaces the file rather than appending.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Directory.CreateDirectory("E:");
        File.WriteAllText("E:/languageconfig.txt", "old\n");
        LanguageManager manager = Make<LanguageManager>("Canvas", m => m.printTextArrr = true);
        foreach (string s in new[] { "Play", "12", "Play", "Quit" }) Make<Text>(s, t => t.text = s, manager);
        StandIn.Play(0.02f);
        // The duplicate "Play" is written once and the numeric "12" is left out.
        Assert.Equal(new[] { "{\"1.0\",\"\",\"Play\"},", "{\"1.0\",\"\",\"Quit\"},", }, File.ReadAllLines("E:/languageconfig.txt"));

        // A manager without printTextArrr leaves the file at its two lines.
        StandIn.Clear();
        Make<Text>("Help", t => t.text = "Help", Make<LanguageManager>("Canvas"));
        StandIn.Play(0.02f);
        Assert.Equal(2, File.ReadAllLines("E:/languageconfig.txt").Length);
    }

    [Fact]
    public void SoldierShootsAtADummyAndAlwaysPlaysItsSound()
    {
        Gamemanager manager = Make<Gamemanager>("Gamemanager", g => g.DummyList = new List<GameObject> { new GameObject("dummy1"), new GameObject("dummy2") });
        soilder soldier = Make<soilder>("soldier", s => { s.gameObject.AddComponent<AudioSource>(); Make<ParticleSystem>("bullet", null, s); });
        StandIn.Play(0.02f);
        soldier.Shoot();
        Assert.Contains(soldier.bulletParticle.transform.lookingAt.gameObject, manager.DummyList);
        Assert.Equal(1, soldier.bulletParticle.played);

        // With no dummies, Shoot plays no particle, yet its sound still plays, making two sound
        // plays.
        manager.DummyList.Clear();
        soldier.Shoot();
        Assert.Equal(1, soldier.bulletParticle.played);
        Assert.Equal(2, soldier.audio.played);
    }
}
