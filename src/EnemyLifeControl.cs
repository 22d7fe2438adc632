using UnityEngine;
using System.Collections;

/// <summary>
/// やられ敵キャラの動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class EnemyLifeControl : MonoBehaviour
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



	/// <summary> // そのゲームオブジェクトの相打ち状態を表現するパーティクルシステム
	/// itsCrash - そのゲームオブジェクトの相打ち状態を表現するパーティクルシステム
	/// </summary>
	public GameObject itsCrash;



// 内部的に使う項目
	/// <summary> // GameScoreCounterのインスタンス
	/// static itsGameScoreCounter -  GameScoreCounterのインスタンス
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



	/// <summary>
	/// Awake - 起動時の処理。
	/// </summary>
	public virtual void Awake()
	{
		itsTransform = transform;
		// 0 until set: 1 for touching the cannon body, 2 for running out of life; OnDestroy passes
		// it to the score counter.
		itsStatus = 0;
	}



	/// <summary>
	/// Update - フレーム毎の更新処理。
	/// </summary>
	public virtual void Update()
	{
		//　体力がない・・・
		if (itsLife < 1)
		{
			//　自身の状態を「撃破」に。
			itsStatus = 2;

			//　電磁パルスと爆発のパーティクルを生成して自壊。
                        Instantiate(itsBom, itsTransform.position, Quaternion.identity);
                        Instantiate(itsExplosion, itsTransform.position, Quaternion.identity);
                        	// Status 2 is set above before this deferred Destroy, so OnDestroy
                        	// reports the kill.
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
		// No shield here; every particle callback costs one life.
		itsLife--;
	}



	/// <summary>
	/// OnTriggerEnter - 物体との衝突時処理
	/// </summary>
	public virtual IEnumerator  OnTriggerEnter(Collider other)
	{
		// Exact name match; any other name takes the sound path instead.
		if (other.gameObject.name == "CannonBody")
		{

			//　「大砲相打ち」の処理。
			itsStatus = 1;
                        	Instantiate(itsCrash, itsTransform.position, Quaternion.identity);

		}
		else
		{
			gameObject.GetComponent<AudioSource>().Play();
			// Lives 0.2 s longer for the sound, with status still 0.
			yield return new WaitForSeconds(0.2f);
		}
		Destroy(itsTransform.gameObject);
	}



	/// <summary>
	/// OnDestroy - 自壊時の処理
	/// </summary>
	public virtual void OnDestroy()
	{
		// Static and shared by all instances; the Unity null check re-finds it if the counter
		// object was destroyed.
		if (!itsGameScoreCounter)
		{
			itsGameScoreCounter = GameObject.FindWithTag("GameWorld").GetComponent<GameScoreCounter>();
		}
		// Every exit is reported, including status 0.
		itsGameScoreCounter.EnemyDestroyd(itsLevel, itsTransform.position.y, itsStatus);
	}
}
