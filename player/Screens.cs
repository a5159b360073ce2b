using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The scenes other than the battle, built in code as their scene files would hold them. The caller
// brackets Build() with Engine.BeginLoad()/EndLoad(). Button names: BtnDirectionNormal,
// BtnDirectionReverse, BtnGameStart (FirstPlayScene); BtnBgm and BtnSe (ten each, pressed as "BtnBgm N"), BtnStore,
// BtnReview, BtnTwitter, BtnMoreGame, BtnPrivacyPolicy, BtnBack (OptionScene); BtnBack (RankingScene);
// BtnLookAd, BtnBack (AdUnlockScene).
public static class Screens
{
    // Builds the named scene; false when it is not one of these.
    public static bool Build(string sceneName)
    {
        switch (sceneName)
        {
            case "PreTitleScene": BuildPreTitleScene(); return true;
            case "FirstPlayScene": BuildFirstPlayScene(); return true;
            case "OptionScene": BuildOptionScene(); return true;
            case "RankingScene": BuildRankingScene(); return true;
            case "AdUnlockScene": BuildAdUnlockScene(); return true;
            default: return false;
        }
    }

    private static void BuildPreTitleScene()
    {
        BuildCamera();
        new GameObject("PreTitleSceneManager").AddComponent<PreTitleSceneManager>();
    }

    private static void BuildFirstPlayScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        FirstPlaySceneManager manager = new GameObject("FirstPlaySceneManager").AddComponent<FirstPlaySceneManager>();

        // The demo: the fighter, the hand below it and the ring in the same canvas space.
        manager.IMG_UNIT = Image("ImgUnit", canvas, 0, 40);
        manager.SP_PIC_CHARGE = new Sprite("first_play_unit_charge");
        manager.SP_PIC_MOVE = new Sprite("first_play_unit_move");
        manager.IMG_HAND = Image("ImgHand", canvas, 0, 25);
        manager.SP_PIC_GUU = new Sprite("first_play_hand_guu");
        manager.SP_PIC_PAA = new Sprite("first_play_hand_paa");
        PowerRing ring = SceneParts.Child("PowerRing", canvas, 0, 0).AddComponent<PowerRing>();
        ring.IMG_RING = Image("ImgRing", ring.transform, 0, 0);
        ring.IMG_KNOB = Image("ImgKnob", ring.transform, 0, 0);
        ring.IMG_RING.sprite = new Sprite("power_ring");
        ring.IMG_KNOB.sprite = new Sprite("power_knob");
        ring.IMG_RING.gameObject.SetActive(false);
        ring.IMG_KNOB.gameObject.SetActive(false);
        manager.POWER_RING = ring;

