/*
 * A lazily created singleton that wraps Unity's global Random. mSeedResetFlg starts true, so the
 * first plain draw seeds from the clock and clears the flag. Each seeded draw reseeds with the
 * caller's seed and sets the flag again, so the next plain draw reseeds from the clock instead of
 * continuing the seeded sequence. The state is shared with any other code that uses
 * UnityEngine.Random.
 */
using UnityEngine;

//! ランダム生成クラス(スレッド不安全なため注意)
public class RandomManager
{
	//--------------------------------------------------------------
	//! @name メンバ
	//@{
	// インスタンス
	private static RandomManager mInstance;

	// シードリセットフラグ
	private bool mSeedResetFlg;
	//@}
	
	//--------------------------------------------------------------
	//! @name コンストラクタ
	//@{
	private RandomManager()
	{
		mSeedResetFlg = true;
	}
	//@}
	
	//--------------------------------------------------------------
	//! @name プロパティ
	//@{
	// インスタンスを取得する
	public static RandomManager Instance
	{
		get
		{
			// なければ生成
			if (mInstance == null)
			{
				mInstance = new RandomManager();
			}
			return mInstance;
		}
	}
	//@}
	
	//--------------------------------------------------------------
	//! @name メソッド
	//@{
	// 0～1のランダム値のを取得する
	public float GetRand()
	{
		CheckSeed();
		
		return Random.value;
	}
	// min以上max未満のランダム値のを取得する
	public int GetIntRand(int min, int max)
	{
		CheckSeed();
		
		// Unity's int Range excludes max, while the float overload below includes it.
		return Random.Range(min, max);
	}
	// min以上max以下のランダム値のを取得する
	public float GetFloatRand(float min, float max)
	{
		CheckSeed();
		
		return Random.Range(min, max);
	}

	// 0～1のランダム値のを取得する
	public float GetRandBySeed(int seed)
	{
		// シードを初期化して生成
		Random.InitState(seed);

		// シードリセットフラグは次回のGetRand系で初期化
		mSeedResetFlg = true;
		
		// The same seed always yields the same value, because the state is reset first.
		return Random.value;
	}
	// min以上max未満のランダム値のを取得する
	public int GetIntRandBySeed(int min, int max, int seed)
	{
		// シードを初期化して生成
		Random.InitState(seed);
		
		// シードリセットフラグは次回のGetRand系で初期化
		mSeedResetFlg = true;

		return Random.Range(min, max);
	}
	// min以上max以下のランダム値のを取得する
	public float GetFloatRandBySeed(float min, float max, int seed)
	{
		// シードを初期化して生成
		Random.InitState(seed);
		
		// シードリセットフラグは次回のGetRand系で初期化
		mSeedResetFlg = true;

		return Random.Range(min, max);
	}
	//@}
	
	//--------------------------------------------------------------
	//! @name その他
	//@{
	// シードを初期化する(日付と時刻で生成)
	private void CheckSeed()
	{
		// シードリセットフラグが立っている場合は年間の秒数をシードにして初期化
		if (mSeedResetFlg == true)
		{
			// The seed is seconds since the start of the year, counting from day 1. For example,
			// day 2 at 10:30:15 gives 172800 + 36000 + 1800 + 15 = 210615, and the largest value
			// stays well inside int range.
			int seed = System.DateTime.Now.DayOfYear * 60 * 60 * 24 +
				System.DateTime.Now.Hour * 60 * 60 +
				System.DateTime.Now.Minute * 60 +
				System.DateTime.Now.Second;
			
			Random.InitState(seed);
			// The clock seed is used once, until a seeded call sets the flag again.
			mSeedResetFlg = false;
		}
	}
	//@}
}
