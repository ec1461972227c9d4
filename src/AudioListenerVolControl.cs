/*
 * At Start this restores the global listener volume from the PlayerPrefs key made of the current
 * player name plus "CurrentVol", and keeps the existing volume when that key is absent.
 */
using UnityEngine;

[System.Serializable]
public class AudioListenerVolControl : MonoBehaviour {
	
	private AudioListener thisAudioListener;
	private string CurrentPlayer;
	
	public virtual void  Start (){
		thisAudioListener =(AudioListener) gameObject.GetComponent(typeof(AudioListener));
		
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer","");
		// AudioListener.volume is static, so this sets the master volume for all audio and not
		// only for this listener.
		AudioListener.volume = PlayerPrefs.GetFloat(CurrentPlayer + "CurrentVol", AudioListener.volume);
		
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  Main (){}
}
