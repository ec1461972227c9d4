/*
 * Attempts a forward shot at most once per TimeBetweenFire, firing only when the level controller
 * reports the player alive and not cloaked and a forward raycast hits something not tagged
 * BlockedViewTag. A magazine of NumberOfShotTillReload shots empties and then blocks firing until
 * ReloadTime has passed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ArmyBulletSpawn : MonoBehaviour
{
    public string BlockedViewTag;
    public float TimeBetweenFire = 0.001f;
    public GameObject BulletSpawn;
    public GameObject Bullet;
    public AudioClip FireSound;
    public GameObject FireEffect;
    public string TargetTag;
    public LayerMask BlockViewLayers;
    public int NumberOfShotTillReload = 0;
    public float ReloadTime = 0f;
    public bool IsLaserJeep = false;
    public GameObject LaserJeepHitEffect;
    private bool hasFired = false;
    private float lastfiretime;
    private bool cleartofire;
    private int shotstillreload;
    private bool waitingforreload;
    private float rlstime;
    private float ctime;

    public void Start()
    {
        shotstillreload = NumberOfShotTillReload;
    }

    public virtual void Reload()
    {
        // Runs only from FireBullet while a shot is blocked by the reload, so the refill happens
        // on the first clear attempt after ReloadTime has passed since the magazine's last shot.
        if (!(ctime - rlstime <= ReloadTime))
        {
            waitingforreload = false;
            shotstillreload = NumberOfShotTillReload;
        }
    }

    public virtual void Update()
    {
        ctime = Time.time;
        if (!hasFired) {
            FireBullet();
            return;
        }
        // With the default 0.001 seconds this clears on nearly every frame, so an attempt is made
        // almost every frame.
        if (!(Time.time - lastfiretime <= TimeBetweenFire)) hasFired = false;
    }

    public virtual void FireBullet()
    {
        object isDead = null;
        bool isCloaked = false;
        RaycastHit raycastHit = default(RaycastHit);
        hasFired = true;
        lastfiretime = Time.time;
        GameObject lc = null;
        lc = GameObject.Find("Level-Controler");
        if (lc) {
            LevelControler levelControler = (LevelControler)lc.GetComponent("LevelControler");
            if (levelControler) {
                isDead = levelControler.isDead;
                isCloaked = levelControler.IsCurrentlyCloked;
            }
        }
        cleartofire = false;
        // A ray that hits nothing leaves cleartofire false, so something on BlockViewLayers must
        // be in line for a shot.
        if (RuntimeServices.EqualityOperator(isDead, false) && !isCloaked && Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out raycastHit, float.PositiveInfinity, (int)BlockViewLayers))
            if (raycastHit.transform.tag != BlockedViewTag) {
                if (IsLaserJeep) LaserJeepHitEffect.transform.position = raycastHit.point;
                cleartofire = true;
            } else {
                cleartofire = false;
            }
        if (cleartofire && !isCloaked)
            if (!waitingforreload) {
                UnityEngine.Object.Instantiate(Bullet, BulletSpawn.transform.position, BulletSpawn.transform.rotation);
                if (FireEffect) {
                    UnityEngine.Object.Instantiate(FireEffect, transform.position, transform.rotation);
                }
                shotstillreload--;
                // With NumberOfShotTillReload 0 the count goes negative and reloading never
                // starts, so firing is unlimited; with 5, the fifth shot starts the reload timer.
                if (NumberOfShotTillReload > 0 && shotstillreload == 0) {
                    waitingforreload = true;
                    rlstime = Time.time;
                }
            } else Reload();
    }
}
