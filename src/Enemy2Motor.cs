using UnityEngine;

/// <summary>
/// 敵2の動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class Enemy2Motor : Enemy0mMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	/// <return>
	/// 最初の待ち時間
	/// </return>
	public override float EnemyStart()
	{
		//　最初の水平方向の移動速度は外側から中央に向かうように決定。
		itsHolizontalSpeed = -Mathf.Sign(itsTransform.position.x);
		// Unit speed toward the centre; first reversal after a random 0.5 to 3.5 s, then every 3
		// s.
		return Random.Range(0.5f, 3.5f);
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
		return 3;
	}
}
