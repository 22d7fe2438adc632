using UnityEngine;

/// <summary>
/// 大砲の撃ち方に関する処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class CannonEmitterControl : MonoBehaviour
{
	/// <summary>
	/// itsMaximumPower -  ビームの最大の出力
	/// </summary>
	public float itsMaximumPower;



	/// <summary>
	/// itsEmission - ビームの放射個数
	/// </summary>
	public int itsEmission;



	/// <summary>
	/// itsInfoStyle - 情報表示用スタイル（通常）
	/// </summary>
	public GUIStyle itsInfoStyle;

	/// <summary>
	/// itsInfoMdStyle - 情報表示用スタイル（警告）
	/// </summary>
	public GUIStyle itsInfoMdStyle;

	/// <summary>
	/// itsInfoLoStyle - 情報表示用スタイル（危険）
	/// </summary>
	public GUIStyle itsInfoLoStyle;



	//┌─────┐
	//│内部使用項目 │
	//└─────┘

	// パーティクル・エミッター
	ParticleEmitter itsEmitter;

	// オーディオ・ソース。
	AudioSource itsAudio;

	// 現在のビーム出力。
	float itsCurrentPower;

	// ビームがアクティブになっている時には TRUE、それ以外は FALSE。
	bool isBeamActive;

	/// <summary> // GUI用の画像行列
	/// itsGuiMatrix - GUI用の画像行列
	/// </summary>
	Matrix4x4 itsGuiMatrix;



	/// <summary>
	/// Awake - 起動時処理をします。
	/// </summary>
	public virtual void  Awake()
{

	//　自身にアタッチされてるパーティクル・エミッターとオーデオ・ソースを取得。
	itsEmitter = gameObject.GetComponent<ParticleEmitter>();
	itsAudio = gameObject.GetComponent<AudioSource>();

	//　最大の出力でスタートする。
	itsCurrentPower = itsMaximumPower;

}



	/// <summary>
	/// Start - 実行開始時の処理をします。
	/// </summary>
	public virtual void  Start()
{
	//　GUI用画像行列を得る
	itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
}



	/// <summary>
	/// Update - 毎フレーム毎の処理
	/// </summary>
	public virtual void  Update()
{

	// Holding Void cancels the beam even while Fire is held; releasing Fire always stops it.
	if (Input.GetButton("Fire") == true)
	{
		if (Input.GetButton("Void") == true)
		{
			if (isBeamActive == true)
			{
				isBeamActive = false;
				itsAudio.Stop();
			}
		}
		else if (isBeamActive == false)
		{
			isBeamActive = true;
			itsAudio.Play();
		}
	}
	else if (isBeamActive == true)
	{
		isBeamActive = false;
		itsAudio.Stop();	
	}

	if (isBeamActive == true)
	{
		// Drains 5 per second while firing and refills 10 per second otherwise.
		itsCurrentPower -= 5 * Time.deltaTime;
	}
	else
	{
		itsCurrentPower += 10 * Time.deltaTime;
	}
	// The floor of 1 keeps minEnergy positive: at power 1 it is 0.004, and at 100 maxEnergy is
	// 0.804.
	itsCurrentPower = Mathf.Clamp(itsCurrentPower, 1, itsMaximumPower);

	//　ビームがアクティブなら・・・
	if (isBeamActive == true)
	{
		//　出力値に応じて、パーティクルの持つエネルギ値を見直す。
		itsEmitter.maxEnergy = (itsCurrentPower + 0.5f) * 0.008f;
		// The emit count rounds itsEmission × deltaTime, e.g. 600 × 0.016 = 9.6 gives 10; small
		// products round to 0 and that frame emits nothing.
		itsEmitter.minEnergy = (itsCurrentPower - 0.5f) * 0.008f;

		//　個数と時間に応じたの個数のパーティクルを放射する。
		itsEmitter.Emit(Mathf.RoundToInt(itsEmission * Time.deltaTime));

	}
}

	/// <summary>
	/// OnGUI - 画像最終描画時の処理
	/// </summary>
	public virtual void  OnGUI()
{

	GUIStyle theInfoStyle = null;

	// Above 100 normal, above 50 warning, otherwise low; with itsMaximumPower at 100 or less the
	// normal style never shows.
	if (100 < itsCurrentPower)
	{
		theInfoStyle = itsInfoStyle;

	}
	else if (50 < itsCurrentPower)
	{
		theInfoStyle = itsInfoMdStyle;

	}
	else
	{
		theInfoStyle = itsInfoLoStyle;

	}


	GUI.matrix = itsGuiMatrix;
	GUI.Label(
			  new Rect(639, 576, 120, 22),
			"ビーム出力：",
			theInfoStyle);
	// The floored value is shown, so 50.7 reads 50 while still in the warning style.
	GUI.Label(
			  new Rect(760, 576, 30, 22),
			Mathf.Floor(itsCurrentPower).ToString(),
			theInfoStyle);

}




	/// <summary>
	/// ChangeGuiMatrix - GUI用の画像行列を変更。
	/// </summary>
	/// <param name='theGuiMatrix'>
	/// The gui matrix. - GUI用の画像行列
	/// </param>
public virtual void  ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
{
	itsGuiMatrix = theGuiMatrix;
}
}
