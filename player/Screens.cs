/*
 * Builds the non-battle scenes in code, choosing one by name. Each builder makes a plain camera
 * and its scene manager, usually with a canvas, and fills the manager's fields with the images,
 * labels and buttons it creates. Buttons are wired to manager methods at build time. Scenes that
 * have a curtain build it last. A false result from Build lets Player.LoadScene treat the name as
 * outside this program and end the run.
 */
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
        // Names must match exactly, case included. Any other name, null among them, falls to
        // default and builds nothing.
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
        // This scene has no canvas, only a camera and its manager.
        BuildCamera();
        new GameObject("PreTitleSceneManager").AddComponent<PreTitleSceneManager>();
    }

    private static void BuildFirstPlayScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        FirstPlaySceneManager manager = new GameObject("FirstPlaySceneManager").AddComponent<FirstPlaySceneManager>();

        // The demo: the fighter, the hand below it and the ring in the same canvas space.
        manager.IMG_UNIT = SceneParts.BuildImage("ImgUnit", canvas, 0, 40);
        manager.SP_PIC_CHARGE = new Sprite("first_play_unit_charge");
        manager.SP_PIC_MOVE = new Sprite("first_play_unit_move");
        manager.IMG_HAND = SceneParts.BuildImage("ImgHand", canvas, 0, 25);
        manager.SP_PIC_GUU = new Sprite("first_play_hand_guu");
        manager.SP_PIC_PAA = new Sprite("first_play_hand_paa");
        manager.POWER_RING = SceneParts.BuildPowerRing("PowerRing", canvas);

        manager.BF_SLING_DIRECTION = SceneParts.BuildLabel("BfSlingDirection", canvas, 0, -50);
        // The lambdas capture this manager, so Normal passes false and Reverse passes true to
        // SetDirectionFlg. The two buttons sit 40 units either side of centre.
        manager.BTN_DIRECTION_NORMAL = SceneParts.BuildButton("BtnDirectionNormal", canvas, -40, -75, () => manager.SetDirectionFlg(false));
        manager.BTN_DIRECTION_REVERSE = SceneParts.BuildButton("BtnDirectionReverse", canvas, 40, -75, () => manager.SetDirectionFlg(true));
        Button start = SceneParts.BuildButton("BtnGameStart", canvas, 0, -120, manager.BtnGameStart);
        // The label is a child of the start button, at its origin, so it moves with the button;
        // its text is left empty here.
        manager.BF_GAME_START = SceneParts.BuildLabel("BfGameStart", start.transform, 0, 0);
    }

    private static void BuildOptionScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        OptionSceneManager manager = new GameObject("OptionSceneManager").AddComponent<OptionSceneManager>();
        manager.IMG_BACKGROUND = SceneParts.BuildImage("ImgBackground", canvas, 0, 0);
        // Everything that scrolls goes under Content inside the scroll view. The back button and
        // curtain are placed on the canvas, so they stay fixed.
        manager.SCROLL_VIEW = SceneParts.Child("ScrollView", canvas, 0, 0).AddComponent<ScrollRect>();
        Transform content = SceneParts.Child("Content", manager.SCROLL_VIEW.transform, 0, 0).transform;

        // Volume: the first button of each row; the scene clones the other nine 7 units apart.
        manager.BF_LABEL_VOLUME = SceneParts.BuildLabel("BfLabelVolume", content, 0, 140);
        manager.BF_LABEL_BGM = SceneParts.BuildLabel("BfLabelBgm", content, -60, 125);
        manager.BF_LABEL_SE = SceneParts.BuildLabel("BfLabelSe", content, -60, 110);
        // Each list starts with one button at x -31.5 in its row. Nine clones 7 units apart end at
        // -31.5 + 9 * 7 = 31.5, which centres the row. The rows sit at y 125 and 110, level with
        // their labels at x -60.
        manager.LIST_BGM_BTN = new List<OptionVolumeButton> { VolumeButton("BtnBgm", SceneParts.Child("BgmRow", content, 0, 125).transform, manager) };
        manager.LIST_SE_BTN = new List<OptionVolumeButton> { VolumeButton("BtnSe", SceneParts.Child("SeRow", content, 0, 110).transform, manager) };

        // Store.
        manager.BF_LABEL_STORE = SceneParts.BuildLabel("BfLabelStore", content, 0, 90);
        manager.BTN_GO_STORE = SceneParts.BuildButton("BtnStore", content, 0, 78, manager.BtnStore);
        manager.BF_BTN_LBL_STORE = SceneParts.BuildLabel("BfBtnLblStore", manager.BTN_GO_STORE.transform, 0, 0);
        manager.BF_STORE_INFO = SceneParts.BuildLabel("BfStoreInfo", content, 0, 66);

        // Feedback.
        manager.BF_LABEL_FEEDBACK = SceneParts.BuildLabel("BfLabelFeedback", content, 0, 50);
        // The button and its label are built in one expression. The label is a child of the
        // button, and only the label is stored on the manager.
        manager.BF_BTN_LBL_FB_REVIEW = SceneParts.BuildLabel("BfBtnLblReview", SceneParts.BuildButton("BtnReview", content, -30, 38, manager.BtnReview).transform, 0, 0);
        manager.BF_BTN_LBL_FB_TWITTER = SceneParts.BuildLabel("BfBtnLblTwitter", SceneParts.BuildButton("BtnTwitter", content, 30, 38, manager.BtnTwitter).transform, 0, 0);
        manager.BF_FEEDBACK_MESSAGE = SceneParts.BuildLabel("BfFeedbackMessage", content, 0, 26);

        // Play time.
        manager.BF_LABEL_TIME = SceneParts.BuildLabel("BfLabelTime", content, 0, 10);
        manager.BF_PLAY_TIME = SceneParts.BuildLabel("BfPlayTime", content, 0, 0);

        // Credits.
        manager.BF_LABEL_CREDIT = SceneParts.BuildLabel("BfLabelCredit", content, 0, -15);
        manager.BF_BTN_LBL_MORE_GAMES = SceneParts.BuildLabel("BfBtnLblMoreGames", SceneParts.BuildButton("BtnMoreGame", content, 0, -27, manager.BtnMoreGame).transform, 0, 0);
        manager.BF_BTN_LBL_PRIVACY_POLICY = SceneParts.BuildLabel("BfBtnLblPrivacyPolicy", SceneParts.BuildButton("BtnPrivacyPolicy", content, 0, -39, manager.BtnPrivacyPolicy).transform, 0, 0);
        // A plain Text rather than a bitmap-font label, placed lowest in the scrolling content.
        manager.TXT_CREDIT = SceneParts.Child("TxtCredit", content, 0, -80).AddComponent<Text>();

        // Built on the canvas, outside Content, and not stored on the manager; its only link is
        // the BtnBack listener.
        SceneParts.BuildButton("BtnBack", canvas, 0, -145, manager.BtnBack);
        // Built after every other canvas child, so the curtain is the last sibling and UGUI draws
        // it over the rest.
        manager.CURTAIN = SceneParts.BuildCurtain(canvas);
    }

    private static void BuildRankingScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        RankingSceneManager manager = new GameObject("RankingSceneManager").AddComponent<RankingSceneManager>();
        manager.IMG_BACKGROUND = SceneParts.BuildImage("ImgBackground", canvas, 0, 0);

        // The board: rank, unit name and score columns, one row a place.
        RankingBoard board = SceneParts.Child("RankingBoard", canvas, 0, 0).AddComponent<RankingBoard>();
        board.LIST_BF_RANK = new List<BitmapFont>();
        board.LIST_BF_NAME = new List<BitmapFont>();
        board.LIST_BF_SCORE = new List<BitmapFont>();
        // Rows are numbered from 1, so names read BfRank1, BfName1 and so on, while list index 0
        // holds place 1.
        for (int i = 1; i <= GameConst.MAX_RANKING_SAVE_NUM; i++)
        {
            // Rows step down 14 units per place from 110: place 1 is at y 96, place 2 at 82, place
            // 3 at 68.
            float y = 110 - i * 14;
            // The three columns share one y and sit at x -65, -10 and 60.
            board.LIST_BF_RANK.Add(SceneParts.BuildLabel("BfRank" + i, board.transform, -65, y));
            board.LIST_BF_NAME.Add(SceneParts.BuildLabel("BfName" + i, board.transform, -10, y));
            board.LIST_BF_SCORE.Add(SceneParts.BuildLabel("BfScore" + i, board.transform, 60, y));
        }
        manager.RANKING_BOARD = board;

        SceneParts.BuildButton("BtnBack", canvas, 0, -130, manager.BtnBack);
        manager.CURTAIN = SceneParts.BuildCurtain(canvas);
    }

    private static void BuildAdUnlockScene()
    {
        BuildCamera();
        Transform canvas = SceneParts.BuildCanvas();
        AdUnlockSceneManager manager = new GameObject("AdUnlockSceneManager").AddComponent<AdUnlockSceneManager>();
        manager.IMG_BACKGROUND = SceneParts.BuildImage("ImgBackground", canvas, 0, 0);
        manager.IMG_UNIT = SceneParts.BuildImage("ImgUnit", canvas, 0, 50);
        manager.BF_NAME = SceneParts.BuildLabel("BfName", canvas, 0, 10);
        manager.BF_MSG1 = SceneParts.BuildLabel("BfMsg1", canvas, 0, -10);
        manager.BF_MSG2 = SceneParts.BuildLabel("BfMsg2", canvas, 0, -20);
        // The manager keeps this button as BTN_UNLOCK, unlike the back button below it.
        manager.BTN_UNLOCK = SceneParts.BuildButton("BtnLookAd", canvas, 0, -60, manager.BtnLookAd);

        SceneParts.BuildButton("BtnBack", canvas, 0, -130, manager.BtnBack);
        manager.CURTAIN = SceneParts.BuildCurtain(canvas);
    }

    private static void BuildCamera()
    {
        // A bare Camera named "Main Camera", without the MainCamera component that the battle's
        // cameras carry.
        new GameObject("Main Camera").AddComponent<Camera>();
    }

    private static OptionVolumeButton VolumeButton(string name, Transform row, OptionSceneManager manager)
    {
        // Passing null adds no onClick listener. The OptionVolumeButton added on the same object
        // holds the manager through SCENE_MANAGER.
        Button button = SceneParts.BuildButton(name, row, -31.5f, 0, null);
        OptionVolumeButton volume = button.gameObject.AddComponent<OptionVolumeButton>();
        volume.SCENE_MANAGER = manager;
        return volume;
    }

}
