using UnityEngine;
using System.Collections;

/// <summary>
/// 敵キャラコントロールに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class EnemyBossControl : MonoBehaviour
{
	/// <summary>
	/// itsLevel - 敵キャラのレベル。
	/// </summary>
	public int itsLevel;


	/// <summary>
	/// itsLife - 敵キャラの（最初の）体力。
	/// </summary>
	public int itsLife;


	/// <summary>
	/// itsExplosion - 自壊時のパーティクルシステム
	/// </summary>
	public GameObject itsExplosion;


	/// <summary>
	/// itsEcho - 自壊時のパーティクルシステム（擬似残響）
	/// </summary>
	public GameObject itsEcho;


	/// <summary>
	/// itsBom - 自壊時のパーティクルシステム（電磁パルス）
	/// </summary>
	public GameObject itsBom;


	/// <summary>
	/// itsCrash - 相打ち時のパーティクルシステム
	/// </summary>
	public GameObject itsCrash;


	/// <summary>
	/// itsTrunk - 本体のパーティクルシステム
	/// </summary>
	public GameObject itsTrunk;


	/// <summary>
	/// itsStar - 破壊時のパーティクルシステム
	/// </summary>
	public GameObject itsStar;


// 内部的に使う項目


	/// <summary>
	/// itsGameScoreCounter - GameScoreCounterのインスタンス
	/// </summary>
	public static GameScoreCounter itsGameScoreCounter;


	//┌─────┐
	//│非公開項目 │
	//└─────┘
	/// <summary> // 自身が属する座標
	/// itsTransform - 自身が属する座標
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
		// 0 means it left without a kill, 1 that it touched the cannon body, 2 that life ran out;
		// OnDestroy reports it, so it must be set before Destroy.
		itsStatus = 0;

	}


	/// <summary>
	/// Start - 開始時の処理。
	/// </summary>
	public virtual void Start()
	{
		//　本体相当物下方向、親付でオブジェクトを作る。
		var theTrunk = Instantiate(itsTrunk,
		                           itsTransform.position + new Vector3(0, -0.4f, 0),
		                           Quaternion.identity);
		// Parenting makes the trunk follow the boss and be destroyed with it.
		theTrunk.transform.parent = itsTransform;
	}



	/// <summary>
	/// Update - フレーム毎の処理
	/// </summary>
	public virtual void Update()
	{
		//　体力が尽きたら・・・
		if (itsLife < 1)
		{
			//　自身の状態を「撃破」に。
			itsStatus = 2;

			//　自身の座標に爆発、電磁パルス、パーティクルをそれぞれ生成して自壊する。
                        Instantiate(itsBom, itsTransform.position, Quaternion.identity);
                        Instantiate(itsExplosion, itsTransform.position, Quaternion.identity);
                        Instantiate(itsEcho, itsTransform.position, Quaternion.identity);
                        Instantiate(itsStar, itsTransform.position, Quaternion.identity);
			// Destroy takes effect at the end of the frame; status 2 above is already set when
			// OnDestroy reports.
			Destroy(gameObject);
		}
	}



	/// <summary>
	/// OnParticleCollision - パーティクルとの衝突時の処理
	/// </summary>
	public virtual void OnParticleCollision(GameObject other)
	{
		//　体力を1減らす。
		itsLife--;
	}



	/// <summary>
	/// OnTriggerEnter - 物体との接触時の処理
	/// </summary>
	public virtual IEnumerator  OnTriggerEnter(Collider other)
	{
		//　大砲のボディに接触した時はちょっと特殊な処理
		if (other.gameObject.name == "CannonBody")
		{
			//　「大砲相打ち」の処理。
			itsStatus = 1;
			//　自身の座標に相打ちパーティクルをそれぞれ生成して自壊する。
                        Instantiate(itsCrash, itsTransform.position, Quaternion.identity);
		}
		else
		{
			//　やられ敵キャラの破壊音を鳴らし、音が止まるまで少し待つ。
			gameObject.GetComponent<AudioSource>().Play();
			// Kept alive 0.2 s for the sound; status stays 0, so this exit is reported with 0.
			yield return new WaitForSeconds(0.2f);
		}
		//　やられ敵キャラを自壊する。
		Destroy(gameObject);
	}



	/// <summary>
	/// OnDestroy - 消失時の処理
	/// </summary>
	public virtual void OnDestroy()
	{
		//　GameScoreCounterのインスタンスが未定の時は・・・
		if (!itsGameScoreCounter)
		{
			//　GameWorldからGameScoreCounterのインスシタンスを獲得。
			itsGameScoreCounter = GameObject.FindWithTag("GameWorld").GetComponent<GameScoreCounter>();
		}
		//　GameScoreCounterに消失を通知。
		itsGameScoreCounter.EnemyDestroyd(itsLevel, itsTransform.position.y, itsStatus);
	}
}
