/*
 * Plays whole battles as the player would: StartBattle resets the game, sets the 2P flag and the
 * play save for a mode, loads BattleScene and lets one frame pass before the scene's objects are
 * looked up by name. Drags go to BattleInputPanel as began, move and end pointer events, the back
 * key is held for one frame, and buttons are pressed by invoking their onClick listeners. Results
 * are read from the fighters' positions, life and poses, the HUD text and the lines in
 * TestUtil.Reports.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The battle through BattleSceneManager, built as the player builds it; KNIGHT (1P) against the CPU's KNIGHT.
public class BattleTests
{
    private static BattleSceneManager StartBattle(GameModeId.ID mode = GameModeId.ID.TUTORIAL, bool unit2CpuFlg = true)
    {
        TestUtil.Fresh();
        // True, the default, hands 2P to the CPU; the VS test passes false and then expects the 2P
        // camera and HUD to be active.
        Global.Instance.GetShareData().mUnit2CpuFlg = unit2CpuFlg;
        Global.Instance.GetPlaySD().InitPlaySaveData(mode);
        Player.LoadScene("BattleScene");
        TestUtil.Frames(1);
        return GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
    }

    // 0 is 1P, 1 is 2P.
    private static BaseUnit[] Units(BattleSceneManager manager)
    {
        return manager.WORLD_MANAGER.gameObject.GetComponentsInChildren<BaseUnit>();
    }

    // A drag in screen pixels (y up, the centre at 360, 640), handed to the input panel as the event system would.
    private static void Drag(float fromX, float fromY, float toX, float toY)
    {
        BattleInputPanel panel = GameObject.Find("BattleInputPanel").GetComponent<BattleInputPanel>();
        panel.OnTouchBegan(new PointerEventData { position = new Vector2(fromX, fromY) });
        panel.OnTouchMove(new PointerEventData { position = new Vector2(toX, toY) });
        panel.OnTouchEnd(new PointerEventData { position = new Vector2(toX, toY) });
    }

    private static void BackKey()
    {
        // Escape is held for exactly one Engine.Frame and then released, so Input.GetKey sees one
        // press; left down, it would stay true on every later frame.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Frame();
        Input.SetKey(KeyCode.Escape, false);
    }

    private static void Press(string name)
    {
        // Invoking onClick runs the listeners directly, so the button's interactable flag is never
        // consulted.
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void DragSlingsThe1PFighterAndTheCpuFightsBack()
    {
        BattleSceneManager manager = StartBattle();
        BaseUnit[] units = Units(manager);
        // AudioSource.Play writes the volume with the 0.## format, so 0.5 reads as 0.5, and a
        // looping source adds the word loop.
        Assert.Contains("[play] Sounds/8bit-act08_boss01 volume 0.5 loop", TestUtil.Reports);
        // The field is the 2P fighter's home field.
        Assert.NotNull(GameObject.Find("BgPLAIN"));

        // Pulled left on the lower half at full length: slung right.
        Drag(360, 400, 200, 400);
        TestUtil.Frames(20);
        // The fighter starts at x -0.5, so this needs more than 0.1 of travel to the right within
        // 20 frames.
        Assert.True(units[0].GetPosX() > -0.4f);

        // 600 frames are ten seconds at the default 1/60 step, enough here for the CPU to land a
        // hit.
        TestUtil.Frames(600);
        int life = units[0].GetLife();
        Assert.True(life < units[0].GetMaxLife());
        // The HUD follows in the next frame's world update (hits land after it).
        TestUtil.Frames(1);
        Assert.Equal("HP " + life + "/130", GameObject.Find("BfLife").GetComponent<Text>().text);

        // Exit from the pause board: the music stops and the curtain closes to TitleScene.
        BackKey();
        Press("BtnExit");
        TestUtil.Frames(60);
        Assert.Contains("[stop] Sounds/8bit-act08_boss01", TestUtil.Reports);
        Assert.Contains("[scene] TitleScene", TestUtil.Reports);
    }

    [Fact]
    public void VsGameGivesThe2PPlayerCameraHudAndTheUpperHalf()
    {
        BattleSceneManager manager = StartBattle(GameModeId.ID.VS, false);
        BaseUnit[] units = Units(manager);
        Assert.True(manager.CAMERA2.gameObject.activeInHierarchy);
        Assert.True(manager.WORLD_HUD2.gameObject.activeInHierarchy);
        // y 1000 is above the centre line at 640, so this drag belongs to 2P, and 1P must stay at
        // its start of -0.5.
        Drag(360, 1000, 200, 1000);
        TestUtil.Frames(20);
        Assert.NotEqual(0.5f, units[1].GetPosX());
        Assert.Equal(-0.5f, units[0].GetPosX());
    }

    [Fact]
    public void FirstFieldIsShownWhateverItsId()
    {
        TestUtil.Fresh();
        Background background = new GameObject("Background").AddComponent<Background>();
        GameObject bg = new GameObject("BgZERO");
        bg.SetActive(false);
        // A one-entry list whose only background starts inactive, so ChangeField has to be what
        // switches it on.
        background.LIST_BACKGROUND = new List<BaseBackground> { bg.AddComponent<BaseBackground>() };
        background.ChangeField(FieldId.ID.ZERO);
        Assert.True(bg.activeSelf);
    }

    [Fact]
    public void ReverseFlagSlingsAlongTheDrag()
    {
        BattleSceneManager manager = StartBattle();
        // Set after the scene has started; the same leftward pull as the first test now slings 1P
        // left, past -0.6 from -0.5.
        Global.Instance.GetShareData().mReverseInput1P = true;
        Drag(360, 400, 200, 400);
        TestUtil.Frames(20);
        Assert.True(Units(manager)[0].GetPosX() < -0.6f);
    }

    [Fact]
    public void TooShortTouchDoesNothing()
    {
        BattleSceneManager manager = StartBattle();
        // An 8-pixel pull, 360 to 352, does not count as a sling: no move, and the pose stays 0.
        Drag(360, 400, 352, 400);
        TestUtil.Frames(10);
        Assert.Equal(-0.5f, Units(manager)[0].GetPosX());
        Assert.Equal(0, Units(manager)[0].GetPicIndex());
    }

    [Fact]
    public void PauseStopsTheWorldUntilResumed()
    {
        BattleSceneManager manager = StartBattle();
        BaseUnit[] units = Units(manager);
        TestUtil.Frames(30);
        BackKey();
        Assert.True(manager.PAUSE_BOARD1.IsOpenPauseBoard());
        float cpuX = units[1].GetPosX();
        Drag(360, 400, 200, 400);
        TestUtil.Frames(120);
        // While paused, neither the CPU nor the drag given to 1P moves anyone over 120 frames.
        Assert.Equal(cpuX, units[1].GetPosX());
        Assert.Equal(-0.5f, units[0].GetPosX());

        Press("BtnResume");
        Assert.False(manager.PAUSE_BOARD1.IsOpenPauseBoard());
        TestUtil.Frames(120);
        Assert.NotEqual(cpuX, units[1].GetPosX());
    }

    [Fact]
    public void DownedFighterStaysDownUntilContinue()
    {
        BattleSceneManager manager = StartBattle();
        BaseUnit[] units = Units(manager);
        // 999 damage exceeds the full life, so this one call downs 1P.
        units[0].AddDamage(999, false, EffectId.ID.SLASH, SoundId.ID.SE_ZERO);
        // Whatever the CPU had started ends; then it no longer attacks the downed fighter.
        TestUtil.Frames(120);
        float cpuX = units[1].GetPosX();
        Drag(360, 400, 200, 400);
        TestUtil.Frames(300);
        Assert.True(units[0].IsDead());
        Assert.Equal(cpuX, units[1].GetPosX());

        BackKey();
        Press("BtnContinue");
        Assert.False(manager.PAUSE_BOARD1.IsOpenPauseBoard());
        // Continue restores full life and puts 1P back at its start of -0.5.
        Assert.Equal(units[0].GetMaxLife(), units[0].GetLife());
        Assert.Equal(-0.5f, units[0].GetPosX());
    }
}
