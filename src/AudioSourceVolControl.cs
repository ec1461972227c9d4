/*
 * At Start this mutes the AudioSource on this object when the current player's "MusicOnOff"
 * preference equals 1.
 */
using UnityEngine;

[System.Serializable]
public class AudioSourceVolControl : MonoBehaviour {
	
	private AudioSource thisAudioSource;
	private int MusicOnOff;
	private string CurrentPlayer;
	
	public virtual void  Start (){
		thisAudioSource =(AudioSource) gameObject.GetComponent(typeof(AudioSource));
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer","");
		// A missing key reads as 0, which leaves the volume as it was.
		MusicOnOff = PlayerPrefs.GetInt(CurrentPlayer + "MusicOnOff", 0);
		if (MusicOnOff==1){
			// Nothing here raises the volume again, and any value other than 1 leaves it
			// untouched.
			thisAudioSource.volume=0;
		}
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  Main (){}
}
