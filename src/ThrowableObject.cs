/*
 * Tracks a throwable object from launch to its end: it dies on a hard hit, settles back to rest,
 * or scores in a goal. Another component sets InBeam and ThrowCounter. Update then counts frames
 * until ThrowTimer sets HasBeenThrown, and from then on each FixedUpdate casts up to six short
 * rays through CheckRayCasts. Every ray hit goes to CheckTag, which checks the absolute velocity
 * against DeathVelocities for death-tagged surfaces and then calls CauseDeath, CauseDrop and, for
 * a goal tag, CauseGoal. Score, credit and stat writes go through the LevelControler and
 * CurrentLevelVars found in Start, and they are skipped unless CheatsOn is zero.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ThrowableObject : MonoBehaviour
{
	/// <summary>
	/// Offset added to the object's position to get the point where the goal effect spawns and
	/// where the gizmo rays are drawn; the physics rays themselves start at transform.position.
	/// </summary>
	public float LocationX;

	public float LocationY;

	public float LocationZ;

	/// <summary>
	/// Length of the upward ray; each of these six lengths switches its ray off when it is zero or
	/// negative.
	/// </summary>
	public float DistanceUp;

	public float DistanceDown;

	public float DistanceForward;

	public float DistanceBack;

	public float DistanceLeft;

	public float DistanceRight;

	/// <summary>
	/// Collider tags that can kill the object on contact if it hits fast enough; see CheckTag.
	/// </summary>
	public string[] DeathTags;

	public string BounceObjectTagString = "bounce";

	public string GoalObjectTagString = "goal";

	/// <summary>
	/// Destroyed in Update as soon as InBeam is set.
	/// </summary>
	public GameObject ShadowObject;

	public int BaseScore = 100;

	public int OnFireBonus;

	public int OnFireCreditBonus;

	public int BonusRingScore;

	public int SickCowScore = 100;

	public GameObject DropPrefab;

	public GameObject DeathPrefab;

	public GameObject GoalHitPrefab;

	public GameObject ExtraGoalPrefab;

	public bool SpawnExtraWhenOnFire;

	/// <summary>
	/// Added to the level's CowsIn count on a non-sick goal, and to the stored plate-spawn count
	/// when no on-fire bonus applies.
	/// </summary>
	public int CowsPutInBy;

	public bool HasBeenThrown;

	public bool InBeam;

	/// <summary>
	/// Per-axis speed thresholds: a death-tagged hit kills when any one absolute velocity component
	/// reaches its threshold, so a zero component makes every such hit fatal.
	/// </summary>
	public Vector3 DeathVelocities = Vector3.zero;

	public bool OnGround = true;

	/// <summary>
	/// Scales the impact speed into ExplodePower.
	/// </summary>
	public float ExplosionSpeedMutiplyer;

	public float ExplodePower;

	public LayerMask HitableLayers;

	/// <summary>
	/// Frames Update must count after ThrowCounter is set before rays start; with the default 10,
	/// HasBeenThrown turns true on the 11th counted frame.
	/// </summary>
	public int ThrowFPSCount = 10;

	public bool ThrowCounter;

	public bool DontThrow;

	public bool StatsOnOff;

	/// <summary>
	/// Stat names added once on death when non-empty; each has its own amount field below.
	/// </summary>
	public string ThrowStatToAdd = string.Empty;

	public int ThrowStatAmount = 1;

	public string ThrowStatToAdd2 = string.Empty;

	public int ThrowStatAmount2 = 1;

	public string ThrowStatToAdd3 = string.Empty;

	public int ThrowStatAmount3 = 1;

	public string ThrowStatToAdd4 = string.Empty;

	public int ThrowStatAmount4 = 1;

	public string ThrowStatToAdd5 = string.Empty;

	public int ThrowStatAmount5 = 1;

	public string GoalStatToAdd = string.Empty;

	public int GoalStatAmount = 1;

	public int CreditToAddOnGoal;

	public int CreditToSubOnSick;

	public string CowStatToAdd = string.Empty;

	public int CowStatAmount = 1;

	private Vector3 tp;

	private bool hasGoal;

	private float sbounce;

	/// <summary>
	/// Score from the last bonus ring left, added to the goal score; it stays zero until a ring is
	/// left.
	/// </summary>
	private int bonusringscore;

	private bool HitObject;

	private GameObject GoalGameObject;

	private int fbonus;

	private int fcreditbonus;

	private bool spawnedDeathObject;

	private int thrwcnt;

	private GameObject lc;

	private LevelControler lcs;

	private CurrentLevelVars PrefFix;

	/// <summary>
	/// Once-only guards, so that death, goal and cow stats are each recorded at most one time for
	/// this object.
	/// </summary>
	private bool tsset;

	private bool gsset;

	private bool csset;

	/// <summary>
	/// Copy of LevelControler.CheatsOn taken in Start; score, credit and stat writes need it to be
	/// zero.
	/// </summary>
	private int cheatson;

	/// <summary>
	/// Surface point of the fatal ray hit, where DeathPrefab spawns.
	/// </summary>
	private Vector3 deathpos;

    public virtual void Start()
	{
		// Needs an object named Level-Controler that carries both LevelControler and
		// CurrentLevelVars; the other methods depend on these cached references.
		lc = GameObject.Find("Level-Controler");
		lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
		PrefFix = (CurrentLevelVars)lc.GetComponent(typeof(CurrentLevelVars));
		cheatson = lcs.CheatsOn;
	}

	public virtual void Update()
	{
		// The frame counter only runs while ThrowCounter is set, which ThrowerPlate does on
		// contact.
		if (ThrowCounter)
		{
			thrwcnt++;
			ThrowTimer();
		}
		if (InBeam && ShadowObject)
        {
            GameObject.Destroy(ShadowObject);
        }
	}

    /// <summary>
    /// Starts ray checks at once, skipping the ThrowFPSCount frame delay.
    /// </summary>
    public virtual void MakeItTrue()
	{
		HasBeenThrown = true;
    }

    public virtual void FixedUpdate()
	{
		if (HasBeenThrown)
		{
			// Cached offset point where the goal effect spawns, taken before the rays of this step.
			tp = new Vector3(transform.position.x + LocationX, transform.position.y + LocationY, transform.position.z + LocationZ);
			// Rays run only in flight; CauseDrop clears HasBeenThrown once the object is at rest,
			// which stops them.
			CheckRayCasts();
		}
	}

    /// <summary>
    /// Leaving a bonus ring stores its score; goal scoring below adds it.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "bonusring")
        {
            bonusringscore = BonusRingScore;
        }
	}

    public virtual void KillParentNow()
	{
		GameObject.Destroy(gameObject);
	}

    public virtual void CheckTag(RaycastHit hitObject, Vector3 volcty)
	{
        // Takes the absolute value of each component, so only speed per axis matters, not
        // direction.
        Vector3 mod = volcty;
        if (!(mod.x >= 0f))
        {
            mod.x = mod.x * -1f;
        }
		if (!(mod.y >= 0f))
        {
            mod.y = mod.y * -1f;
        }
		if (!(mod.z >= 0f))
        {
            mod.z = mod.z * -1f;
        }
		int fatalCount = 0;
		int index = 0;
		// A tag listed more than once is counted again; this only adds to fatalCount and
		// recomputes the same ExplodePower.
		for (; index < DeathTags.Length; index++)
		{
            if (DeathTags[index] == hitObject.collider.tag)
			{
				// Example: velocity (-3,4,0) and DeathVelocities (2,10,10) give mod (3,4,0); only
				// x passes, so fatalCount is 1 and the object dies.
				if (!(mod.x < DeathVelocities.x))
				{
					fatalCount++;
				}
				if (!(mod.y < DeathVelocities.y))
				{
					fatalCount++;
				}
				if (!(mod.z < DeathVelocities.z))
				{
					fatalCount++;
				}
				// Same example: ExplodePower is ExplosionSpeedMutiplyer times 5, the length of
				// (3,4,0).
				ExplodePower = ExplosionSpeedMutiplyer * (mod - Vector3.zero).magnitude;
            }
        }
		// A hit on a surface whose tag is not in DeathTags leaves fatalCount at 0 and goes to
		// CauseDrop.
		if (fatalCount > 0)
		{
			deathpos = hitObject.point;
			CauseDeath();
        }
		else
		{
			CauseDrop();
		}
		// This runs even after CauseDeath, since Destroy takes effect at the end of the frame;
		// hasGoal keeps CauseGoal to one call even when several rays hit the goal in one step.
		if (hitObject.collider.tag == GoalObjectTagString && !hasGoal)
		{
			hasGoal = true;
            CauseGoal(hitObject.collider.gameObject);
        }
    }

	public virtual void CheckRayCasts()
	{
		// The same hit struct is reused for all six rays, and each CheckTag call gets the current
		// velocity, so one physics step may run CheckTag up to six times.
		RaycastHit hit = default(RaycastHit);
		if (DistanceUp > 0f && Physics.Raycast(transform.position, transform.up, out hit, DistanceUp, HitableLayers))
        {
            CheckTag(hit, transform.rigidbody.velocity);
        }
        if (DistanceDown > 0f && Physics.Raycast(transform.position, -1f * transform.up, out hit, DistanceDown, HitableLayers))
        {
            CheckTag(hit, transform.rigidbody.velocity);
        }
        if (DistanceForward > 0f && Physics.Raycast(transform.position, transform.forward, out hit, DistanceForward, HitableLayers))
        {
            CheckTag(hit, transform.rigidbody.velocity);
        }
        if (DistanceBack > 0f && Physics.Raycast(transform.position, -1f * transform.forward, out hit, DistanceBack, HitableLayers))
        {
            CheckTag(hit, transform.rigidbody.velocity);
        }
        if (DistanceRight > 0f && Physics.Raycast(transform.position, transform.right, out hit, DistanceRight, HitableLayers))
        {
            CheckTag(hit, transform.rigidbody.velocity);
        }
        if (DistanceLeft > 0f && Physics.Raycast(transform.position, -1f * transform.right, out hit, DistanceLeft, HitableLayers))
        {
            CheckTag(hit, transform.rigidbody.velocity);
        }
	}

    public virtual void OnDrawGizmos()
	{
		// Recomputes the offset point so the gizmos follow edits in the editor; the colours are
		// green up, cyan down, blue forward, magenta back, yellow left and red right.
		tp = new Vector3(transform.position.x + LocationX, transform.position.y + LocationY, transform.position.z + LocationZ);
		Gizmos.color = Color.green;
		Gizmos.DrawRay(tp, transform.up * DistanceUp);
		Gizmos.color = Color.cyan;
		Gizmos.DrawRay(tp, -1f * (transform.up * DistanceDown));
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(tp, transform.forward * DistanceForward);
		Gizmos.color = Color.magenta;
		Gizmos.DrawRay(tp, -1f * (transform.forward * DistanceBack));
		Gizmos.color = Color.yellow;
		Gizmos.DrawRay(tp, -1f * (transform.right * DistanceLeft));
		Gizmos.color = Color.red;
		Gizmos.DrawRay(tp, transform.right * DistanceRight);
	}

    public virtual void CauseDeath()
	{
		// Throw stats are written at most once, and only when stats are enabled and cheats are
		// off.
		if (StatsOnOff && cheatson == 0 && !tsset)
		{
			tsset = true;
			if (ThrowStatToAdd != string.Empty)
			{
				// Each stat name updates three keys: the player name, then c, t or lt, then the
				// stat name. Each key is read, increased by the amount and written back.
				PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd) + ThrowStatAmount);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd) + ThrowStatAmount);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd) + ThrowStatAmount);
			}
			if (ThrowStatToAdd2 != string.Empty)
			{
				PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd2, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd2) + ThrowStatAmount2);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd2, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd2) + ThrowStatAmount2);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd2, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd2) + ThrowStatAmount2);
			}
			if (ThrowStatToAdd3 != string.Empty)
			{
				PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd3, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd3) + ThrowStatAmount3);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd3, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd3) + ThrowStatAmount3);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd3, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd3) + ThrowStatAmount3);
			}
			if (ThrowStatToAdd4 != string.Empty)
			{
				PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd4, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd4) + ThrowStatAmount4);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd4, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd4) + ThrowStatAmount4);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd4, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd4) + ThrowStatAmount4);
			}
			if (ThrowStatToAdd5 != string.Empty)
			{
				PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd5, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + ThrowStatToAdd5) + ThrowStatAmount5);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd5, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + ThrowStatToAdd5) + ThrowStatAmount5);
				PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd5, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + ThrowStatToAdd5) + ThrowStatAmount5);
			}
		}
		// The flag stops a second DeathPrefab if another ray reaches CauseDeath before the object
		// is destroyed.
		if (!spawnedDeathObject)
		{
			spawnedDeathObject = true;
			Instantiate(DeathPrefab, deathpos, transform.rotation);
		}
		KillParentNow();
	}

    public virtual void ThrowTimer()
	{
		if (thrwcnt > ThrowFPSCount)
		{
			HasBeenThrown = true;
			ThrowCounter = false;
			OnGround = false;
		}
	}

    public virtual void CauseDrop()
	{
		// Only an exact zero velocity counts as at rest; otherwise the object keeps flying and the
		// rays keep running.
		if (transform.rigidbody.velocity == Vector3.zero)
		{
			// Restores gravity-driven physics and resets the flags set during the throw.
			transform.rigidbody.isKinematic = false;
			transform.rigidbody.useGravity = true;
			OnGround = true;
			InBeam = false;
			HasBeenThrown = false;
		}
	}

    public virtual void CauseGoal(GameObject goalObject)
	{
		GoalVars gvars = null;
		float bonus = default(float);
		gvars = (GoalVars)goalObject.GetComponent(typeof(GoalVars));
		// Expects a Damage component; when it is on fire the on-fire bonuses apply, otherwise both
		// stay 0.
		if (((Damage)gameObject.GetComponent(typeof(Damage))).onfire)
		{
			bonus = OnFireBonus;
			fcreditbonus = OnFireCreditBonus;
		}
		bool sick = false;
        // The cow is sick only when a SickCow component exists and reports IsSick.
        if (GetComponent(typeof(SickCow)) && ((SickCow)GetComponent(typeof(SickCow))).IsSick)
        {
            sick = true;
        }
        else
        {
            sick = false;
        }
		if (sick)
		{
			if (cheatson == 0)
			{
				// A sick goal subtracts SickCowScore from the player's tScore and
				// CreditToSubOnSick from credits.
				PrefFix.SetIntVal(lcs.CurrentPlayer + "tScore", PrefFix.GetIntVal(lcs.CurrentPlayer + "tScore") - SickCowScore);
				lcs.CurrentCredits = lcs.CurrentCredits - CreditToSubOnSick;
			}
		}
		else
		{
			if (cheatson == 0)
			{
				// Example: BaseScore 100, a bonus ring of 50 that was left, and an on-fire bonus
				// of 25 add 175 to tScore.
				PrefFix.SetIntVal(lcs.CurrentPlayer + "tScore", (int)(PrefFix.GetIntVal(lcs.CurrentPlayer + "tScore") + (BaseScore + bonusringscore + bonus)));
				lcs.CurrentCredits = lcs.CurrentCredits + CreditToAddOnGoal + fcreditbonus;
			}
			// Goal and cow stats need CowsPutInBy above zero, and each is written only once.
			if (StatsOnOff && cheatson == 0 && CowsPutInBy > 0)
			{
				if (GoalStatToAdd != string.Empty && !gsset)
				{
					gsset = true;
					PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + GoalStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + GoalStatToAdd) + GoalStatAmount);
					PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + GoalStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + GoalStatToAdd) + GoalStatAmount);
					PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + GoalStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + GoalStatToAdd) + GoalStatAmount);
				}
				if (CowStatToAdd != string.Empty && !csset)
				{
					csset = true;
					PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + CowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + CowStatToAdd) + CowStatAmount);
					PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + CowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + CowStatToAdd) + CowStatAmount);
					PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + CowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + CowStatToAdd) + CowStatAmount);
				}
			}
			// The plate-spawn count grows only without an on-fire bonus; the level's CowsIn total
			// below grows either way, with or without cheats.
			if (bonus <= 0f)
			{
				PlayerPrefs.SetInt("CowsInForPlateSpawn", PlayerPrefs.GetInt("CowsInForPlateSpawn") + CowsPutInBy);
			}
			lcs.CowsIn = lcs.CowsIn + CowsPutInBy;
		}
		// Only one goal effect from this object exists at a time; an earlier one is removed before
		// the new one spawns at tp.
		if (GoalGameObject)
		{
			GameObject.Destroy(GoalGameObject);
		}
		// AngleAxis of zero degrees is the identity rotation.
		GoalGameObject = (GameObject)Instantiate(GoalHitPrefab, tp, Quaternion.AngleAxis(0f, Vector3.up));
		if (SpawnExtraWhenOnFire && ((Damage)gameObject.GetComponent(typeof(Damage))).onfire && ExtraGoalPrefab)
        {
            Instantiate(ExtraGoalPrefab, transform.position, Quaternion.AngleAxis(0f, Vector3.up));
        }
        // The sign, if found by name, shows SickCowScore as a positive number for a sick goal, and
        // otherwise the same sum that was added to tScore.
        GameObject vortext = GameObject.Find("VortexGateText");
		VortexSignPoints vsp = null;
        if (vortext)
        {
            vsp = (VortexSignPoints)vortext.GetComponent(typeof(VortexSignPoints));
            if (vsp)
            {
                if (sick)
                {
                    vsp.LastPointsScored = SickCowScore;
                }
                else
                {
                    vsp.LastPointsScored = (float)(BaseScore + bonusringscore) + bonus;
                }
            }
        }
		KillParentNow();
	}

    public virtual void Main()
	{
	}
}
