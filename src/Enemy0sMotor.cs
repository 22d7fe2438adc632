using UnityEngine;

/// <summary>
/// 出現敵キャラ用スクリプトクラスの基底クラス
/// </summary>
[System.Serializable]
public class Enemy0sMotor : MonoBehaviour
{
	/// <summary> // 共通的なターゲットとするゲームオブジェクト
	/// static Enemy0sMotor.itsTarget - 共通的なターゲットとするゲームオブジェクト
	/// </summary>
	public static GameObject itsTarget;
	/// <summary> // 共通的なターゲットとするゲームオブジェクトの座標
	/// static Enemy0sMotor.itsTargetTransform - 共通的なターゲットとするゲームオブジェクトのパラメータ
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
	/// <summary> // 回転速度
	/// itsSpinSpeed - 回転速度
	/// </summary>
	protected float itsSpinSpeed;



	/// <summary>
	/// Start - 開始処理。
	/// </summary>
	public virtual void Start()
	{
		//　共通的なターゲットは最初に見つかったオブジェクトとします。
		if (!itsTarget)
		{
			// Separate from Enemy0mMotor's static target; this class looks up its own copy once.
			itsTarget = GameObject.FindWithTag("Player");
			itsTargetTransform = itsTarget.transform;
		}

		//　初期パラメータ設定。
		itsTransform = transform;
		itsHolizontalSpeed = 0;
		itsVerticalSpeed = -1;
		itsSpinSpeed = 0;

		// Must follow the defaults above, or subclass speeds set in EnemyStart would be
		// overwritten.
		EnemyStart();
	}



	/// <summary>
	/// Update - フレーム毎の処理
	/// </summary>
	public virtual void Update()
	{
		// While parented the object rides with its parent; neither EnemyUpdate nor its own
		// movement runs.
		if (!transform.parent)
		{
			// Runs before the move so speed changes apply this frame.
			EnemyUpdate();

			//　移動処理
			itsTransform.Translate(new Vector3(itsHolizontalSpeed, itsVerticalSpeed, 0) * Time.deltaTime, Space.World);

			//　回転処理
			itsTransform.Rotate(Vector3.forward * Time.deltaTime * itsSpinSpeed);
		}
	}

	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	public virtual void EnemyStart()
	{
		//　ダミー
	}



	/// <summary>
	/// EnemyUpdate - フレーム毎に更新される処理
	/// </summary>
	public virtual void EnemyUpdate()
	{
		//　ダミー
	}
}
