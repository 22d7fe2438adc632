/*
 * Keeps the score, the invasion count and the crash count, and draws them along the bottom of the
 * screen. After the game ends it also draws the total and a perfect-game message. Enemy scripts
 * report each ending through EnemyDestroyd, and the game world controller's messages drive
 * GameStarted, GameEnded and CheckResult in that order. GameStarted and GameEnded notify the
 * RecordManager. CheckResult plays the clear sound and spawns both salute objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameScoreCounter : MonoBehaviour
{
public AudioClip itsClearSoundClip;
public float	itsClearSoundVolume;
public GameObject itsSaluteFire1;
public GameObject itsSaluteFire2;
public GUIStyle	itsInfoStyle;
public GUIStyle	itsAlartStyle;
public GUIStyle	itsResultStyle;
public GUIStyle	itsStatusStyle;

private GameObject itsRecordManager;
private int itsGameScore;
private int itsInvasionCount;
private int itsCrashCount;
private bool isGameEnded;
private bool isPerfect;

private Matrix4x4 itsGuiMatrix;

public virtual void Awake()
{
	itsRecordManager = GameObject.FindWithTag( "RecordManager" );
	itsGameScore = 0;
	itsInvasionCount = 0;
	itsCrashCount = 0;
	isGameEnded = false;
	isPerfect = false;
}

public virtual void Start ()
{
	itsGuiMatrix = ScreenManager.GetGuiMatrix( Vector2.zero, 1, 0 );
}

public virtual void OnGUI()
{
	GUI.matrix = itsGuiMatrix;

	GUI.Label( new Rect(  10, 576, 140,  22 ), "得点：" + itsGameScore, itsInfoStyle );

	// Any count above zero switches to the alert style.
	GUI.Label( new Rect( 150, 576, 110,  22 ), "侵入：" + itsInvasionCount, (0 >= itsInvasionCount) ? itsInfoStyle : itsAlartStyle );

	GUI.Label( new Rect( 260, 576, 100,  22 ), "衝突：" + itsCrashCount, (0 >= itsCrashCount) ? itsInfoStyle : itsAlartStyle );

	if( isGameEnded )
	{
		GUI.Label( new Rect( 200, 150, 400, 140 ), "総得点：" + itsGameScore, itsResultStyle );

		if( isPerfect )
		{
			GUI.Label( new Rect( 200, 310, 400, 140 ), "完全駆除成功！", itsStatusStyle );
		}	
	}
}

public virtual void EnemyDestroyd( int enemyLevel, float enemyDistance, int enemyStatus )
{
	switch( enemyStatus )
	{
	case 2:
		// A kill scores level times height times 10, rounded down: level 3 at y 4.25 adds
		// floor(127.5) = 127.
		itsGameScore = (int)( itsGameScore + Mathf.Floor( enemyLevel * enemyDistance * 10 ) );
		break;
	case 1:
		// A crash costs 100 per level but never takes the score below 0: 150 at level 2 becomes 0.
		itsGameScore = Mathf.Max( itsGameScore - (enemyLevel * 100), 0 );
		itsCrashCount++;
		break;
	// Status 0 and any other value count as an invasion.
	default:
		itsInvasionCount++;
		break;
	}
}

public virtual void GameStarted()
{
	itsRecordManager.SendMessage( "GameStart" );
}

public virtual void GameEnded()
{
	// A game with no invasions and no crashes gets a 10000 bonus before the final score is sent.
	if( itsInvasionCount +  itsCrashCount <1 )
	{
		itsGameScore += 10000;
	}	

	isGameEnded = true;

	itsRecordManager.SendMessage( "GameEnd", itsGameScore );
}

public virtual void CheckResult()
{
	if( itsInvasionCount + itsCrashCount < 1 )
	{
		isPerfect = true;
		GetComponent<AudioSource>().PlayOneShot( itsClearSoundClip, itsClearSoundVolume );

		StartCoroutine( StartSaluteFire() );
	}	
}

private IEnumerator StartSaluteFire()
{
	GameObject.Instantiate( itsSaluteFire1 );

	yield return new WaitForSeconds( 0.2f );

	GameObject.Instantiate( itsSaluteFire2 );
}

public virtual void ChangeGuiMatrix( Matrix4x4 theGuiMatrix )
{
	itsGuiMatrix = theGuiMatrix;
}
}
