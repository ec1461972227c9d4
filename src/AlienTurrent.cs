/*
 * Tracks the first tagged collider that stays in its trigger, turns the turret toward it and fires
 * a projectile prefab every TimeBetweenShots seconds. Shortly before each shot it cycles fire
 * materials and a fire spinner, and it shows idle ones otherwise. Update drives all timing from
 * Time.time stamps, and the Start coroutine copies EmitNow into the child particle emitters each
 * frame. TimeToLive seconds after Start, the root object is replaced by DestroyedGameObject and
 * the level controller is told the weapon plate is dead.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class AlienTurrent : MonoBehaviour
{
    public string[] TargetTags;
    public GameObject Turrent;
    public GameObject WeaponToFire;
    public Transform WeaponFirePosition;
    
    public float TimeBetweenShots;
    public float TimeToLive = 20;
    
    
    public GameObject ParticalSystem;
    public bool TargetHandOff;
    public GameObject DestroyedGameObject;
    public float RotateSpeed = .5f;
    public Transform WeaponTransform;
    public Material[] FireMaterials;
    public Material[] IdleMaterials;
    public float TimeBetweenMaterials = 0.125f;
    public Transform SpinnerPos;
    public GameObject IdleSpinner;
    public GameObject FireSpinner;
    public AudioClip FireSound;
    public bool FireSoundOnProjectile = true;
    
    /// <summary>
    /// Set by OnTriggerStay and cleared by OnTriggerExit; while it is non-null, Update aims and
    /// fires at it.
    /// </summary>
    private GameObject TargetObject;
    private float ctime;
    /// <summary>
    /// Time the target was acquired or the last shot was fired; both the early material cycle and
    /// the next shot count from it.
    /// </summary>
    private float stime;
    private float sstime = 0;
    private float lstime;
    /// <summary>
    /// Time of the last material swap, shared by the fire and idle cycles so both step at
    /// TimeBetweenMaterials.
    /// </summary>
    private float lmctime;
    /// <summary>
    /// True from the first shot until the target is lost; the Start loop copies it to every
    /// emitter, and Update uses it to start the audio.
    /// </summary>
    private bool EmitNow = false;
    private int NextMaterial = 0;
    private int NextIdleMaterial = 0;
    private bool startFire = false;
    private bool IdleSpinnerSpawned;
    private bool FireSpinnerSpawned;
    /// <summary>
    /// Spinner instance currently parented under SpinnerPos; it is destroyed whenever the other
    /// kind of spinner is spawned.
    /// </summary>
    private GameObject cspinner;
    
    /// <summary>
    /// Runs as a coroutine, so the loop below never returns and repeats once per frame for the
    /// object's life.
    /// </summary>
    public IEnumerator Start()
    {
        lstime = Time.time;

        if (!IdleSpinnerSpawned && IdleSpinner)
        {
            if (cspinner)
            {
                Destroy(cspinner);
            }
            
            cspinner = (GameObject)Instantiate(IdleSpinner, SpinnerPos.position, SpinnerPos.rotation);
            cspinner.transform.parent = SpinnerPos;
            
            IdleSpinnerSpawned = true;
            FireSpinnerSpawned = false;
        }

        if (ParticalSystem)
        {    
            Component[] particles = ParticalSystem.GetComponentsInChildren(typeof(ParticleEmitter));
            while(true)
            {
                for (int i = 0; i < particles.Length; i++)
                    if (particles[i])
                        ((ParticleEmitter)particles[i]).emit = EmitNow;
                yield return null;
            }
        }
    }   
    
    private bool playing=false;
    
    public void OnTriggerStay(Collider other)
    {
        // A target is kept until it exits, and other tagged colliders are ignored meanwhile;
        // resetting stime makes the first shot come TimeBetweenShots after acquisition.
        if (!TargetObject)
        {
            foreach (string s in TargetTags)
            {
                if (other.tag == s)
                {
                    stime = Time.time;
                    TargetObject = other.gameObject;
                }
            }
        }
    }
    
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject == TargetObject)
            TargetObject = null;
    }
    
    public void Update()
    {
        ctime = Time.time;
        
        if (TargetObject)
        {
            Vector3 dirToPlayerShip = TargetObject.transform.position - Turrent.transform.position;
            Quaternion NewRot = Quaternion.LookRotation(dirToPlayerShip);
            // Slerp by smoothDeltaTime * RotateSpeed eases toward the target instead of snapping:
            // with RotateSpeed 0.5 at 60 fps, about 0.8 percent of the remaining angle is covered
            // per frame.
            Turrent.transform.rotation = Quaternion.Slerp(Turrent.transform.rotation, NewRot, Time.smoothDeltaTime * RotateSpeed);  
            
            if (!startFire)
            {
                // Starts the fire cycle early enough to show each fire material once before the
                // shot: TimeBetweenShots 2, TimeBetweenMaterials 0.125 and 4 materials start it
                // 1.5 seconds after stime.
                if ((ctime - stime) > (TimeBetweenShots - (TimeBetweenMaterials * FireMaterials.Length)))
                {
                    startFire = true;
                }
            }
            else
            {
                if ((ctime - lmctime) > TimeBetweenMaterials)
                {
                    ChangeFireMaterial();
                }
            }

            

            // FireWeapon resets stime and startFire, so this fires at most once per interval.
            if ((ctime - stime) > TimeBetweenShots)
            {
                if (!EmitNow)
                    sstime = Time.time;

                FireWeapon();                
            }
        }
        else
        {
            
            ChangeIdleMaterials(); //make it spin
            
            EmitNow = false;
            if (audio.clip)
            {
                audio.Stop();
                playing = false;
            }
        }
        
        // Counts from Start whether or not a target is held; an object named Level-Controler with
        // a LevelControler component must exist.
        if ((ctime - lstime) > TimeToLive)
        {
            if (DestroyedGameObject)
                Instantiate(DestroyedGameObject, transform.position, transform.rotation);

            LevelControler lc = (LevelControler)GameObject.Find("Level-Controler").GetComponent(typeof(LevelControler));
            lc.WeaponPlateIsDead = true;
            
            Destroy(transform.root.gameObject);
        }    
        
        // The playing flag keeps this from restarting the clip every frame; it is cleared only
        // when the target is lost.
        if (EmitNow && !playing && audio.clip)
        {
            audio.Play();
            playing = true;
        }
    }

    public void ChangeFireMaterial()
    {
        lmctime = Time.time;
        
        // The flags make the spinner swap happen once per change between idle and fire states, not
        // on every material step.
        if (!FireSpinnerSpawned && FireSpinner)
        {
            if (cspinner)
            {
                Destroy(cspinner);
            }
            
            cspinner = (GameObject)Instantiate(FireSpinner, SpinnerPos.position, SpinnerPos.rotation);
            cspinner.transform.parent = SpinnerPos;
            
            FireSpinnerSpawned = true;
            IdleSpinnerSpawned = false;
        }

        WeaponTransform.renderer.material = FireMaterials[NextMaterial];
        NextMaterial++;

        if (NextMaterial == FireMaterials.Length)
            NextMaterial = 0;
    }
    
    public void ChangeIdleMaterials()
    {
        if (!IdleSpinnerSpawned && IdleSpinner)
        {
            if (cspinner)
            {
                Destroy(cspinner);
            }
            
            cspinner = (GameObject)Instantiate(IdleSpinner, SpinnerPos.position, SpinnerPos.rotation);
            cspinner.transform.parent = SpinnerPos;
            
            IdleSpinnerSpawned = true;
            FireSpinnerSpawned = false;
        }
        
        // Idle steps are throttled here because Update calls this every frame without its own
        // timer check.
        if ((ctime - lmctime) > TimeBetweenMaterials)
        {
            lmctime = Time.time;
            WeaponTransform.renderer.material = IdleMaterials[NextIdleMaterial];
            NextIdleMaterial++;

            if (NextIdleMaterial == IdleMaterials.Length)
                NextIdleMaterial = 0;
        }
    }
    
    public void FireWeapon()
    {
        EmitNow = true;
        
        GameObject go = (GameObject)Instantiate(WeaponToFire, WeaponFirePosition.position, WeaponFirePosition.rotation);
        
        if (FireSoundOnProjectile)
            AudioSource.PlayClipAtPoint(FireSound, WeaponFirePosition.position);
        
        // The projectile prefab must carry a TurrentTargetHandOff component when TargetHandOff is
        // set.
        if (TargetHandOff)
            ((TurrentTargetHandOff)go.GetComponent(typeof(TurrentTargetHandOff))).TargetObject = TargetObject;
        
        // Restarting the interval and clearing startFire send the turret back to waiting for the
        // next fire-material cycle.
        stime = Time.time;
        startFire = false;
    }
}
