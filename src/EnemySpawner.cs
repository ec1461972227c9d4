/*
 * Spawns enemies from parallel arrays indexed by enemy type. Each frame, Update checks whether a
 * type is under its limits, arms a delay timer for it, and once the delay passes instantiates the
 * enemy at the WayPoint1 child of a randomly chosen waypoint system. It then assigns that system
 * to the enemy's WayPointFollow. Because spawning clears the timer flag, each spawn waits a
 * freshly drawn delay.
 */
using UnityEngine;

[System.Serializable]

public class EnemySpawner: MonoBehaviour {
public GameObject[] Enemys;
public GameObject[] SpawnWPSystems;
/// <summary>
/// Every per-type array must be at least as long as Enemys, since each is indexed by the same enemy
/// number.
/// </summary>
public int[] NumToSpawn;
public bool[] SpawnAtStartup;
public int[] AtOneTime;
public bool[] RndSpawnTime;
public float[] SpawnTime;
public float[] MaxTimeOnRnd;
int[] EnemyTotalCount;
float[] stime;
float[] spwntime;
bool[] enemyneeded;
bool[] timeSet;
float ctime;
Vector3 cstartPos;
Quaternion crotation;
GameObject cSpawnWPSystem;

public void Start() {
EnemyTotalCount = new int[Enemys.Length];
stime = new float[Enemys.Length];
spwntime = new float[Enemys.Length];
enemyneeded = new bool[Enemys.Length];
timeSet = new bool[Enemys.Length];
for(int x = 0; x < timeSet.Length; x++)
timeSet[x] = false;
}
public void GetSpawnTime(int EnNum) {
// The delay is measured from the moment the type becomes eligible, not from its last spawn.
stime[EnNum] = Time.time;
if(RndSpawnTime[EnNum])
spwntime[EnNum] = Random.Range(SpawnTime[EnNum],MaxTimeOnRnd[EnNum]);
else
spwntime[EnNum] = SpawnTime[EnNum];
timeSet[EnNum] = true;
}
public bool CheckTimer(int EnNum) {
return (ctime - stime[EnNum]) > spwntime[EnNum];
}
public bool CheckEnemyNumber(int EnemyNumber) {
GameObject[] alive = null;
// A 0 in NumToSpawn or AtOneTime means no limit. Live enemies are counted by the prefab's tag, so
// types sharing a tag share that count.
if(EnemyTotalCount[EnemyNumber] < NumToSpawn[EnemyNumber] || NumToSpawn[EnemyNumber] == 0) {
alive = GameObject.FindGameObjectsWithTag(Enemys[EnemyNumber].tag);
if((AtOneTime[EnemyNumber] > alive.Length) || (AtOneTime[EnemyNumber] == 0)) {
return true;
}
}
return false;
}
public void GetSpawnInfo() {
int rndsp = 0;
if(SpawnWPSystems.Length > 0)
rndsp = Random.Range(0,SpawnWPSystems.Length);
if(rndsp > SpawnWPSystems.Length-1)
rndsp = SpawnWPSystems.Length-1;
if(rndsp < 0)
rndsp = 0;
cSpawnWPSystem = SpawnWPSystems[rndsp];
// If the chosen system has no WayPoint1 child, the position and rotation from the previous spawn
// are reused.
foreach(Transform child in cSpawnWPSystem.transform){
if(child.name == "WayPoint1"){
cstartPos = child.position;
crotation = child.rotation;
}
}
}
public void SpawnEnemy(int EnemyIndex) {
GameObject newenemy = null;
WayPointFollow wpf = null;
GetSpawnInfo();
newenemy = (GameObject)Instantiate(Enemys[EnemyIndex], cstartPos, crotation);
wpf = (WayPointFollow)newenemy.GetComponent("WayPointFollow");
wpf.WayPointSystemCurrent = cSpawnWPSystem;
EnemyTotalCount[EnemyIndex]++;
timeSet[EnemyIndex] = false;
}
public void Update() {
ctime = Time.time;
for(int x = 0;x < Enemys.Length;x++) {
if(CheckEnemyNumber(x)) {
if(timeSet[x] == false) {
GetSpawnTime(x);
} else {
if(CheckTimer(x) == true) {
SpawnEnemy(x);
}
}
}	
}
}
}
