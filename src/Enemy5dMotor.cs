using UnityEngine;

/// <summary>
/// 敵5dの動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class Enemy5dMotor : Enemy0sMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	public override void EnemyStart()
	{
		// 垂直方向のスピードを決める。
		itsVerticalSpeed = -1.2f;
	}

	/// <summary>
	/// EnemyUpdate - フレーム毎に更新される処理
	/// </summary>
	public override void EnemyUpdate()
	{
		// （あまり賢くない）誘導
		if (itsHolizontalSpeed == 0)
		{
			// 水平方向の移動率は自分からターゲットに向かう方位角・横位置の割合に比例
			itsHolizontalSpeed = (itsTargetTransform.position.x - itsTransform.position.x) * -1.1f;
			// Same rule as 5c with spin doubled: a speed of -5.5 gives -3960 degrees per second.
			itsSpinSpeed = 720 * itsHolizontalSpeed;			// 左右で回転方向が違う。速度２倍。
		}
		else if (Mathf.Abs(itsTransform.position.x) > 21)
		{
			// 0.01 keeps the sign and stays nonzero, so the recompute above does not fire again.
			itsHolizontalSpeed = Mathf.Sign(itsHolizontalSpeed) * 0.01f;	// 画面の端あたりへ誘導
		}
		else
		{
			itsHolizontalSpeed *= 0.995f;	// 横方向の移動率は徐々に減少
		}
	}
}
