using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The battle scene, built in code as its scene file would hold it. The caller brackets Build() with
// Engine.BeginLoad()/EndLoad(). Button names: BtnResume, BtnContinue, BtnExit (pause board 1P) and
// BtnResume2P, BtnContinue2P, BtnExit2P (pause board 2P, shown only with twin cameras).
public static class BattleScene
{
    public static void Build()
    {
        // Cameras: the field view (MainCamera) over the upper half, a second one for twin play, the back camera.
        MainCamera camera1 = BuildCamera("MainCamera1", true);
        MainCamera camera2 = BuildCamera("MainCamera2", false);
        GameObject backCamera = new GameObject("BackCamera");
        backCamera.AddComponent<Camera>();
        backCamera.AddComponent<BackCamera>();

        // World at the origin: the fighters are cloned under it; one background per field id.
        WorldManager world = new GameObject("WorldManager").AddComponent<WorldManager>();
        world.LIST_UNIT_PREFAB = Prefabs.BuildUnitPrefabs();
        Background background = SceneParts.Child("Background", world.transform, 0, 0).AddComponent<Background>();
        background.LIST_BACKGROUND = new List<BaseBackground>();
        for (int i = 0; i < (int)FieldId.ID.NUM; i++)
        {
            GameObject bg = SceneParts.Child("Bg" + (FieldId.ID)i, background.transform, 0, 0);
            bg.AddComponent<SpriteRenderer>().sprite = new Sprite("bg_" + ((FieldId.ID)i).ToString().ToLower());
            // Background starts on field ZERO, so only its picture is shown before ChangeField.
            bg.SetActive(i == 0);
            background.LIST_BACKGROUND.Add(bg.AddComponent<BaseBackground>());
        }

        // Canvas: 180x320 units at scale 4, its origin at the screen's centre (touches arrive centred).
        Transform canvas = SceneParts.BuildCanvas();

        BattleInputPanel inputPanel = SceneParts.Child("BattleInputPanel", canvas, 0, 0).AddComponent<BattleInputPanel>();

        Image topMask = SceneParts.BuildImage("ImgTopMask", canvas, 0, 148);
        Image bottomMask = SceneParts.BuildImage("ImgBottomMask", canvas, 0, 0);
        Image leftTopMask = SceneParts.BuildImage("ImgLeftTopMask", canvas, -90, 80);
        Image leftBottomMask = SceneParts.BuildImage("ImgLeftBottomMask", canvas, -90, -80);
        Image rightTopMask = SceneParts.BuildImage("ImgRightTopMask", canvas, 90, 80);
        Image rightBottomMask = SceneParts.BuildImage("ImgRightBottomMask", canvas, 90, -80);

        TutorialBoard tutorialBoard = SceneParts.Child("TutorialBoard", canvas, 0, -100).AddComponent<TutorialBoard>();
        SceneParts.BuildLabel("BfTutorial", tutorialBoard.transform, 0, 0, "DRAG AND RELEASE");

        ScoreBoard scoreBoard = SceneParts.Child("ScoreBoard", canvas, 0, 140).AddComponent<ScoreBoard>();
        scoreBoard.BF_MODE = SceneParts.BuildLabel("BfMode", scoreBoard.transform, -40, 0);
        scoreBoard.BF_TIME = SceneParts.BuildLabel("BfTime", scoreBoard.transform, 40, 0);

        WorldHud hud1 = BuildHud("WorldHud1", canvas);
        WorldHud hud2 = BuildHud("WorldHud2", canvas);
        world.BACKGROUND = background;
        world.WORLD_HUD1 = hud1;
        world.WORLD_HUD2 = hud2;

        PauseBoard pauseBoard1 = BuildPauseBoard("PauseBoard1", canvas, "");
        PauseBoard pauseBoard2 = BuildPauseBoard("PauseBoard2", canvas, "2P");

        PowerRing powerRing1 = SceneParts.BuildPowerRing("PowerRing1", canvas);
        PowerRing powerRing2 = SceneParts.BuildPowerRing("PowerRing2", canvas);

        DebugPanel debugPanel = SceneParts.Child("DebugPanel", canvas, 0, 0).AddComponent<DebugPanel>();

        // Curtain: the shared part (player/SceneParts.cs), over everything.
        SceneChangeCurtain curtain = SceneParts.BuildCurtain(canvas);

        // The manager last, so every object it names is there when the scene wakes.
        BattleSceneManager manager = new GameObject("BattleSceneManager").AddComponent<BattleSceneManager>();
        manager.CURTAIN = curtain;
        manager.DEBUG_PANEL = debugPanel;
        manager.CAMERA1 = camera1;
        manager.CAMERA2 = camera2;
        manager.WORLD_MANAGER = world;
        manager.TUTORIAL_BOARD = tutorialBoard;
        manager.SCORE_BOARD = scoreBoard;
        manager.WORLD_HUD1 = hud1;
        manager.WORLD_HUD2 = hud2;
        manager.PAUSE_BOARD1 = pauseBoard1;
        manager.PAUSE_BOARD2 = pauseBoard2;
        manager.POWER_RING1 = powerRing1;
        manager.POWER_RING2 = powerRing2;
        manager.IMG_TOP_MASK = topMask;
        manager.IMG_BOTTOM_MASK = bottomMask;
        manager.IMG_LEFT_TOP_MASK = leftTopMask;
        manager.IMG_LEFT_BOTTOM_MASK = leftBottomMask;
        manager.IMG_RIGHT_TOP_MASK = rightTopMask;
        manager.IMG_RIGHT_BOTTOM_MASK = rightBottomMask;
        inputPanel.BATTLE_SCENE_MANAGER = manager;
        pauseBoard1.BATTLE_SCENE_MANAGER = manager;
        pauseBoard2.BATTLE_SCENE_MANAGER = manager;
    }

