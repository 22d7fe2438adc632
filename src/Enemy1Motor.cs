using UnityEngine;

/// <summary>
/// 敵1の動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class Enemy1Motor : Enemy0mMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	/// <return>
	/// 最初の待ち時間
	/// </return>
	public override float EnemyStart()
	{
		//　最初の水平方向の移動速度は中央から外側に向かうように決定。
		itsHolizontalSpeed = 0.2f * Mathf.Sign(itsTransform.position.x);
		// First reversal after 0.5 s, then every 2 s; at x = 0 Sign gives 1, so it heads right.
		return 0.5f;
	}



	/// <summary>
	/// EnemyInterval - 定期実行するループ処理。
	/// </summary>
	/// <return>
	/// 次の待ち時間
	/// </return>
	public override float EnemyInterval()
	{
		//　待ち時間の後に、水平方向の移動速度は毎回逆転する。
		itsHolizontalSpeed *= -1;
		return 2;
	}
}
