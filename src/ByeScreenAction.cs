using UnityEngine;
using System.Collections;

/// <summary>
/// 終了画面に関する処理を担当するスクリプトクラス。
/// </summary>
[System.Serializable]
public class ByeScreenAction : MonoBehaviour
{
	/// <summary>
	/// itsMessageStyle - メッセージ用のGUIスタイル
	/// </summary>
	public GUIStyle itsMessageStyle;

	//┌─────┐
	//│内部使用項目 │
	//└─────┘

	// ゲームが終了状態かどうか。【初期値】false
	//   - true：終了状態、false：ゲーム中
	//   - これが true となると OnGUI の処理が始まり、終了メッセージを
	//     表示する。
	bool isOver;

	/// <summary> // GUI用の画像行列
	/// itsGuiMatrix - GUI用の画像行列
	/// </summary>
	Matrix4x4 itsGuiMatrix;



	/// <summary>
	/// Start - 開始処理。
	/// </summary>
	public virtual IEnumerator Start()
{
	// Meteor spawning stops first so nothing new appears during the closing sequence.
	GameObject.Find("MeteorGenerator").GetComponent<MeteorController>().StopMeteor();
	isOver = false;

	// Taken once here; later screen changes reach OnGUI only through ChangeGuiMatrix.
	itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);

	yield return new WaitForSeconds(0.8f);

	// Color is a struct, so it is read, given zero alpha and assigned back; changing the copy
	// alone would not reach the material.
	Color theColor = GameObject.Find("BackdropPlane").GetComponent<Renderer>().material.color;
	theColor.a = 0;
	GameObject.Find("BackdropPlane").GetComponent<Renderer>().material.color = theColor;

	GameObject.Find("Cannon").GetComponent<CannonMotor>().Withdrawal();

	yield return new WaitForSeconds(0.1f);

	GetComponent<Renderer>().enabled = false;

	yield return new WaitForSeconds(0.1f);

	//　エディタ上で動かしている時はゲーム終了時には終了項目の表示で処理を終わり
	//　ます。それ以外の時はゲーム終了時にアプリケーションを終了させます。
	if (Application.isEditor)
	{
		// Application.Quit is ignored in the editor, so there the OnGUI label is the visible
		// ending.
		isOver = true;
	}
	else
	{
		Application.Quit();
	}
}

	/// <summary>
	/// OnGUI - 画像最終描画時の処理
	/// </summary>
	public virtual void OnGUI()
	{
		//　画像の更新が行われた時に終了ラベルを表示。
		if (isOver == true)
		{
			//┌─────────────┐
			//│　おまじないだよ！ 　 　 　 　 　 　 　　│
			//└─────────────┘
			//　画面サイズが変わることがあるので、必要なら毎回更新。
			GUI.matrix = itsGuiMatrix;

			//　終了メッセージ。
			GUI.Label(
				new Rect(0, 0, 800, 600),
				"終了しました。ウインドウを閉じてください。",
				itsMessageStyle);
		}
	}
public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
{
	itsGuiMatrix = theGuiMatrix;
}
}
