using UnityEngine;
using Xunit;

// The plain slips of the first commit, each mended in place.
public class SlipTests
{
    private static BaseUnit Spawn(UnitId.ID id)
    {
        BaseUnit prefab = Prefabs.BuildUnitPrefabs().Find(u => u.GetUnitId() == id);
        BaseUnit unit = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        unit.InitUnit(0f, false, false);
        return unit;
    }

    [Fact]
    public void PirateSlungLeftFacesLeft()
    {
        TestUtil.Fresh();
        BaseUnit pirate = Spawn(UnitId.ID.PIRATES);
        pirate.InputMove(180f, 1f);
        pirate.InputFinish(180f, 1f);
        Assert.True(pirate.IsLeft());
    }

    [Fact]
    public void WarriorDiagonalWithoutJumpDashesSideways()
    {
        TestUtil.Fresh();
        BaseUnit warrior = Spawn(UnitId.ID.WARRIOR);
        // The warrior has one jump: the second diagonal sling in the air is refused and dashes.
        warrior.InputMove(45f, 1f);
        warrior.InputFinish(45f, 1f);
        Assert.Equal(11, warrior.GetPicIndex());
        warrior.UpdateObj(1f / 60f);
        warrior.InputMove(45f, 1f);
        warrior.InputFinish(45f, 1f);
        Assert.Equal(12, warrior.GetPicIndex());
    }

    [Fact]
    public void SceneSecondKeepsTheFrameRemainder()
    {
        TestUtil.Fresh();
        new GameObject("Scene").AddComponent<BaseSceneManager>();
        // 60.5 s of frames: 60 whole seconds when each second is 60 frames, 59 when it took 61.
        TestUtil.Frames(3630);
        Assert.Equal(60, Global.Instance.GetSystemSD().mTotalPlayTime);
    }
}
