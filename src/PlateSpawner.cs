/*
 * Spawns a random plate prefab on a timer and throws it towards a random point inside the box
 * spanned by ThrowToTL and ThrowToBR. Update draws one wait per cycle, either random between
 * MinTime and MaxTime or fixed at TimeBetweenSpawn. It spawns when that wait has passed since
 * stime. IsDead gates spawning: it is cleared on each spawn and only set true again from outside
 * this class.
 */
using System;

using UnityEngine;

[Serializable]
public class PlateSpawner : MonoBehaviour
{
    public GameObject[] Plate;
    public float TimeBetweenSpawn;
    public bool RandomSpawnTime = true;
    public float MinTime;
    public float MaxTime;
    public Transform SpawnLocation;
    public GameObject SpawnEffect;
    public float LForce;
    public float HForce;
    public Transform ThrowToTL;
    public Transform ThrowToBR;
    public bool IsDead = true;

    private float ctime;
    private float stime;
    private float nexttime;
    private bool nexttimeset;
    private GameObject plt;

    public virtual void Update ()
    {
        ctime = Time.time;
        if (!nexttimeset) {
            nexttimeset = true;
            if (RandomSpawnTime) {
                nexttime = UnityEngine.Random.Range(MinTime,MaxTime);
            } else {
                nexttime = TimeBetweenSpawn;
            }
        }

        // stime starts at 0. With stime 10 and nexttime 3, the first frame after 13 s passes this
        // test. A new wait is drawn and stime resets even when IsDead blocks the spawn.
        if ((ctime - stime) > nexttime) {
            nexttimeset = false;

            if (IsDead)
            {
                int rand = UnityEngine.Random.Range(0, Plate.Length);
                IsDead = false;
                plt = (GameObject)Instantiate(Plate[rand], SpawnLocation.position, SpawnLocation.rotation);
                if (SpawnEffect)
                {
                    Instantiate(SpawnEffect, SpawnLocation.position, SpawnLocation.rotation);
                }
                float randX = UnityEngine.Random.Range(ThrowToTL.position.x,ThrowToBR.position.x);
                float randY = UnityEngine.Random.Range(ThrowToTL.position.y,ThrowToBR.position.y);
                float randZ = ThrowToTL.position.z;
                // Each axis is drawn separately between the two corner transforms.
                Vector3 randVector = new Vector3(randX,randY,UnityEngine.Random.Range(randZ,ThrowToBR.position.z));
                ((GroundPlateActivation)plt.GetComponent(typeof(GroundPlateActivation))).PlateSpawner = gameObject;
                plt.transform.LookAt(randVector);
                // The plate faces the target, then gets an impulse-free force along that heading
                // between LForce and HForce.
                plt.rigidbody.AddForce(plt.transform.forward * UnityEngine.Random.Range(LForce,HForce));
            }
            stime = Time.time;
        }
    }
}
