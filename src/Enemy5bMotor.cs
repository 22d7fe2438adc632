using UnityEngine;
using System.Collections;

/// <summary>
/// 敵5bの動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class Enemy5bMotor : Enemy0sMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	public override void EnemyStart()
	{
		itsHolizontalSpeed = Mathf.Sign(itsTransform.position.x);
		StartCoroutine(MoveSequence());
	}

	/// <summary>
	/// MoveSequence - 横移動
	/// </summary>
	public virtual IEnumerator MoveSequence()
	{
		// The first leg is half the later ones, so the zig-zag centres on the start x.
		yield return new WaitForSeconds(0.25f);

		while (true)
		{
			itsHolizontalSpeed *= -1;
			yield return new WaitForSeconds(0.5f);
		}
	}
}
