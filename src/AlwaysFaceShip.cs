/*
 * Each frame, turns this object about the vertical axis so its forward axis points along the
 * horizontal line from the player ship to it, ignoring any height difference.
 */
using UnityEngine;
using System;

[Serializable]
public class AlwaysFaceShip : MonoBehaviour
{
    GameObject lc;
    LevelControler lcs;
    
    public void Start()
    {
        lc = GameObject.Find("Level-Controler");
        if (lc)
            lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
    }

    public void Update()
    {
        Vector3 dirToPlayerShip;
        dirToPlayerShip = Vector3.zero;
 
        // Does nothing when the level controller or its PlayerShip is missing.
        if (lcs && lcs.PlayerShip)
        {
            dirToPlayerShip = (new Vector3(transform.position.x, 0, transform.position.z) - new Vector3(lcs.PlayerShip.transform.position.x, 0, lcs.PlayerShip.transform.position.z)).normalized;
            transform.rotation = Quaternion.LookRotation(dirToPlayerShip, Vector3.up);
        }
    }
}
