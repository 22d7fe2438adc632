using UnityEngine;

/// <summary>
/// 敵3の動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class Enemy3Motor : Enemy0mMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	/// <return>
	/// 最初の待ち時間
	/// </return>
	public override float EnemyStart()
	{
		//　水平方向の移動速度はランダムに決定。
		itsHolizontalSpeed = 0.5f * Mathf.Sign(Random.Range(-1, 1));
		// Random.Range on ints gives -1 or 0 and Sign(0) is 1, so left or right at even odds.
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
		//　待ち時間の後に、水平方向の移動速度は中央方向に向かう方向に決定。
		var theX = itsTransform.position.x;
		// Inside ±20 the current heading is kept.
		if (Mathf.Abs(theX) > 20)
		{
			itsHolizontalSpeed = -0.5f * Mathf.Sign(theX);
		}
		return 1;
	}
}
