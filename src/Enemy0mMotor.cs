using UnityEngine;
using System.Collections;

/// <summary>
/// やられ敵キャラ用スクリプトクラスの基底クラス
/// </summary>
[System.Serializable]
public class Enemy0mMotor : MonoBehaviour
{
	/// <summary> // 共通的なターゲットとするゲームオブジェクト
	/// static Enemy0mMotor.itsTarget - 共通的なターゲットとするゲームオブジェクト
	/// </summary>
	public static GameObject itsTarget;
	/// <summary> // 共通的なターゲットとするゲームオブジェクトの座標
	/// static Enemy0mMotor.itsTargetTransform - 共通的なターゲットとするゲームオブジェクトのパラメータ
	/// </summary>
	public static Transform itsTargetTransform;

	/// <summary> // このオブジェクトの座標
	/// itsTransform - このオブジェクトの座標
	/// </summary>
	protected Transform itsTransform;
	/// <summary> // 水平方向の移動速度
	/// itsHolizontalSpeed - 水平方向の移動速度
	/// </summary>
	protected float itsHolizontalSpeed;
	/// <summary> // 垂直方向の移動速度
	/// itsVerticalSpeed - 垂直方向の移動速度
	/// </summary>
	protected float itsVerticalSpeed;



	/// <summary>
	/// Start - 開始処理。
	/// </summary>
	public virtual IEnumerator Start()
	{
		var theWaitTime = 0f;


		//　共通的なターゲットは最初に見つかったオブジェクトとします。
		if (!itsTarget)
		{
			// Static and shared, so only the first enemy searches; once the player object is
			// destroyed, Unity's null check makes the next starter search again.
			itsTarget = GameObject.FindWithTag("Player");
			itsTargetTransform = itsTarget.transform;
		}

		//　初期パラメータ設定。
		itsTransform = transform;
		// Defaults are set before EnemyStart so subclasses can override them there.
		itsHolizontalSpeed = 0;
		itsVerticalSpeed = -1;

		//　開始時の待ち時間の長さを得る
		theWaitTime = EnemyStart();

		//　待ち時間が0より大きい時はループ処理
		if (theWaitTime > 0)
		{
			// A start wait of 0 or less ends here with no intervals; otherwise EnemyInterval
			// repeats until it returns 0 or less.
			yield return new WaitForSeconds(theWaitTime);
			//　待ち時間が0より大きい間はループ。
			while (0 < theWaitTime)
			{
				theWaitTime = EnemyInterval();
				if (theWaitTime > 0)
				{
					yield return new WaitForSeconds(theWaitTime);
				}
			}
		}
	}



	/// <summary>
	/// Update - フレーム毎の処理
	/// </summary>
	public virtual void Update()
	{
		//　移動処理
		itsTransform.Translate(new Vector3(itsHolizontalSpeed, itsVerticalSpeed, 0) * Time.deltaTime, Space.World);
	}



	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	/// <return>
	/// 最初の待ち時間。
	/// </return>
	public virtual float EnemyStart()
	{
		//　ダミー
		return -1;
	}



	/// <summary>
	/// EnemyInterval - 定期実行するループ処理。
	/// </summary>
	/// <return>
	/// 次の待ち時間。
	/// </return>
	public virtual float EnemyInterval()
	{
		//　ダミー
		return -1;
	}
}