    private static MainCamera BuildCamera(string name, bool posTop)
    {
        GameObject obj = new GameObject(name);
        obj.AddComponent<Camera>();
        MainCamera camera = obj.AddComponent<MainCamera>();
        camera.POS_TOP = posTop;
        return camera;
    }

    private static WorldHud BuildHud(string name, Transform canvas)
    {
        WorldHud hud = SceneParts.Child(name, canvas, 0, 60).AddComponent<WorldHud>();
        hud.BF_NAME = SceneParts.BuildLabel("BfName", hud.transform, -50, 8);
        hud.BF_LIFE = SceneParts.BuildLabel("BfLife", hud.transform, -50, 0);
        hud.BF_COMBO = SceneParts.BuildLabel("BfCombo", hud.transform, -50, -8);
        return hud;
    }

    // The board opens over the field; its panel holds the three buttons (named with the suffix).
    private static PauseBoard BuildPauseBoard(string name, Transform canvas, string suffix)
    {
        PauseBoard board = SceneParts.Child(name, canvas, 0, 60).AddComponent<PauseBoard>();
        board.BOARD = SceneParts.Child("Board", board.transform, 0, 0);
        SceneParts.BuildLabel("BfPause", board.BOARD.transform, 0, 30, "PAUSE");
        BuildButton("BtnResume" + suffix, board.BOARD.transform, 10, "RESUME", board.SwitchPauseBoard);
        BuildButton("BtnContinue" + suffix, board.BOARD.transform, -10, "CONTINUE", board.BtnContinue);
        BuildButton("BtnExit" + suffix, board.BOARD.transform, -30, "EXIT", board.BtnExit);
        board.BOARD.SetActive(false);
        return board;
    }

    private static void BuildButton(string name, Transform parent, float y, string label, UnityAction onClick)
    {
        Button button = SceneParts.BuildButton(name, parent, 0, y, onClick);
        SceneParts.BuildLabel("Bf" + name, button.transform, 0, 0, label);
    }
}
