using UnityEngine;

// フィールド背景の基底クラス（Backgroundが切り替える）
public class BaseBackground : MonoBehaviour
{
	// 表示された時の初期化
	public virtual void BgInit()
	{
	}

	// 表示中の毎フレーム更新
	public virtual void BgUpdate(float deltaTime)
	{
	}
}
