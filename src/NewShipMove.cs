/*
 * Moves a CharacterController ship from the Horizontal and Vertical axes, with gravity and
 * jumping. It also spins a separate saucer object whose spin rate ramps up while there is input
 * and down without it. Each Update first runs the out-of-work-area check, then moves, then starts
 * a DirectionChange coroutine for that frame's input. Out-of-bounds triggers start a countdown
 * shown on a text object in front of the main camera; when it runs out, the ship is put back at
 * its start position and rotation. Start records that pose and finds the camera, so it must run
 * before Update.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class NewShipMove : MonoBehaviour
{
    private bool lfef;
    private bool lref;
    private bool rfef;
    private bool rref;
    public GameObject Saucer;
    public float IdleRotateSpeed = (float)50;
    public float MoveRotateSpeed = (float)250;
    public bool MovingFBLR;
    public float RampStep = (float)10;
    public float MovePower = (float)200;
    public AudioClip MovingRotateSound;
    public AudioClip IdleRotateSound;
    public AudioClip SpeedUpRotateSound;
    public AudioClip SlowRotateSound;
    public GameObject OutSideWorkArea;
    public float OutSideWorkAreaOffset = (float)20;
    /// <summary>
    /// Seconds allowed outside the area before the ship is returned.
    /// </summary>
    public float OutOfWorkAreaTimeLimit;
    public GameObject OutOfWorkAreaWarpEffect;
    public float ClokeTime;
    public string OutOfWorkAreaText = "YOUR ARE OUT OF YOUR WORK AREA!!!\nGET BACK TO WORK!!!\nRETURNING YOU TO THE MEAT BAG COLLECTING IN ";
    public float speed = 6;
    public int jumpSpeed;
    public float gravity = 20;
    public bool testing;
    public float testmod = 1;
    private float inputx;
    private float inputy;
    private int LRState;
    /// <summary>
    /// Current saucer spin in degrees per second, kept between IdleRotateSpeed and MoveRotateSpeed.
    /// </summary>
    private float crspeed;
    /// <summary>
    /// Last audio state from DirectionChange: 1 is full spin, 2 speeding up, 3 idle and 4 slowing.
    /// The clip is switched only when this value changes.
    /// </summary>
    private int laststatus;
    private GameObject maincam;
    private GameObject oswa;
    private bool isoutofworkarea;
    private float speedmod = 1;
    private float soutofwa;
    private float ctime;
    private float tleft;
    private Vector3 StartPos;
    private Vector3 StartSaucerPos;
    private Quaternion StartRot;
    private bool warpedback;
    /// <summary>
    /// Set when an out-of-bounds trigger starts the countdown, so entering such triggers again
    /// doesn't restart the timer. It is cleared by an in-bounds trigger or when the warning is
    /// removed.
    /// </summary>
    private bool obcheck;
    private GameObject lc;
    private LevelControler lcs;
    private float shidetime;
    private Vector3 moveDirection = Vector3.zero;
    private bool grounded;
    public virtual void OutOfWorkArea()
    {
        if (isoutofworkarea)
        {
            int tleft;
            if (!this.oswa)
            {
                // The first call only spawns the warning text, OutSideWorkAreaOffset units along
                // world z from the camera and parented to it; the countdown shows from the next
                // call on.
                this.oswa = (GameObject)UnityEngine.Object.Instantiate(this.OutSideWorkArea, new Vector3(this.maincam.transform.position.x, this.maincam.transform.position.y, this.maincam.transform.position.z + this.OutSideWorkAreaOffset), this.maincam.transform.rotation);
                this.oswa.transform.parent = this.maincam.transform;
            }
            else
            {
                // Seconds left, truncated toward zero: a limit of 10 with 8.5 seconds elapsed
                // shows 1.
                tleft = (int)(this.OutOfWorkAreaTimeLimit - (this.ctime - this.soutofwa));
                // With under two seconds left, the warp effect is spawned once at the saucer's
                // start position; warpedback prevents repeats.
                if (this.OutOfWorkAreaTimeLimit - (this.ctime - this.soutofwa) < 2 && !this.warpedback)
                {
                    GameObject warpgone = (GameObject)UnityEngine.Object.Instantiate(this.OutOfWorkAreaWarpEffect, this.StartSaucerPos, this.OutOfWorkAreaWarpEffect.transform.rotation);
                    warpgone.transform.parent = this.transform;
                    this.warpedback = true;
                }
                if (this.OutOfWorkAreaTimeLimit - (this.ctime - this.soutofwa) < 0)
                {
                    // When time is up, the ship is put back at its start pose and the flag is
                    // cleared, so the next call removes the warning.
                    this.transform.position = this.StartPos;
                    this.transform.rotation = this.StartRot;
                    this.isoutofworkarea = false;
                    this.warpedback = false;
                    this.soutofwa = Time.time;
                }
                ((TextMesh)this.oswa.GetComponent(typeof(TextMesh))).text = this.OutOfWorkAreaText + tleft;
            }
        }
        else
        {
            if (this.oswa)
            {
                this.obcheck = false;
                UnityEngine.Object.Destroy(this.oswa);
            }
        }
    }
    public virtual void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.gameObject.tag == "shipoutofbounds" && !this.obcheck)
        {
            this.isoutofworkarea = true;
            this.soutofwa = Time.time;
            this.obcheck = true;
        }
        else
        {
            if (otherObject.gameObject.tag == "shipinbounds")
            {
                this.isoutofworkarea = false;
                this.obcheck = false;
                this.soutofwa = Time.time;
            }
        }
    }
    public virtual void Update()
    {
        int fwdbck = 0;
        int lftrgt = 0;
        int dirchange = 0;
        int fwdbcknum = 0;
        int lftrgtnum = 0;
        this.ctime = Time.time;
        if (this.testing)
        {
            this.speedmod = this.testmod;
        }
        this.OutOfWorkArea();
        if (this.grounded)
        {
            this.moveDirection = new Vector3(Input.GetAxis("Horizontal"), (float)0, Input.GetAxis("Vertical"));
            // Casting to int truncates, so only a fully deflected axis (±1) counts toward the
            // direction code; a value of 0.7 gives 0.
            lftrgtnum = (int)this.moveDirection.x;
            fwdbcknum = (int)this.moveDirection.z;
            this.moveDirection = this.transform.TransformDirection(this.moveDirection);
            this.moveDirection *= this.speed;
            // MovingFBLR, read through IsMoving, tracks whether there is horizontal motion this
            // frame.
            if (this.moveDirection.x == 0 && this.moveDirection.z == 0 && this.MovingFBLR)
            {
                this.MovingFBLR = false;
            }
            else
            {
                if (this.moveDirection.x != 0 || this.moveDirection.z != 0)
                {
                    this.MovingFBLR = true;
                }
            }
            if (Input.GetButton("Jump"))
            {
                this.moveDirection.y = this.jumpSpeed;
            }
        }
        // Gravity is subtracted every frame. When grounded, the vertical part was reset above, so
        // it builds up only while airborne.
        this.moveDirection.y = this.moveDirection.y - this.gravity * Time.deltaTime;
        CharacterController controller = (CharacterController)this.GetComponent(typeof(CharacterController));
        // With no level controller the ship always moves; with one, it doesn't move while the
        // controller reports dead.
        if (!this.lcs || !this.lcs.isDead)
        {
            if (controller.enabled)
            {
                CollisionFlags flags = controller.Move(this.moveDirection * Time.deltaTime);
                // grounded starts false, so input is ignored until the first move touches ground
                // below.
                this.grounded = (flags & CollisionFlags.CollidedBelow) != 0;
            }
        }
        fwdbck = 0;
        lftrgt = 0;
        dirchange = 0;
        // fwdbck 1 is forward and 2 is back; lftrgt 1 is left and 2 is right. Each pair maps to a
        // code from 1 to 8, with 0 for no input.
        if (fwdbcknum > 0)
        {
            fwdbck = 1;
        }
        else
        {
            if (fwdbcknum < 0)
            {
                fwdbck = 2;
            }
        }
        if (lftrgtnum < 0)
        {
            lftrgt = 1;
        }
        else
        {
            if (lftrgtnum > 0)
            {
                lftrgt = 2;
            }
        }
        if (fwdbck == 1 && lftrgt == 0)
        {
            dirchange = 1;
        }
        if (fwdbck == 1 && lftrgt == 1)
        {
            dirchange = 2;
        }
        if (fwdbck == 1 && lftrgt == 2)
        {
            dirchange = 3;
        }
        if (fwdbck == 0 && lftrgt == 1)
        {
            dirchange = 4;
        }
        if (fwdbck == 0 && lftrgt == 2)
        {
            dirchange = 5;
        }
        if (fwdbck == 2 && lftrgt == 0)
        {
            dirchange = 6;
        }
        if (fwdbck == 2 && lftrgt == 1)
        {
            dirchange = 7;
        }
        if (fwdbck == 2 && lftrgt == 2)
        {
            dirchange = 8;
        }
        // A new coroutine is started every frame, and DirectionChange only distinguishes no input
        // (0) from any input.
        this.StartCoroutine_Auto(this.DirectionChange(dirchange));
    }
    public virtual IEnumerator DirectionChange(int DirectionStatus)
    {
        int mfis = 0;
        if (DirectionStatus == 0)
        {
            this.crspeed -= this.RampStep;
            mfis = 4;
            if (this.crspeed <= this.IdleRotateSpeed)
            {
                this.crspeed = this.IdleRotateSpeed;
                mfis = 3;
            }
        }
        else
        {
            // Example with the defaults: starting from 50 at idle, a step of 10 per call reaches
            // 250 after 20 frames of input, giving state 1. Releasing the input ramps back down
            // through state 4 to state 3.
            this.crspeed += this.RampStep;
            mfis = 2;
            if (this.crspeed >= this.MoveRotateSpeed)
            {
                this.crspeed = this.MoveRotateSpeed;
                mfis = 1;
            }
        }
        // The spin is scaled by Time.deltaTime, so crspeed is in degrees per second about the
        // saucer's up axis.
        this.Saucer.transform.Rotate(Vector3.up * Time.deltaTime * this.crspeed);
        if (this.laststatus != mfis)
        {
            this.laststatus = mfis;
            if (mfis == 1)
            {
                this.audio.clip = this.MovingRotateSound;
            }
            else
            {
                if (mfis == 2)
                {
                    this.audio.clip = this.SpeedUpRotateSound;
                }
                else
                {
                    if (mfis == 3)
                    {
                        this.audio.clip = this.IdleRotateSound;
                    }
                    else
                    {
                        if (mfis == 4)
                        {
                            this.audio.clip = this.SlowRotateSound;
                        }
                    }
                }
            }
            // Needs an AudioSource on this object; a new clip starts only if nothing is already
            // playing.
            if (!this.audio.isPlaying)
            {
                this.audio.Play();
                yield return new WaitForSeconds(this.audio.clip.length);
            }
        }
    }
    public virtual void Start()
    {
        // The spin starts at the idle rate. A GameObject named Main Camera must exist for
        // OutOfWorkArea, and the start pose recorded here is where an out-of-bounds countdown
        // returns the ship.
        this.crspeed = this.IdleRotateSpeed;
        this.maincam = GameObject.Find("Main Camera");
        this.StartPos = this.transform.position;
        this.StartRot = this.transform.rotation;
        this.StartSaucerPos = this.Saucer.transform.position;
        this.lc = GameObject.Find("Level-Controler");
        if (this.lc)
        {
            this.lcs = (LevelControler)this.lc.GetComponent(typeof(LevelControler));
        }
    }
    public virtual bool IsMoving()
    {
        return this.MovingFBLR;
    }
    public virtual void OnCollisionEnter(Collision c)
    {
    }
    public virtual void Main()
    {
    }
}
