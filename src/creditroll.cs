using UnityEngine;

/// <summary>
/// Credits move.
/// </summary>
[System.Serializable]
public class creditroll : MonoBehaviour {
	/// <summary>
	/// The amountto move.
	/// </summary>
	public float amounttomove;//amount to move the credits
	/// <summary>
	/// The time to start fade.
	/// </summary>
	public float TimeToStartFade;// time to start fading...
	/// <summary>
	/// The fade amount.
	/// </summary>
	public float FadeAmount; // fade speed
	/// <summary>
	/// The current audio listener.
	/// </summary>
	public AudioListener CurrentAudioListener;//current audio listener, to stop music
	/// <summary>
	/// The main menu.
	/// </summary>
	public string MainMenu;//level to load
	/// <summary>
	/// The music object.
	/// </summary>
	public GameObject MusicObject;//game object of music to remove
	private float ctime;//current time
	private float stime;//start time
	
	// Use this for initialization
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start () 
	{
		// The name must match the music clone exactly for it to be found and removed.
		string MusicObjectName = "ComicMusic(Clone)";
		stime = Time.time;
		//this is for when you leave the game, remove the music object so we don't have two or more music objects playing
		if(GameObject.Find(MusicObjectName))
		{
			Destroy(GameObject.Find(MusicObjectName));
		}
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void Update () 
	{
		// Moves along the credits' own up, in local space.
		transform.Translate(Vector3.up * Time.deltaTime * amounttomove);
		ctime = Time.time;
		if(!(ctime - stime <= TimeToStartFade))
		{
			// Volume drops by FadeAmount every frame. From 1.0 with 0.01, it reaches the threshold
			// after about 100 frames.
			CurrentAudioListener.audio.volume = CurrentAudioListener.audio.volume - FadeAmount;
			if(CurrentAudioListener.audio.volume < 0.0005f)
			{
				Destroy(MusicObject);
				Application.LoadLevel(MainMenu);
			}
		}
	}
}
