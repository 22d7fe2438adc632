using UnityEngine;

/// <summary>
/// 敵4の動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class Enemy4Motor : Enemy0mMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	/// <return>
	/// 最初の待ち時間
	/// </return>
	public override float EnemyStart()
	{
		//　最初の水平方向の移動速度はランダムに決定。
		itsHolizontalSpeed = 0.3f * Mathf.Sign(Random.Range(-1, 1));
		// Integer Random.Range yields -1 or 0, and Sign(0) is 1, giving left or right at even
		// odds.
		return 1;
	}



	/// <summary>
	/// EnemyInterval - 定期実行するループ処理。
	/// </summary>
	/// <return>
	/// 次の待ち時間
	/// </return>
	public override float EnemyInterval()
	{
		//　待ち時間の後に、水平方向の移動速度は自分からターゲットに向かう方向
		//　に決定。
		itsHolizontalSpeed = 0.3f * Mathf.Sign(itsTargetTransform.position.x - itsTransform.position.x);
		// Re-aimed at the player's x every 2 s.
		return 2;
	}
}
