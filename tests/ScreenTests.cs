/*
 * Exercises save data, boot routing, the first-play demo, the scene curtain, options, ranking, ad
 * unlock, ads and music by building scenes, stepping frames and then checking objects found by
 * name and the lines gathered in TestUtil.Reports. Each test begins with TestUtil.Fresh, which
 * gives an empty engine, a new save folder and cleared singletons. Restart keeps the current
 * folder, so new singletons read back what the test saved. Press goes through Player.Command, so
 * buttons are found and pressed by name as a user would.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// Save data and boot, the first-play screen and curtain, options, ranking, ad unlock, ads and audio.
public class ScreenTests
{
    // Builds a scene as the player does.
    private static void Load(string name)
    {
        Engine.BeginLoad();
        Screens.Build(name);
        Engine.EndLoad();
    }

    // A restart: new engine and singletons, the same save folder.
    private static void Restart()
    {
        // The folder is read before Fresh because Fresh points PERSISTENT_DATA_PATH at a new
        // random folder; setting it back afterwards makes the next singletons load the earlier
        // saves.
        string dir = Application.persistentDataPath;
        TestUtil.Fresh();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
    }

    // Pressed through the player, as a user would: "BtnBgm 3" is the third button of the BGM row.
    private static void Press(string name)
    {
        // "press BtnBgm 3" splits into three words; the assert fails the test whenever the player
        // returns false for the command.
        Assert.True(Player.Command(("press " + name).Split(' ')));
    }

    private static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    private static float Alpha(string name)
    {
        return GameObject.Find(name).GetComponent<Image>().color.a;
    }

    private static float VolumeAlpha(bool isBgm, int value)
    {
        OptionSceneManager manager = GameObject.Find("OptionSceneManager").GetComponent<OptionSceneManager>();
        // The value counts from 1, so value 5 reads index 4 of the row; the alpha is 1 when that
        // step is lit and 0.25 when dim.
        return (isBgm ? manager.LIST_BGM_BTN : manager.LIST_SE_BTN)[value - 1].GetComponent<Image>().color.a;
    }

    [Fact]
    public void SaveWrittenAndReadBack()
    {
        TestUtil.Fresh();
        SystemSaveData sd = Global.Instance.GetSystemSD();
        // A new save starts at BGM volume 5.
        Assert.Equal(5, sd.mVolumeBgm);
        sd.mVolumeBgm = 8;
        sd.mTotalPlayTime = 77;
        Global.Instance.SaveSystemSD();
        // The best score keeps the higher value: 30 and then 10 leaves 30.
        Global.Instance.GetRankingSD().UpdateArcadeBestScore(UnitId.ID.KNIGHT, 30);
        Global.Instance.GetRankingSD().UpdateArcadeBestScore(UnitId.ID.KNIGHT, 10);
        Global.Instance.SaveRankingSD();

        Restart();
        Assert.Equal(77, Global.Instance.GetSystemSD().mTotalPlayTime);
        Assert.Equal(30, Global.Instance.GetRankingSD().mArcadeBestScore[(int)UnitId.ID.KNIGHT]);
        // The saved volume is heard from the start.
        AudioManager.Instance.PlayBgm(SoundId.ID.BGM_TITLE);
        // Volume 8 is played as 0.8, a tenth per step.
        Assert.Contains("[play] Sounds/8bit-act01_title volume 0.8 loop", TestUtil.Reports);
    }

    [Fact]
    public void CheckUnlockFollowsKeyUnitScore()
    {
        TestUtil.Fresh();
        RankingSaveData rsd = Global.Instance.GetRankingSD();
        // KNIGHT is open from the start, and WARRIOR opens once KNIGHT has any score, here 1;
        // SWORDSMAN stays locked after only KNIGHT has scored.
        Assert.True(rsd.CheckUnlock(UnitId.ID.KNIGHT));
        Assert.False(rsd.CheckUnlock(UnitId.ID.WARRIOR));
        rsd.UpdateArcadeBestScore(UnitId.ID.KNIGHT, 1);
        Assert.True(rsd.CheckUnlock(UnitId.ID.WARRIOR));
        Assert.False(rsd.CheckUnlock(UnitId.ID.SWORDSMAN));
    }

    /// <summary>
    /// The border is 60: at 59 the first-play screen still shows, and at 60 boot goes to the title.
    /// </summary>
    [Theory]
    [InlineData(59, "FirstPlayScene")]
    [InlineData(60, "TitleScene")]
    public void BootGoesByPlayTime(int playTime, string scene)
    {
        TestUtil.Fresh();
        SystemSaveData sd = Global.Instance.GetSystemSD();
        sd.mTotalPlayTime = playTime;
        sd.mReverseInputFlg = true;
        sd.SetLastSelectUnit(UnitId.ID.MONK, false);
        Global.Instance.SaveSystemSD();
        Restart();
        // With Load as SceneLoader the scene change really builds the next scene, so
        // FirstPlaySceneManager can be found afterwards.
        Engine.SceneLoader = Load;

        Load("PreTitleScene");
        Engine.Frame();
        // Boot copies the saved reverse-input flag and last-selected unit into the 2P share data.
        Assert.True(Global.Instance.GetShareData().mReverseInput2P);
        Assert.Equal(UnitId.ID.MONK, Global.Instance.GetShareData().mUnitId2P);
        // Exactly two reports, in this order: the banner is loaded before the scene changes.
        Assert.Equal(new[] { "[ad] smart banner loaded at the bottom", "[scene] " + scene }, TestUtil.Reports);
        Assert.Equal(scene == "FirstPlayScene", GameObject.Find("FirstPlaySceneManager") != null);
    }

    [Fact]
    public void FirstPlayScreenDemoDirectionAndStart()
    {
        TestUtil.Fresh();
        Load("FirstPlayScene");
        TestUtil.Frames(10);
        Assert.Equal("SLING DIRECTION", Text("BfSlingDirection"));
        // The direction not chosen is drawn at half alpha.
        Assert.Equal(0.5f, Alpha("BtnDirectionReverse"));
        // Charge half: the hand and the ring's knob pull to the left.
        Assert.True(GameObject.Find("ImgHand").transform.localPosition.x < -10);
        Assert.True(GameObject.Find("ImgKnob").transform.localPosition.x < 0);

        Press("BtnDirectionReverse");
        Assert.True(Global.Instance.GetSystemSD().mReverseInputFlg);
        Assert.Equal(0.5f, Alpha("BtnDirectionNormal"));
        Assert.Equal(1f, Alpha("BtnDirectionReverse"));
        Engine.Frame();
        // Once reversed, the hand pulls to the right instead.
        Assert.True(GameObject.Find("ImgHand").transform.localPosition.x > 10);
        // Launch half: the fighter flies.
        TestUtil.Frames(40);
        Assert.True(GameObject.Find("ImgUnit").transform.localPosition.x > 0);
        Assert.Equal("first_play_unit_move", GameObject.Find("ImgUnit").GetComponent<Image>().sprite.name);

        // Starting from ARCADE makes the next check prove that the start button switches the mode
        // to TUTORIAL.
        Global.Instance.GetPlaySD().InitPlaySaveData(GameModeId.ID.ARCADE);
        Press("BtnGameStart");
        Engine.Frame();
        Assert.Equal(GameModeId.ID.TUTORIAL, Global.Instance.GetPlaySD().GetGameMode());
        // The second fighter is set to be CPU-controlled.
        Assert.True(Global.Instance.GetShareData().mUnit2CpuFlg);
        Assert.Contains("[scene] BattleScene", TestUtil.Reports);
    }

    [Fact]
    public void CurtainLoadsSceneOnceClosed()
    {
        TestUtil.Fresh();
        SceneChangeCurtain curtain = SceneParts.BuildCurtain(SceneParts.BuildCanvas());
        curtain.CloseCurtain(true, UnitId.ID.MONK, 3725, "OptionScene");
        // 3725 seconds are 1 hour, 2 minutes and 5 seconds, shown as 01:02:05.
        Assert.Equal("01:02:05", Text("BfCurtainTime"));
        Sprite face = Resources.LoadAll<Sprite>("Sprites/unit_pose")[UnitParamMaster.GetParam(UnitId.ID.MONK).mFaceIndex];
        Assert.Equal(face.name, GameObject.Find("ImgCurtainUnit").GetComponent<Image>().sprite.name);
        // With these arguments the curtain takes the arcade theme color; only the red channel is
        // compared.
        Assert.Equal(ColorMaster.GetColor(ColorId.ID.THEME_COLOR_ARCADE).r, curtain.IMG_CURTAIN.color.r);

        // The scene is still not loaded after 20 frames but is after 40, so the load waits for the
        // curtain to finish closing.
        TestUtil.Frames(20);
        Assert.DoesNotContain("[scene] OptionScene", TestUtil.Reports);
        TestUtil.Frames(20);
        Assert.Contains("[scene] OptionScene", TestUtil.Reports);
    }

    [Fact]
    public void OptionsScreenShowsLinksAndSavesOnBack()
    {
        TestUtil.Fresh();
        Load("OptionScene");
        Engine.Frame();
        Assert.Equal("VOLUME", Text("BfLabelVolume"));
        Assert.StartsWith("SE,BGM", Text("TxtCredit"));
        Assert.Equal(1f, VolumeAlpha(true, 5));
        // The default volume 5 lights steps 1 to 5, so step 10 stays dim.
        Assert.Equal(0.25f, VolumeAlpha(true, 10));
        TestUtil.Frames(130);
        Assert.Equal("00:00:01", Text("BfPlayTime"));

        Press("BtnStore");
        Assert.Contains(TestUtil.Reports, r => r.StartsWith("[url] https://play.google.com/store/apps/details?id="));
        Press("BtnBack");
        TestUtil.Frames(40);
        Assert.Contains("[scene] TitleScene", TestUtil.Reports);
        // Going back writes system_save.json into the save folder before the title loads.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "system_save.json")));
    }

    [Fact]
    public void VolumePressSetsAndLightsRow()
    {
        TestUtil.Fresh();
        Load("OptionScene");
        Engine.Frame();
        AudioManager.Instance.PlayBgm(SoundId.ID.BGM_TITLE);
        Press("BtnBgm 3");
        Assert.Equal(3, Global.Instance.GetSystemSD().mVolumeBgm);
        Assert.Equal(1f, VolumeAlpha(true, 3));
        Assert.Equal(0.25f, VolumeAlpha(true, 4));
        // The SE row is untouched and keeps its default 5.
        Assert.Equal(1f, VolumeAlpha(false, 5));
        AudioSource music = GameObject.Find("AudioManager").GetComponentsInChildren<AudioSource>().First(s => s.clip.name == "Sounds/8bit-act01_title");
        // Volume 3 sets the playing title music to 0.3, compared to three decimals.
        Assert.Equal(0.3f, music.volume, 3);
    }

    [Fact]
    public void VolumeSurvivesSaveAndReload()
    {
        TestUtil.Fresh();
        Load("OptionScene");
        Engine.Frame();
        Press("BtnSe 2");
        // Back saves the new SE volume, which is why it is still lit after Restart.
        Press("BtnBack");

        Restart();
        Load("OptionScene");
        Engine.Frame();
        Assert.Equal(1f, VolumeAlpha(false, 2));
        Assert.Equal(0.25f, VolumeAlpha(false, 3));
        Press("BtnBgm 7");
        // The button press plays the cursor sound at the saved SE volume 2, that is 0.2.
        Assert.Contains("[sound] Sounds/pp_cursor_soft2 volume 0.2", TestUtil.Reports);
    }

    [Theory]
    [InlineData(GameModeId.ID.ARCADE, UnitId.ID.MONK, "120", "KNIGHT")]
    [InlineData(GameModeId.ID.ENDLESS, UnitId.ID.DRAGOON, "7", "")]
    public void RankingBoardFromSave(GameModeId.ID mode, UnitId.ID first, string firstScore, string secondName)
    {
        TestUtil.Fresh();
        // The arcade list holds two entries and the endless list one, so in ENDLESS mode row 2 has
        // an empty name.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "ranking_save.json"),
            "{\"mArcadeRanking\":[{\"mUnitId\":5,\"mScore\":120},{\"mUnitId\":3,\"mScore\":80}],\"mEndlessRanking\":[{\"mUnitId\":4,\"mScore\":7}]}");
        Global.Instance.GetShareData().mGameMode = mode;
        Load("RankingScene");
        Engine.Frame();
        Assert.Equal(ColorMaster.GetThemeColor(mode, true).b, GameObject.Find("ImgBackground").GetComponent<Image>().color.b);
        Assert.Equal(UnitParamMaster.GetParam(first).mNameEng, Text("BfName1"));
        Assert.Equal(firstScore, Text("BfScore1"));
        Assert.Equal(secondName, Text("BfName2"));
        // Rows without an entry still show their rank number, here 9.
        Assert.Equal("9", Text("BfRank9"));

        Press("BtnBack");
        TestUtil.Frames(40);
        // Back from the ranking returns to SelectScene.
        Assert.Contains("[scene] SelectScene", TestUtil.Reports);
    }

    [Fact]
    public void AdUnlockThroughAdIsSaved()
    {
        TestUtil.Fresh();
        Global.Instance.GetShareData().mUnlockTargetUnitId = UnitId.ID.WARRIOR;
        Load("AdUnlockScene");
        Engine.Frame();
        Assert.Equal("???", Text("BfName"));
        // The locked unit is shown as a black image under the name ???.
        Assert.Equal(0f, GameObject.Find("ImgUnit").GetComponent<Image>().color.r);

        Press("BtnLookAd");
        Assert.Contains("[ad] video shown", TestUtil.Reports);
        Assert.Contains("[sound] Sounds/8bit-ME_Victory01 volume 0.5", TestUtil.Reports);
        // After a watched ad the ad button is removed.
        Assert.Null(GameObject.Find("BtnLookAd"));
        Assert.Equal(UnitParamMaster.GetParam(UnitId.ID.WARRIOR).mNameEng, Text("BfName"));
        Assert.Equal(1f, GameObject.Find("ImgUnit").GetComponent<Image>().color.r);
        // The unlocked unit also becomes player 1's choice.
        Assert.Equal(UnitId.ID.WARRIOR, Global.Instance.GetShareData().mUnitId1P);

        Restart();
        // The unlock is written to the ranking save, so it holds after Restart.
        Assert.True(Global.Instance.GetRankingSD().CheckUnlock(UnitId.ID.WARRIOR));
    }

    [Fact]
    public void AdUnlockWithoutAdPlaysMiss()
    {
        TestUtil.Fresh();
        // With no ad ready, pressing the button gives only the miss sound, shows no video and
        // leaves the unit hidden.
        Advertisement.isReadyForTest = false;
        Load("AdUnlockScene");
        Engine.Frame();
        Press("BtnLookAd");
        Assert.Equal(new[] { "[sound] Sounds/pp_battle_attackmiss volume 0.5" }, TestUtil.Reports);
        Assert.Equal("???", Text("BfName"));

        Press("BtnBack");
        TestUtil.Frames(40);
        Assert.Contains("[scene] SelectScene", TestUtil.Reports);
    }

    [Fact]
    public void InterstitialShownAfterSkips()
    {
        TestUtil.Fresh();
        AdMobManager ads = AdMobManager.Instance;
        // Nothing shows before LoadInterstitial; LoadInterstitial(2) lets the next two calls pass
        // and shows on the third.
        Assert.False(ads.ShowInterstitial());
        ads.LoadInterstitial(2);
        Assert.False(ads.ShowInterstitial());
        Assert.False(ads.ShowInterstitial());
        Assert.True(ads.ShowInterstitial());
        Assert.Equal(new[] { "[ad] interstitial shown" }, TestUtil.Reports);
    }

    [Fact]
    public void MusicSwitchesStopsAndResumes()
    {
        TestUtil.Fresh();
        AudioManager audio = AudioManager.Instance;
        audio.PlayBgm(SoundId.ID.BGM_TITLE);
        // The second request for the same track adds no report, so a track already playing is not
        // restarted.
        audio.PlayBgm(SoundId.ID.BGM_TITLE);
        audio.PlayBgm(SoundId.ID.BGM_BATTLE);
        audio.StopBgm();
        // PlayBgm without an argument plays the last track again.
        audio.PlayBgm();
        Assert.Equal(new[]
        {
            "[play] Sounds/8bit-act01_title volume 0.5 loop",
            "[stop] Sounds/8bit-act01_title",
            "[play] Sounds/8bit-act08_boss01 volume 0.5 loop",
            "[stop] Sounds/8bit-act08_boss01",
            "[play] Sounds/8bit-act08_boss01 volume 0.5 loop",
        }, TestUtil.Reports);
    }
}
