/*
 * Slides the object left and right from the "Horizontal" axis at a speed cached in Awake, stops it
 * once |x| reaches the range unless input points back toward x = 0, and freezes it while "Void" is
 * held.
 */
using UnityEngine;

/// <summary>
/// 大砲の動きに関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class CannonMotor : MonoBehaviour
{
	public float itsCannonMoveSpeed;
	public float itsCannonMoveRange;

	private Transform itsTransform;
	private Vector3 itsUnitSpeed;

	/// <summary>
	/// Awake - 起動時処理
	/// </summary>
	public virtual void Awake()
	{
		itsTransform = transform;
		itsUnitSpeed = Vector3.right * itsCannonMoveSpeed;
	}

	/// <summary>
	/// Update - フレーム毎の処理
	/// </summary>
	public virtual void Update()
	{
		var theHorizontal = 0f;
		var theX = 0f;


		//　ボタン入力で大砲を動かします。
		theHorizontal = Input.GetAxis("Horizontal");
		theX = itsTransform.position.x;

		// A negative product means input points toward the centre, so x = 25, range 20, input -1
		// gives -25 and still moves.
		if (Mathf.Sign(theHorizontal * theX) < 0 || !(Mathf.Abs(theX) >= itsCannonMoveRange))
		{
			if (Input.GetButton("Void") != true)
			{
				itsTransform.Translate(itsUnitSpeed * theHorizontal * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Withdrawal - 撤退
	/// </summary>
	public virtual void Withdrawal()
	{
		Destroy(gameObject);
	}
}
