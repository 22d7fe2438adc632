using UnityEngine;
using System.Collections;

/// <summary>
/// 敵キャラコントロールに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class EnemyStarControl : MonoBehaviour
{
	/// <summary> // そのゲームオブジェクトのレベル
	/// itsLevel - そのゲームオブジェクトのレベル
	/// </summary>
	public int itsLevel;



	/// <summary> // そのゲームオブジェクトの体力
	/// itsLife - そのゲームオブジェクトの体力
	/// </summary>
	public int itsLife;

	/// <summary> // そのゲームオブジェクトの爆発状態を表現するパーティクルシステム
	/// itsExplosion-  そのゲームオブジェクトの爆発状態を表現するパーティクルシステム
	/// </summary>
	public GameObject itsExplosion;

	/// <summary> // そのゲームオブジェクトの電磁パルス状態を表現するパーティクルシステム
	/// itsBom -  そのゲームオブジェクトの電磁パルス状態を表現するパーティクルシステム
	/// </summary>
	public GameObject itsBom;

	/// <summary> // 残存時間
	/// itsEnergy - 残存時間
	/// </summary>
	public float itsEnergy;

// 内部的に使う項目
	/// <summary> // GameScoreCounterのインスタンス
	/// static EnemyStarControl.itsGameScoreCounter -  GameScoreCounterのインスタンス
	/// </summary>
	public static GameScoreCounter itsGameScoreCounter;


	//┌─────┐
	//│非公開項目 │
	//└─────┘
	/// <summary> // 自身の座標
	/// itsTransform - 自身の座標
	/// </summary>
	private Transform itsTransform;


	/// <summary> // 自身の状態
	/// itsStatus - 自身の状態
	/// </summary>
	private int itsStatus;



	/// <summary> // シールド状態
	/// itsShield - シールド状態
	/// </summary>
	private bool itsShield;



	/// <summary>
	/// Awake - 起動時の処理。
	/// </summary>
	public virtual void Awake()
	{
		itsTransform = transform;
		itsStatus = 0;

		// The shield is on from Awake, so hits in the first 0.5 s cost no life.
		itsShield = true;
	}



	/// <summary>
	/// Start - 開始時の処理
	/// </summary>
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);

		// Hits count from here on.
		itsShield = false;
		// After itsEnergy seconds unshielded it self-destructs with status still 0, so no score is
		// reported.
		yield return new WaitForSeconds(itsEnergy);

		Instantiate(itsBom, itsTransform.position, Quaternion.identity);
		Instantiate(itsExplosion, itsTransform.position, Quaternion.identity);
		Destroy(itsTransform.gameObject);
	}



	/// <summary>
	/// Update - フレーム毎の更新処理。
	/// </summary>
	public virtual void Update()
	{
		//　体力がない・・・
		if (itsLife < 1)
		{
			// Stops the timeout above so it cannot spawn a second explosion.
			StopAllCoroutines();

			//　自身の状態を「撃破」に。
			itsStatus = 2;

			//　電磁パルスと爆発のパーティクルを生成して自壊。
                        Instantiate(itsBom, itsTransform.position, Quaternion.identity);
                        Instantiate(itsExplosion, itsTransform.position, Quaternion.identity);

						Destroy(itsTransform.gameObject);
		}
	}



	/// <summary>
	/// OnParticleCollision - パーティクルとの衝突時処理
	/// </summary>
	/// <param name='other'>
	/// 相手のゲームオブジェクト。
	/// </param>
	public virtual void OnParticleCollision(GameObject other)
	{

		//　シールドがない時だけ体力を減らす。
		if (!itsShield)
		{
			itsLife--;
		}

	}



	/// <summary>
	/// OnDestroy - 自壊時の処理
	/// </summary>
	public virtual void OnDestroy()
	{
		//　GameScoreCounterのインスタンスが未定の時は・・・
		if (!itsGameScoreCounter)
		{
			//　GameWorldからGameScoreCounterのインスシタンスを獲得。
			itsGameScoreCounter = GameObject.FindWithTag("GameWorld").GetComponent<GameScoreCounter>();
		}
		// Status 1 is never set here, so only a kill (2) scores.
		if (itsStatus > 0)
		{
			//　撃破された時だけGameScoreCounterに通知。
			itsGameScoreCounter.EnemyDestroyd(itsLevel, itsTransform.position.y, itsStatus);
		}
	}
}
