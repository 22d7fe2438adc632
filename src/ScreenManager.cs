/*
 * Each frame, fits an 800 by 600 GUI layout to the screen at one scale, centred, and sends that
 * matrix to each found object's ChangeGuiMatrix; objects lacking that method are skipped.
 */
using UnityEngine;

/// <summary>
/// 800 x 600 の GUI レイアウトを現在の画面サイズに合わせる GUI 用の画像行列を作り、各オブジェクトに渡すスクリプトクラス
/// </summary>
public class ScreenManager : MonoBehaviour
{
	/// <summary>
	/// GetGuiMatrix - GUI用の画像行列を得る（オフセット、z 軸回りの角度、拡大率）
	/// </summary>
	public static Matrix4x4 GetGuiMatrix(Vector2 theOffset, float theScale, float theAngle)
	{
		return Matrix4x4.TRS(theOffset, Quaternion.Euler(0, 0, theAngle), new Vector3(theScale, theScale, 1));
	}

	/// <summary>
	/// Update - フレーム毎に、レイアウトを一つの拡大率で画面の中央に収める行列を全アクティブオブジェクトへ送る
	/// </summary>
	public virtual void Update()
	{
		// For a 1600x900 screen: scale min(2, 1.5) = 1.5, layout 1200x900, offset (200, 0).
		var theScale = Mathf.Min(Screen.width / 800f, Screen.height / 600f);
		var theOffset = new Vector2((Screen.width - 800 * theScale) / 2, (Screen.height - 600 * theScale) / 2);
		var theGuiMatrix = GetGuiMatrix(theOffset, theScale, 0);

		foreach (GameObject theObject in Object.FindObjectsOfType(typeof(GameObject)))
		{
			theObject.SendMessage("ChangeGuiMatrix", theGuiMatrix, SendMessageOptions.DontRequireReceiver);
		}
	}
}
