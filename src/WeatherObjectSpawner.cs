using UnityEngine;

[System.Serializable]
/// <summary>
/// This script spawns game objects.
/// </summary>
public class WeatherObjectSpawner : MonoBehaviour//Spawns Objects at spawn points using waypoint script
{
	/// <summary>
	/// WeatherObject, NumToSpawn, SpawnAtStartup, AtOneTime, RndSpawnTime, SpawnTime and
	/// MaxTimeOnRnd are read by the same index, so each needs at least as many entries as
	/// WeatherObject.
	/// </summary>
	public GameObject[] WeatherObject; // weather objects to spawn
	public GameObject[] SpawnPoints; // spawnpoints, has the waypoint systems to use
	public int[] NumToSpawn;//how many to spawn (0 is infinate)
	public bool[] SpawnAtStartup;//when starting the level, true for spawns immediately at startup
	public int[] AtOneTime;//how many at a time
	public bool[] RndSpawnTime;//random spawn times (y/n)
	public float[] SpawnTime;//time to spawn an item (this can also be the minimum to use with random spawning)
	public float[] MaxTimeOnRnd;//maximum random number (only needed if random is true)
	
	private int[] WeatherTotalCount;//total number of objects that have been spawned (used for NumToSpawn)
	private float[] stime;//starting time place holder
	private float[] spwntime;//spawn times for each object
	private bool[] weatherneeded;//is more weather needed
	private bool[] timeSet;//has the spawn timer been set
	private float ctime;//current time place holder
	private Vector3 cstartPos;//the position of the spawn point that has been chosen
	private GameObject cSpawnWPSystem;//the waypoint system to set on the waypoint follow script
	
	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public virtual void  Start (){
		// Every per-weather state array is sized from WeatherObject, so the number of weather
		// types is fixed when Start runs.
		WeatherTotalCount = new int[WeatherObject.Length];
		stime = new float[WeatherObject.Length];
		spwntime = new float[WeatherObject.Length];
		weatherneeded = new bool[WeatherObject.Length];
		timeSet =  new bool[WeatherObject.Length];
		
		for(int I = 0; I < timeSet.Length; I++){
			timeSet[I] = false;
			if(SpawnAtStartup[I] && CheckWeatherNumber(I)) SpawnWeather(I);
		}
	}
		
	/// <summary>
	/// Gets the spawn time.
	/// </summary>
	/// <param name='EnNum' type=int>
	/// En number.
	/// </param>
	public virtual void  GetSpawnTime ( int EnNum  ){
		// The interval is measured from when it is rolled, not from the last spawn.
		stime[EnNum] = Time.time;
		// With SpawnTime 2 and MaxTimeOnRnd 5, the float range gives an interval anywhere from 2
		// to 5 seconds.
		if(RndSpawnTime[EnNum])
			spwntime[EnNum] = Random.Range(SpawnTime[EnNum],MaxTimeOnRnd[EnNum]); 
		else 
			spwntime[EnNum] = SpawnTime[EnNum];
		
		timeSet[EnNum] = true;
	}
	
	/// <summary>
	/// Checks the timer.
	/// </summary>
	/// <returns type=bool> <c>true</c>, if timer was checked, <c>false</c> otherwise.</returns>
	/// <param name='EnNum' type=int>
	/// En number.
	/// </param>
	public virtual bool  CheckTimer ( int EnNum  ){
		// A spawn is due only once elapsed time is strictly greater than the interval. With stime
		// 10 and spwntime 3, that means after 13 seconds.
		return !(ctime - stime[EnNum] <= spwntime[EnNum]);
	}
	
	/// <summary>
	/// Checks the weather number (is more of this item needed in the scene).
	/// </summary>
	/// <returns type=bool> <c>true</c>, if weather number was checked, <c>false</c> otherwise.</returns>
	/// <param name='WeatherNumber' type=int>
	/// Weather number.
	/// </param>
	public virtual bool  CheckWeatherNumber ( int WeatherNumber  ){
		GameObject[] weathers = null;
		// A NumToSpawn of 0 means no lifetime limit on this weather type.
		if((WeatherTotalCount[WeatherNumber] < NumToSpawn[WeatherNumber])||(NumToSpawn[WeatherNumber]==0)){
				// This counts every object in the scene with the prefab's tag, including ones this
				// spawner did not create.
				weathers = GameObject.FindGameObjectsWithTag(WeatherObject[WeatherNumber].tag);
				// An AtOneTime of 0 removes the cap on how many can exist at once.
				if(AtOneTime[WeatherNumber] > weathers.Length||AtOneTime[WeatherNumber] == 0 )
					return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the spawn information.
	/// </summary>
	public virtual void  GetSpawnInfo (){
		int RndArrNum = 0;
		if(SpawnPoints.Length>0){
			RndArrNum = Random.Range(0,SpawnPoints.Length);
		}
		// The index is clamped into 0 to Length-1 before the array is read.
		if ( RndArrNum > SpawnPoints.Length - 1 )
			RndArrNum = SpawnPoints.Length - 1;
		
		if ( RndArrNum < 0 )
			RndArrNum = 0;
		
		cSpawnWPSystem = SpawnPoints[RndArrNum];
		cstartPos = SpawnPoints[RndArrNum].transform.position;
	}
	
	/// <summary>
	/// Spawns the weather.
	/// </summary>
	/// <param name='WeatherIndex' type=int>
	/// Weather index.
	/// </param>
	public virtual void  SpawnWeather ( int WeatherIndex  ){
		GameObject cweather = null;
		WayPointFollow wpscript = null;
		GetSpawnInfo();
		// Spawned weather uses the spawner's own rotation, not the spawn point's rotation.
		cweather = (GameObject)Instantiate( WeatherObject[WeatherIndex],cstartPos,transform.rotation); 
		// The prefab must carry a WayPointFollow component, because its result is used without a
		// check.
		wpscript = (WayPointFollow)cweather.GetComponent(typeof(WayPointFollow));
		wpscript.WayPointSystemCurrent = cSpawnWPSystem;
		WeatherTotalCount[WeatherIndex]++;
		// Clearing the flag makes Update roll a fresh interval before the next spawn of this type.
		timeSet[WeatherIndex] = false;
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public virtual void  Update (){
		ctime = Time.time;
		for(int I = 0; I < WeatherObject.Length; I++){
			if( CheckWeatherNumber(I) ){
				// The first eligible frame only starts the timer, so a spawn always waits at least
				// one interval.
				if( timeSet[I] ){
					if(CheckTimer(I))
						SpawnWeather(I);
				}else
					GetSpawnTime(I);
			}
		}
	}
}
