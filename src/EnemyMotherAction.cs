using UnityEngine;
using System.Collections;

/// <summary>
/// 出現敵キャラランダム出現処理を担当するスクリプトクラス
/// </summary>
[System.Serializable]
public class EnemyMotherAction : MonoBehaviour
{
	/// <summary> // 出現する敵種類1（上から5番目）
	/// itsEnemy1 - 出現する敵種類1（上から5番目）
	/// </summary>
	public GameObject itsEnemy1;



	/// <summary> // 出現する敵種類2（上から４番目）
	/// itsEnemy2 - 出現する敵種類2（上から４番目）
	/// </summary>
	public GameObject itsEnemy2;



	/// <summary> // 出現する敵種類3（上から３番目）
	/// itsEnemy3 - 出現する敵種類3（上から３番目）
	/// </summary>
	public GameObject itsEnemy3;



	/// <summary> // 出現する敵種類4（上から２番目）
	/// itsEnemy4 - 出現する敵種類4（上から２番目）
	/// </summary>
	public GameObject itsEnemy4;



	/// <summary> // 出現する敵種類5（上から１番目）
	/// itsEnemy5 - 出現する敵種類5（上から１番目）
	/// </summary>
	public GameObject itsEnemy5;



	/// <summary> // ランダム出現の期間の時間
	/// itsPeriodTime - ランダム出現の期間の時間
	/// </summary>
	public int itsPeriodTime;



	/// <summary>
	/// Start - 開始処理。
	/// </summary>
	public virtual IEnumerator Start()
{
	int thePeriodCounter = 0;
	int theLoopCounter = 0;

	//　出現する敵を格納するための配列
	GameObject[] theEnemy = new GameObject[4];

	//　出現する敵のインデックス
	int theEnemyIndex = 0;

	//　出現する敵の座標
	Vector3 thePosition = new Vector3();

	//　二体出現させる際の中央の座標、両者と中央までの距離
	float theCenterX = 0;
	float theDifferenceX = 0;


	//　出現させる敵を配列にセット。
	theEnemy[0] = itsEnemy1;
	// Only four slots; itsEnemy5 is kept for the final pair.
	theEnemy[1] = itsEnemy2;
	theEnemy[2] = itsEnemy3;
	// The index is the floor of a float in [0, period + 0.9]: period 0 gives only slot 0; period 3
	// gives slots 0 to 2 about 25.6% each and slot 3 about 23%.
	theEnemy[3] = itsEnemy4;

	//　いきなり沸かない。
	yield return new WaitForSeconds(2);


	//　期間が1から4に続く間・・・
	for (thePeriodCounter = 0; thePeriodCounter < theEnemy.Length; thePeriodCounter++)
	{
		//　期間の残り時間の間・・・
		for (theLoopCounter = 0; theLoopCounter < itsPeriodTime; theLoopCounter++)
		{
			//　「1/経過期間数+1」の確率ですべての種類の敵を、「比重/経過期間数+1」の確率で上の方の種類の敵を出現させる。
			theEnemyIndex = (int)Mathf.Floor(Random.Range(0, thePeriodCounter + 0.9f));

			//　敵の座標は左右の間ランダム。
			thePosition = new Vector3(Random.Range(-19, 19), 30.2f, 0);

			//　敵を出現させる。
                        Instantiate(theEnemy[theEnemyIndex], thePosition, Quaternion.identity);

			//　少し待つ。
			yield return new WaitForSeconds(1);

		}
	}

	//　最終的な敵を出現させる前に少し待つ。
	yield return new WaitForSeconds(10);


	//　中央の座標、両者と中央までの距離をランダムに決める。
	theCenterX = Random.Range(-10, 10);
	// An integer centre from -10 to 9 plus a float gap of 3.6 to 9.6, so the pair lands between
	// -19.6 and 18.6.
	theDifferenceX = Random.Range(3.6f, 9.6f);

	//　最終形態の敵を二体出現させる座標を決める。
	thePosition = new Vector3(theCenterX - theDifferenceX, 31.5f, 0);
        	Instantiate(itsEnemy5, thePosition, Quaternion.identity);
	thePosition = new Vector3(theCenterX + theDifferenceX, 31.5f, 0);
        	Instantiate(itsEnemy5, thePosition, Quaternion.identity);
	// The spawner goes 1 s later, which also ends this coroutine.
	Destroy(this.gameObject, 1);
}
}
