using UnityEngine;
using System.Collections;

/// <summary>
/// 敵5xの動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class Enemy5xMotor : Enemy0sMotor
{
	/// <summary>
	/// EnemyStart - 開始時の処理
	/// </summary>
	public override void EnemyStart()
	{
		// 垂直方向のスピードを 3 か 4 でランダムに決める。
		itsVerticalSpeed = Random.Range(3, 5);

		// あらかじめ +1 or -1 を計算。
		var theDirection = (int)Mathf.Sign(itsTargetTransform.position.x - itsTransform.position.x);

		// 左右方向に 1.8〜3.8 の範囲でランダムに決まった値をターゲットに向かう向きになるように、かつ少し中心に戻るように移動スピードを決める。
		itsHolizontalSpeed = Random.Range(1.8f, 3.8f) * theDirection - itsTransform.position.x * 0.1f;

		// 左右の向きで回転方向を変化させる。
		itsSpinSpeed = -360 * theDirection;

		// 0.6 秒後に奥行きを0.5 奥に移動する。
		StartCoroutine(DepthMoveSequence());
	}

	/// <summary>
	/// DepthMoveSequence - 画面奥方向へ移動
	/// </summary>
	public virtual IEnumerator DepthMoveSequence()
	{
		// Runs once: after 0.6 s z drops by 0.5 and the coroutine ends. Vertical speed starts at 3
		// or 4 and falls 0.05 per frame, so a start of 3 turns downward after 60 frames.
		yield return new WaitForSeconds(0.6f);
		// 奥行き方向に 0.5 移動する。
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f);
	}

	/// <summary>
	/// EnemyUpdate - フレーム毎に更新される処理
	/// </summary>
	public override void EnemyUpdate()
	{
		//　画面上に出現してからしばらくして、加速
		itsVerticalSpeed -= 0.05f;
	}
}
