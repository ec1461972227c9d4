/*
 * Drives a vehicle along a route of waypoint objects. Whenever a route trigger has been entered,
 * Update picks the next target. It then steers toward that target by slerping the rotation and
 * moves forward at a speed that drops as the target gets close. Three bumper objects report the
 * last tag they touched; a tag listed in ObjectTagsToAvoid makes the vehicle steer toward a side
 * turn target at SlowSpeed for that frame instead. Entering the EndPoint trigger stops movement
 * and snaps the vehicle to the EndPoint rotation, after which the Start coroutine turns off dust
 * emission.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MoveViaWayPoints : MonoBehaviour
{
    public GameObject[] WayPoints;
    public GameObject EndPoint;
    public GameObject[] DustParticals;
    public float FastSpeed = (float)3;
    public float SlowSpeed = (float).5;
    public float NormalRotSpeed = (float).5;
    public float CrashRotSpeed = (float)1;
    public float DistanceToSlowForTurn = (float)20;
    public bool Looping;
    public string WayPointSystemTag = string.Empty;
    public GameObject LeftFrontWheel;
    public GameObject RightFrontWheel;
    public GameObject TargetObject;
    public GameObject FrontBumper;
    public GameObject LeftBumper;
    public GameObject RightBumper;
    public GameObject LeftTurnTarget;
    public GameObject RightTurnTarget;
    public string[] ObjectTagsToAvoid;
    private GameObject ctarget;
    private bool hasTurnedToNext;
    private bool atEnd;
    private bool isMoving = true;
    private bool EndMovement;
    /// <summary>
    /// Index of the next waypoint to take, one past the current target.
    /// </summary>
    private int cwnum;
    private float cspeed;
    private string lastcollided;
    private BumperScript bumperscript;
    /// <summary>
    /// 0 follows the route, 1 steers toward RightTurnTarget and 2 toward LeftTurnTarget.
    /// CheckBumperTags sets it, and it is cleared at the end of each Update.
    /// </summary>
    private int turndir;
    private float rotspeed;
    public virtual void CheckBumpers()
    {
        string fntag = null;
        string lftag = null;
        string rtag = null;
        // The same field is reused for each bumper in turn, and only each bumper's lasttag is
        // kept.
        this.bumperscript = (BumperScript)this.FrontBumper.GetComponent(typeof(BumperScript));
        fntag = this.bumperscript.lasttag;
        this.bumperscript = (BumperScript)this.LeftBumper.GetComponent(typeof(BumperScript));
        lftag = this.bumperscript.lasttag;
        this.bumperscript = (BumperScript)this.RightBumper.GetComponent(typeof(BumperScript));
        rtag = this.bumperscript.lasttag;
        this.CheckBumperTags(fntag, lftag, rtag);
    }
    public virtual void CheckBumperTags(string fnt, string lft, string rgt)
    {
        int fntoavoid = 0;
        int lftoavoid = 0;
        int rgtoavoid = 0;
        int tagIndex = 0;
        while (tagIndex < this.ObjectTagsToAvoid.Length)
        {
            if (fnt == this.ObjectTagsToAvoid[tagIndex])
            {
                fntoavoid = 1;
            }
            if (lft == this.ObjectTagsToAvoid[tagIndex])
            {
                lftoavoid = 1;
            }
            if (rgt == this.ObjectTagsToAvoid[tagIndex])
            {
                rgtoavoid = 1;
            }
            tagIndex++;
        }
        // Later checks override earlier ones. A blocked left bumper always gives 1; otherwise a
        // blocked right bumper gives 2, and a blocked front alone gives 1. With no match, turndir
        // keeps its value.
        if (fntoavoid == 1 && rgtoavoid == 0)
        {
            this.turndir = 1;
        }
        if (fntoavoid == 1 && rgtoavoid == 1)
        {
            this.turndir = 2;
        }
        if (rgtoavoid == 1 && fntoavoid == 0)
        {
            this.turndir = 2;
        }
        if (lftoavoid == 1 && fntoavoid == 1)
        {
            this.turndir = 1;
        }
        if (lftoavoid == 1 && fntoavoid == 0)
        {
            this.turndir = 1;
        }
        if (lftoavoid == 1 && fntoavoid == 1 && rgtoavoid == 1)
        {
            this.turndir = 1;
        }
    }
    public virtual IEnumerator Start()
    {
        // The emitters are collected once; each frame their emit flag follows isMoving, so they
        // stop once the end is reached.
        Component[] particles = this.GetComponentsInChildren(typeof(ParticleEmitter));
        while (true)
        {
            int particleIndex = 0;
            while (particleIndex < particles.Length)
            {
                ((ParticleEmitter)particles[particleIndex]).emit = this.isMoving;
                particleIndex++;
            }
            yield return null;
        }
    }
    public virtual void Update()
    {
        Vector3 fndir = default(Vector3);
        // Runs on the first frame and again after each waypoint trigger entry, which clears the
        // flag.
        if (!this.hasTurnedToNext)
        {
            if (this.cwnum < this.WayPoints.Length)
            {
                this.ctarget = this.WayPoints[this.cwnum];
                this.cwnum++;
            }
            else
            {
                // Without Looping, the target becomes EndPoint once the waypoints run out. With
                // Looping and an empty list, ctarget stays unchanged.
                if (this.Looping)
                {
                    if (this.WayPoints.Length > 0)
                    {
                        this.cwnum = 0;
                        this.ctarget = this.WayPoints[this.cwnum];
                        this.cwnum++;
                    }
                }
                else
                {
                    this.ctarget = this.EndPoint;
                }
            }
            this.hasTurnedToNext = true;
        }
        this.CheckBumpers();
        if (this.ctarget)
        {
            int direction = this.turndir;
            if (direction == 0)
            {
                fndir = this.ctarget.transform.position;
                // rotspeed is set only on this branch, so avoidance turns keep the last rate.
                this.rotspeed = this.NormalRotSpeed;
            }
            else
            {
                if (direction == 1)
                {
                    fndir = this.RightTurnTarget.transform.position;
                    this.cspeed = this.SlowSpeed;
                }
                else
                {
                    if (direction == 2)
                    {
                        fndir = this.LeftTurnTarget.transform.position;
                        this.cspeed = this.SlowSpeed;
                    }
                }
            }
        }
        // With no target (an empty looping route, or past the last point with no EndPoint) it keeps
        // its heading and speed.
        Quaternion rotation = this.transform.rotation;
        if (!this.EndMovement && this.ctarget)
        {
            rotation = Quaternion.LookRotation(fndir - this.transform.position, Vector3.up);
            float distance = Vector3.Distance(this.ctarget.transform.position, this.transform.position);
            // While a bumper makes it avoid, it keeps SlowSpeed.
            if (this.turndir == 0 && distance >= this.DistanceToSlowForTurn)
            {
                this.cspeed = this.FastSpeed;
            }
            else if (this.turndir == 0)
            {
                // Example with FastSpeed 3: distance 10 gives 3 - 0.3 = 2.7, distance 2 gives 1.5,
                // and distance 1 gives 0, which the floor raises to SlowSpeed. A zero distance
                // gives negative infinity, which the floor also catches.
                this.cspeed = this.FastSpeed - this.FastSpeed * 1 / distance;
                if (this.cspeed < this.SlowSpeed)
                {
                    this.cspeed = this.SlowSpeed;
                }
            }
        }
        this.turndir = 0;
        if (!this.atEnd)
        {
            // Each frame moves a fraction Time.deltaTime * rotspeed of the way toward the wanted
            // rotation, so the turn eases in instead of snapping.
            Quaternion newrot = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * this.rotspeed);
            this.transform.Translate(Vector3.forward * Time.smoothDeltaTime * this.cspeed, Space.Self);
            Vector3 angles = this.transform.localEulerAngles;
            angles.x = 0;
            this.transform.localEulerAngles = angles;
            this.transform.rotation = newrot;
            if (this.LeftFrontWheel)
            {
                // The front wheels copy the body's world rotation each frame.
                this.LeftFrontWheel.transform.rotation = newrot;
            }
            if (this.RightFrontWheel)
            {
                this.RightFrontWheel.transform.rotation = newrot;
            }
        }
        else
        {
            if (!this.EndMovement)
            {
                // Runs once, because EndMovement then blocks both this block and further steering.
                this.transform.rotation = this.EndPoint.transform.rotation;
                this.EndMovement = true;
                this.isMoving = false;
            }
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        this.lastcollided = other.name;
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        // Waypoints are matched by name, so each needs a distinct name. The point just exited is
        // ignored if it is re-entered, so one point can't advance the route twice in a row.
        if (other.name != this.lastcollided && other.tag == this.WayPointSystemTag)
        {
            if (this.EndPoint && other.name == this.EndPoint.name)
            {
                // atEnd makes the next Update snap to EndPoint's rotation and stop.
                this.atEnd = true;
                this.EndPoint.active = false;
            }
            this.hasTurnedToNext = false;
        }
    }
    public virtual void Main()
    {
    }
}
