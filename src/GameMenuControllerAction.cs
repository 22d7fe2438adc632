/*
 * Shows the main menu. After a short delay it spawns three spheres and draws a signboard with
 * version text and sliders for backdrop opacity and audio volume. The player chooses by destroying
 * a sphere. Update maps the missing sphere to a result, and the Start coroutine then closes the
 * menu, removes the remaining spheres, spawns the matching screen and destroys itself. The
 * RecordManager gets MenuOpen and MenuClose messages around the choice.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameMenuControllerAction : MonoBehaviour
{
public GameObject itsQuitSphere;
public GameObject itsStartSphere;
public GameObject itsHelpSphere;
public GameObject itsByeScreen;
public GameObject itsGameWorldController;
public GameObject itsHelpScreen;
public Texture itsSignBoardPicture;
public Texture itsBackdropOffPicture;
public Texture itsBackdropOnPicture;
public Texture itsVolumeOffPicture;
public Texture itsVolumeOnPicture;
public TextAsset	itsVersionText;
public GUIStyle	itsVersionStyle;
public GUIStyle	itsSliderAreaStyle;
public GUIStyle	itsSliderThumbStyle;

private GameObject itsQuitSphereInstance;
private GameObject itsStartSphereInstance;
private GameObject itsHelpSphereInstance;
private GameObject	itsRecordManager;
private GameObject	itsBackdropPlane;
/// <summary>
/// 1 means quit, 2 start and 3 help; any value below 1 means no choice yet.
/// </summary>
private int itsMenuResult;
private bool isMenuPresent;

private Matrix4x4 itsGuiMatrix;

public virtual void Awake()
{
	isMenuPresent = false;
}

public virtual System.Collections.IEnumerator Start()
{
	itsRecordManager = GameObject.FindWithTag( "RecordManager" );
	itsBackdropPlane = GameObject.Find( "BackdropPlane" );

	itsGuiMatrix = ScreenManager.GetGuiMatrix( Vector2.zero, 1, 0 );
	
	yield return new WaitForSeconds( 0.5f );

	GetComponent<AudioSource>().Play();

	itsQuitSphereInstance  = GameObject.Instantiate( itsQuitSphere );	// Quit.
	itsStartSphereInstance = GameObject.Instantiate( itsStartSphere ); 	// Start.
	itsHelpSphereInstance  = GameObject.Instantiate( itsHelpSphere );	// Help.

	yield return new WaitForSeconds( 0.1f );
	
	isMenuPresent = true;

	itsRecordManager.SendMessage( "MenuOpen" );

	yield return null;
	
	// During the earlier waits the sphere fields were still null, so Update already set a result.
	// Resetting it here makes the loop wait for a real choice.
	itsMenuResult = 0;

	while( itsMenuResult < 1 )
	{
		yield return null;
	}
	
	yield return new WaitForSeconds( 0.1f );
	
	itsRecordManager.SendMessage( "MenuClose" );

	isMenuPresent = false;

	yield return new WaitForSeconds( 0.1f );
	
	if( itsQuitSphereInstance )
	{
		Destroy( itsQuitSphereInstance );
	}	

	if( itsStartSphereInstance )
	{
		Destroy( itsStartSphereInstance );
	}	

	if( itsHelpSphereInstance )
	{
		Destroy( itsHelpSphereInstance );
	}	

	yield return new WaitForSeconds( 0.1f );

	switch( itsMenuResult )
	{
	case 1:
		Instantiate( itsByeScreen );
		break;
	case 2:
		Instantiate( itsGameWorldController );
		break;
	case 3:
		Instantiate( itsHelpScreen );
		break;
	}
	
	Destroy( this.gameObject );
}

public virtual void Update ()
{
	if( itsMenuResult < 1 )
	{
		// When several spheres vanish in the same frame, Start wins over Help, and Help wins over
		// Quit.
		if( !itsStartSphereInstance )
		{
			itsMenuResult = 2;
		}
		else if( !itsHelpSphereInstance )
		{
			itsMenuResult = 3;
		}
		else if( !itsQuitSphereInstance )
		{
			itsMenuResult = 1;
		}
	}
}

public virtual void OnGUI()
{
	if( isMenuPresent )
	{
		GUI.matrix = itsGuiMatrix;

		GUI.BeginGroup( new Rect( 20, 20, 120, 210), itsSignBoardPicture );

		GUI.Label( new Rect( 10, 38, 100, 20 ), itsVersionText.text, itsVersionStyle );

		// The backdrop slider reads and writes the material's alpha directly. The new value is
		// saved under BackdropIntensity only when the slider moves.
		var	theBackdropIntensity = itsBackdropPlane.GetComponent<Renderer>().material.color.a;
		var	theBackdropIntensityNew = GUI.HorizontalSlider( new Rect( 27, 150, 80, 20 ), theBackdropIntensity, 0, 1, itsSliderAreaStyle, itsSliderThumbStyle );

		if( theBackdropIntensityNew != theBackdropIntensity )
		{
			var theBackdropColor = itsBackdropPlane.GetComponent<Renderer>().material.color;

			theBackdropColor.a = theBackdropIntensityNew;

			itsBackdropPlane.GetComponent<Renderer>().material.color = theBackdropColor;

			PlayerPrefs.SetFloat( "BackdropIntensity", theBackdropIntensityNew );
		}	
		
		// At 0.01 or less the off icon is shown, so a slider dragged almost to zero still reads as
		// off.
		if( 0.01f >= theBackdropIntensityNew )
		{
			GUI.DrawTexture( new Rect(   5, 146, 20, 20 ), itsBackdropOffPicture );
		}	
		else
		{
			GUI.DrawTexture( new Rect(   5, 146, 20, 20 ), itsBackdropOnPicture );
		}	

		var	theAudioVolume = AudioListener.volume;			
		// Volume works the same way on the global AudioListener volume and is saved as
		// AudioVolumeLevel.
		var	theAudioVolumeNew = GUI.HorizontalSlider( new Rect( 27, 180, 80, 20 ), theAudioVolume, 0, 1, itsSliderAreaStyle, itsSliderThumbStyle );

		if( theAudioVolumeNew != theAudioVolume )
		{
			AudioListener.volume = theAudioVolumeNew;
			
			PlayerPrefs.SetFloat( "AudioVolumeLevel", theAudioVolumeNew );
		}

		if( 0.01f >= theAudioVolumeNew )
		{
			GUI.DrawTexture( new Rect(   5, 176, 20, 20 ), itsVolumeOffPicture );
		}	
		else
		{
			GUI.DrawTexture( new Rect(   5, 176, 20, 20 ), itsVolumeOnPicture );
		}	

		GUI.EndGroup();
	}
}

/// <summary>
/// Lets a caller replace the matrix that OnGUI applies. Start sets the first one.
/// </summary>
public virtual void ChangeGuiMatrix( Matrix4x4 theGuiMatrix )
{
	itsGuiMatrix = theGuiMatrix;
}
}