        manager.BF_SLING_DIRECTION = Label("BfSlingDirection", canvas, 0, -50);
        manager.BTN_DIRECTION_NORMAL = Button("BtnDirectionNormal", canvas, -40, -75, () => manager.SetDirectionFlg(false));
        manager.BTN_DIRECTION_REVERSE = Button("BtnDirectionReverse", canvas, 40, -75, () => manager.SetDirectionFlg(true));
        Button start = Button("BtnGameStart", canvas, 0, -120, manager.BtnGameStart);
        manager.BF_GAME_START = Label("BfGameStart", start.transform, 0, 0);
    }

    private static void BuildOptionScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        OptionSceneManager manager = new GameObject("OptionSceneManager").AddComponent<OptionSceneManager>();
        manager.IMG_BACKGROUND = Image("ImgBackground", canvas, 0, 0);
        manager.SCROLL_VIEW = SceneParts.Child("ScrollView", canvas, 0, 0).AddComponent<ScrollRect>();
        Transform content = SceneParts.Child("Content", manager.SCROLL_VIEW.transform, 0, 0).transform;

        // Volume: the first button of each row; the scene clones the other nine 7 units apart.
        manager.BF_LABEL_VOLUME = Label("BfLabelVolume", content, 0, 140);
        manager.BF_LABEL_BGM = Label("BfLabelBgm", content, -60, 125);
        manager.BF_LABEL_SE = Label("BfLabelSe", content, -60, 110);
        manager.LIST_BGM_BTN = new List<OptionVolumeButton> { VolumeButton("BtnBgm", SceneParts.Child("BgmRow", content, 0, 125).transform, manager) };
        manager.LIST_SE_BTN = new List<OptionVolumeButton> { VolumeButton("BtnSe", SceneParts.Child("SeRow", content, 0, 110).transform, manager) };

        // Store.
        manager.BF_LABEL_STORE = Label("BfLabelStore", content, 0, 90);
        manager.BTN_GO_STORE = Button("BtnStore", content, 0, 78, manager.BtnStore);
        manager.BF_BTN_LBL_STORE = Label("BfBtnLblStore", manager.BTN_GO_STORE.transform, 0, 0);
        manager.BF_STORE_INFO = Label("BfStoreInfo", content, 0, 66);

        // Feedback.
        manager.BF_LABEL_FEEDBACK = Label("BfLabelFeedback", content, 0, 50);
        manager.BF_BTN_LBL_FB_REVIEW = Label("BfBtnLblReview", Button("BtnReview", content, -30, 38, manager.BtnReview).transform, 0, 0);
        manager.BF_BTN_LBL_FB_TWITTER = Label("BfBtnLblTwitter", Button("BtnTwitter", content, 30, 38, manager.BtnTwitter).transform, 0, 0);
        manager.BF_FEEDBACK_MESSAGE = Label("BfFeedbackMessage", content, 0, 26);

        // Play time.
        manager.BF_LABEL_TIME = Label("BfLabelTime", content, 0, 10);
        manager.BF_PLAY_TIME = Label("BfPlayTime", content, 0, 0);

        // Credits.
        manager.BF_LABEL_CREDIT = Label("BfLabelCredit", content, 0, -15);
        manager.BF_BTN_LBL_MORE_GAMES = Label("BfBtnLblMoreGames", Button("BtnMoreGame", content, 0, -27, manager.BtnMoreGame).transform, 0, 0);
        manager.BF_BTN_LBL_PRIVACY_POLICY = Label("BfBtnLblPrivacyPolicy", Button("BtnPrivacyPolicy", content, 0, -39, manager.BtnPrivacyPolicy).transform, 0, 0);
        manager.TXT_CREDIT = SceneParts.Child("TxtCredit", content, 0, -80).AddComponent<Text>();

        Button("BtnBack", canvas, 0, -145, manager.BtnBack);
        manager.CURTAIN = SceneParts.BuildCurtain(canvas);
    }

    private static void BuildRankingScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        RankingSceneManager manager = new GameObject("RankingSceneManager").AddComponent<RankingSceneManager>();
        manager.IMG_BACKGROUND = Image("ImgBackground", canvas, 0, 0);

        // The board: rank, unit name and score columns, one row a place.
        RankingBoard board = SceneParts.Child("RankingBoard", canvas, 0, 0).AddComponent<RankingBoard>();
        board.LIST_BF_RANK = new List<BitmapFont>();
        board.LIST_BF_NAME = new List<BitmapFont>();
        board.LIST_BF_SCORE = new List<BitmapFont>();
        for (int i = 1; i <= GameConst.MAX_RANKING_SAVE_NUM; i++)
        {
            float y = 110 - i * 14;
            board.LIST_BF_RANK.Add(Label("BfRank" + i, board.transform, -65, y));
            board.LIST_BF_NAME.Add(Label("BfName" + i, board.transform, -10, y));
            board.LIST_BF_SCORE.Add(Label("BfScore" + i, board.transform, 60, y));
        }
        manager.RANKING_BOARD = board;

        Button("BtnBack", canvas, 0, -130, manager.BtnBack);
        manager.CURTAIN = SceneParts.BuildCurtain(canvas);
    }

    private static void BuildAdUnlockScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        AdUnlockSceneManager manager = new GameObject("AdUnlockSceneManager").AddComponent<AdUnlockSceneManager>();
        manager.IMG_BACKGROUND = Image("ImgBackground", canvas, 0, 0);
        manager.IMG_UNIT = Image("ImgUnit", canvas, 0, 50);
        manager.BF_NAME = Label("BfName", canvas, 0, 10);
        manager.BF_MSG1 = Label("BfMsg1", canvas, 0, -10);
        manager.BF_MSG2 = Label("BfMsg2", canvas, 0, -20);
        manager.BTN_UNLOCK = Button("BtnLookAd", canvas, 0, -60, manager.BtnLookAd);

        Button("BtnBack", canvas, 0, -130, manager.BtnBack);
        manager.CURTAIN = SceneParts.BuildCurtain(canvas);
    }

    private static void BuildCamera()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
    }

    private static OptionVolumeButton VolumeButton(string name, Transform row, OptionSceneManager manager)
    {
        Button button = Button(name, row, -31.5f, 0, null);
        OptionVolumeButton volume = button.gameObject.AddComponent<OptionVolumeButton>();
        volume.SCENE_MANAGER = manager;
        return volume;
    }

    private static Button Button(string name, Transform parent, float x, float y, UnityEngine.Events.UnityAction onClick)
    {
        Button button = SceneParts.BuildButton(parent, name, onClick);
        button.transform.localPosition = new Vector3(x, y, 0);
        return button;
    }

    private static BitmapFont Label(string name, Transform parent, float x, float y)
    {
        BitmapFont label = SceneParts.BuildLabel(parent, name);
        label.transform.localPosition = new Vector3(x, y, 0);
        return label;
    }

    private static Image Image(string name, Transform parent, float x, float y)
    {
        return SceneParts.Child(name, parent, x, y).AddComponent<Image>();
    }
}
