/*
 * Moves a shell forward at a fixed speed each frame and casts a short ray ahead of it. A hit on a
 * ship tag subtracts HealthToRemove from the level controller's CurrentHealth, while a hit on one
 * of the other tags only ends the shell. In both cases DestroyShell spawns the explosion and the
 * matching hit sound at the shell's pose, then destroys the shell.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveForward : MonoBehaviour
{
    public float SpeedVar = (float)10;
    public float SpeedVarMin = (float)9;
    public string[] ShipTags = new string[2];
    public string[] OtherTags = new string[2];
    public int HealthToRemove = 25;
    public bool RandomPower;
    public float ShellMinPower;
    public GameObject ShellExplode;
    public float CheckDistance = (float).5;
    public GameObject BulletHitShipSoundObject;
    public GameObject BulletHitGroundSoundObject;
    private int hasStarted;
    private GameObject hitsoundobject;
    private GameObject lc;
    private LevelControler lcs;
    private float cpower;
    public virtual void Start()
    {
        // An object named Level-Controler with a LevelControler component must exist, or the
        // GetComponent call fails on null.
        this.lc = GameObject.Find("Level-Controler");
        this.lcs = (LevelControler)this.lc.GetComponent(typeof(LevelControler));
        // The tag lists are overwritten here, so any values set in the inspector are replaced.
        this.ShipTags[0] = "ShipBody";
        this.ShipTags[1] = "SpaceShip";
        this.OtherTags[0] = "blockview";
        this.OtherTags[1] = "death";
        this.cpower = this.SpeedVar;
        if (this.RandomPower)
        {
            // With RandomPower the speed is a random float between SpeedVarMin and SpeedVar, which
            // is 9 to 10 with the defaults.
            this.cpower = UnityEngine.Random.Range(this.SpeedVarMin, this.SpeedVar);
        }
    }
    public virtual void Update()
    {
        this.transform.Translate(Vector3.forward * Time.deltaTime * this.cpower);
        RaycastHit hit;
        // The ray starts from the position after this frame's move and reaches CheckDistance
        // ahead, 0.5 units by default.
        if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, this.CheckDistance))
        {
            string ctag = hit.transform.tag;
            int shipIndex = 0;
            while (shipIndex < this.ShipTags.Length)
            {
                if (ctag == this.ShipTags[shipIndex])
                {
                    this.hitsoundobject = this.BulletHitShipSoundObject;
                    this.lcs.CurrentHealth -= this.HealthToRemove;
                    this.DestroyShell();
                    break;
                }
                shipIndex++;
            }
            int otherIndex = 0;
            while (otherIndex < this.OtherTags.Length)
            {
                if (ctag == this.OtherTags[otherIndex])
                {
                    this.hitsoundobject = this.BulletHitGroundSoundObject;
                    this.DestroyShell();
                    break;
                }
                otherIndex++;
            }
        }
    }
    public virtual void DestroyShell()
    {
        GameObject explode = (GameObject)UnityEngine.Object.Instantiate(this.ShellExplode, this.transform.position, this.transform.rotation);
        // hitsoundobject must be set just before this call, and each tag loop does that before
        // calling.
        GameObject hitsound = (GameObject)UnityEngine.Object.Instantiate(this.hitsoundobject, this.transform.position, this.transform.rotation);
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual void Main()
    {
    }
}
