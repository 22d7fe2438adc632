using UnityEngine;

/// <summary>
/// 敵5aの動き。
/// </summary>
[System.Serializable]
public class Enemy5aMotor : Enemy0mMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	/// <return>
	/// 最初の待ち時間
	/// </return>
	public override float EnemyStart()
	{
		//　最初の水平方向の移動速度は、自身の右側がゲームオブジェクトかどうかを
		// レーザーを飛ばして反射距離を計って判定して決める。
		itsHolizontalSpeed = Physics.Raycast(itsTransform.position, Vector3.right, 40) ? -1 : 1;
		// A collider within 40 units to the right starts it leftward, else rightward; reversals
		// come every 3 s after a 0.5 s first leg.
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
		return 3;
	}
}
