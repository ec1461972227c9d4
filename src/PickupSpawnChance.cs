using System;

using UnityEngine;

[Serializable]
public class PickupSpawnChance : MonoBehaviour
{
    public GameObject[] PickUps;
    public int[] PickUpsFreq;
    public bool[] ThrownOutofPortal;
    public float LPortalThrowForce = 700;
    public float HPortalThrowForce = 1500;

    private GameObject pickUP;

    public virtual void Start ()
    {
        // Range with int arguments excludes the upper bound, so this yields 0 to Length-1, each
        // pickup equally likely.
        var randomNumber = UnityEngine.Random.Range(0, PickUps.Length);
        if (randomNumber < 0) {
            randomNumber = 0;
        }
        if (randomNumber > PickUps.Length - 1) {
            randomNumber = PickUps.Length - 1;
        }

        // Integer Range gives 0 to 99, so a frequency of 50 spawns when spawnRoll is 0 to 49, a 50 in
        // 100 chance; 100 or more always spawns.
        var spawnRoll = UnityEngine.Random.Range(0, 100);
        if (spawnRoll < PickUpsFreq[randomNumber]) {
            pickUP = (GameObject)Instantiate(PickUps[randomNumber], transform.position, transform.rotation);
            if (ThrownOutofPortal[randomNumber])
            {
                // Aims at the world origin before pushing along forward.
                pickUP.transform.LookAt(Vector3.zero);
                pickUP.rigidbody.AddForce(pickUP.transform.forward * UnityEngine.Random.Range(LPortalThrowForce,HPortalThrowForce));
            }
        }
    }
}
