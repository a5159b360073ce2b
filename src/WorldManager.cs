using System.Collections.Generic;
using UnityEngine;

// バトルのワールド（2体のユニット・背景・HUD）を動かす
public class WorldManager : MonoBehaviour
{
	// Starting place of 1P; 2P starts at the mirrored place.
	private const float UNIT_START_POS_X = 0.5f;

	// ユニットのプレハブ（GetUnitIdで選ぶ）
	public List<BaseUnit> LIST_UNIT_PREFAB;
	// 背景
	public Background BACKGROUND;
	// ユニットごとのHUD
	public WorldHud WORLD_HUD1;
	public WorldHud WORLD_HUD2;

	// 0が1P、1が2P
	private List<BaseUnit> mUnitList = new List<BaseUnit>();
	private List<WorldHud> mHudList = new List<WorldHud>();

	// 初期化
	public void InitWorld(GameModeId.ID mode, UnitId.ID unitId1, UnitId.ID unitId2)
	{
		ShareData shareData = Global.Instance.GetShareData();

		// 1Pは左で右向き、2Pは右で左向き
		mUnitList.Add(CreateUnit(unitId1, -UNIT_START_POS_X, false, shareData.mUnit1CpuFlg));
		mUnitList.Add(CreateUnit(unitId2, UNIT_START_POS_X, true, shareData.mUnit2CpuFlg));

		mHudList.Add(WORLD_HUD1);
		mHudList.Add(WORLD_HUD2);
		WORLD_HUD1.InitWorldHud(unitId1);
		WORLD_HUD2.InitWorldHud(unitId2);

		// フィールドは2Pの得意フィールド
		BACKGROUND.ChangeField(UnitParamMaster.GetParam(unitId2).mHomeField);

		AudioManager.Instance.PlayBgm(SoundId.ID.BGM_BATTLE);
	}

	// 毎フレーム更新
	public void UpdateWorld(float deltaTime)
	{
		// CPUは相手に対して考える
		for (int i = 0; i < mUnitList.Count; i++)
		{
			if (mUnitList[i].IsCpu() == true)
			{
				mUnitList[i].UpdateCpu(mUnitList[1 - i], deltaTime);
			}
		}

		// ユニットは自分の弾も更新する
		for (int i = 0; i < mUnitList.Count; i++)
		{
			mUnitList[i].UpdateObj(deltaTime);
		}

		BACKGROUND.UpdateBackground(deltaTime);

		for (int i = 0; i < mUnitList.Count; i++)
		{
			mHudList[i].UpdateWorldHud(mUnitList[i].GetLife(), mUnitList[i].GetMaxLife(), mUnitList[i].GetCombo());
		}
	}

	// 1秒おきの更新
	public void UpdateWorldBySec()
	{
		for (int i = 0; i < mUnitList.Count; i++)
		{
			mUnitList[i].UpdateObjBySec();
		}
	}

	// フィールド上の位置の割合（0～1、カメラ用）
	public float GetUnitPosRatioX(int index)
	{
		return (mUnitList[index].GetPosX() - GameConst.FIELD_LEFT_X) / GameConst.FIELD_WIDTH;
	}

	public float GetUnitPosRatioY(int index)
	{
		return mUnitList[index].GetPosY() / GameConst.FIELD_HEIGHT;
	}

	// ドラッグ中：溜め
	public void InputMoveForUnit(int index, float deg, float power)
	{
		if (mUnitList[index].IsCpu() == true)
		{
			return;
		}
		mUnitList[index].InputMove(GetSlingDeg(index, deg), power);
	}

	// 指を離した：攻撃
	public void InputFinishForUnit(int index, float deg, float power)
	{
		if (mUnitList[index].IsCpu() == true)
		{
			return;
		}
		mUnitList[index].InputFinish(GetSlingDeg(index, deg), power);
	}

	// コンティニュー：倒れたユニットを開始位置で全回復
	public void DoContinue()
	{
		for (int i = 0; i < mUnitList.Count; i++)
		{
			if (mUnitList[i].IsDead() == true)
			{
				mUnitList[i].DoRevive();
			}
		}
	}

	// プレハブからユニットを作る（ルートはワールドの原点、位置はBODY_GROUPで持つ）
	private BaseUnit CreateUnit(UnitId.ID unitId, float posX, bool leftFlg, bool cpuFlg)
	{
		BaseUnit prefab = LIST_UNIT_PREFAB.Find(p => p.GetUnitId() == unitId);
		BaseUnit unit = Instantiate(prefab, Vector3.zero, Quaternion.identity);
		unit.transform.SetParent(transform, false);
		unit.InitUnit(posX, leftFlg, cpuFlg);
		return unit;
	}

	// 引っぱった向きの反対へ飛ぶ（反転設定なら引っぱった向きへ）
	private float GetSlingDeg(int index, float deg)
	{
		ShareData shareData = Global.Instance.GetShareData();
		bool reverseFlg = (index == 0 ? shareData.mReverseInput1P : shareData.mReverseInput2P);
		return (reverseFlg ? deg : deg + 180.0f);
	}
}
