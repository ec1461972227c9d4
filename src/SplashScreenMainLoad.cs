using UnityEngine;

[System.Serializable]
public class SplashScreenMainLoad : MonoBehaviour//loads main menu after X seconds
{
	public string LevelToLoad;
	public float TimeTillLoad = 40;//time till main menu is loaded
	private float ctime;//current time place holder
	private float stime;//starting time place holder
	
	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public virtual void  Start (){
		stime = Time.time;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		ctime = Time.time;
		// The load is requested every frame once elapsed time exceeds TimeTillLoad, which is 40
		// seconds by default.
		if(!(ctime - stime <= TimeTillLoad)){
				Application.LoadLevel(LevelToLoad);
		}
	}
}
