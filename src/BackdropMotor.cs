using UnityEngine;

/// <summary>
/// バックドロップのスクロール処理を担当するスクリプトのクラス
/// </summary>
[System.Serializable]
public class BackdropMotor : MonoBehaviour
{
//　面にアタッチしておいてください。



    /// <summary> // 一回りに要する時間（秒）
    /// itsRepeatTime - 一回りに要する時間（秒）
    /// </summary>
    public float itsRepeatTime;



    /// <summary> // PlaneToSquare
    /// itsPlaneToSquare - PlaneToSquare.
    /// </summary>
    PlaneToSquare itsPlaneToSquare;



    /// <summary> // オフセット
    /// itsOffset -  オフセット
    /// </summary>
    float itsOffset;



    /// <summary>
    /// Start - 開始時の処理
    /// </summary>
    public virtual void  Start()
{
	itsPlaneToSquare = gameObject.GetComponent<PlaneToSquare>();
	// Random start phase in [0, 1] so several planes need not scroll in step.
	itsOffset = UnityEngine.Random.Range(0, 1.0f);
}



    /// <summary>
    /// Update - フレーム毎の処理
    /// </summary>
    public virtual void  Update()
{
	// The V origin sweeps from 0.55 down toward 0.05 once per itsRepeatTime; a phase of 1.25 wraps
	// to 0.25, giving 0.425.
	itsPlaneToSquare.SetUV(new Rect(0, 0.55f - (Time.time / itsRepeatTime + itsOffset) % 1 * 0.5f, 1, 0.375f), 0);
}
}
