/*
 * Captures objects that enter its trigger with a tag listed in TrapableTags. It scores each one
 * from its ThrowableObject, SickCow and Damage components, and adds points, credits and stat
 * counters for the current player through CurrentLevelVars. It then shows an effect and a points
 * display and destroys the object. Start must have found Level-Controler first, because SetPoints
 * reads lcs and PrefFix.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class am : MonoBehaviour
{
	public GameObject TrapEffect;
	public GameObject TrapDestroyPoints;
	public string[] TrapableTags;
	public int cpoints;
	public int KillAfterNumber = 1;
	public string GoalStatToAdd = String.Empty;
	public int GoalStatAmount = 1;
	public string CowStatToAdd = String.Empty;
	public int CowStatAmount = 1;
	public bool KillParent = true;
	public bool AttachEffectToParent;
	public GameObject SpawnWhenOnFire;
	public AudioClip CowCaptureSound;
	private GameObject lc;
	private LevelControler lcs;
	private CurrentLevelVars PrefFix;
	private GameObject parrentobj;
	private int Credits;
	private bool issick;
	private bool onfire;

	public virtual void OnTriggerEnter(Collider other)
	{
		int i = 0;
		// Stops at the first matching tag, so one trigger entry traps an object at most once even
		// if its tag repeats in the list.
		for(; i < TrapableTags.Length; i++)
		{
			if (other.tag == TrapableTags[i])
			{
				this.TrapObject(other.gameObject);
				break;
			}
		}
	}

	/// <summary>
	/// Scoring runs before the destroy, since GetPoints reads components off the object.
	/// </summary>
	public virtual void TrapObject(GameObject trapedObject)
	{
		GetPoints(trapedObject);
		SetPoints();
		if (TrapEffect)
		{
			GameObject effect = (GameObject)GameObject.Instantiate(TrapEffect, trapedObject.transform.position, transform.rotation);
			// The points display, its sound and its text appear only when TrapEffect is set as
			// well.
			if (TrapDestroyPoints)
			{
				GameObject pointsDisplay = (GameObject)GameObject.Instantiate(TrapDestroyPoints, trapedObject.transform.position, lc.transform.rotation);
				AudioSource.PlayClipAtPoint(CowCaptureSound, trapedObject.transform.position);
				// Example: Credits 20 and cpoints 150 read "$20 / Points 150".
				if (pointsDisplay.GetComponent(typeof(PointsObject)) && (PointsObject)pointsDisplay.GetComponent(typeof(PointsObject)))
				{
					((PointsObject)pointsDisplay.GetComponent(typeof(PointsObject))).PointsToDisplay = "$" + Credits + " / Points " + cpoints;
				}
			}
			if (AttachEffectToParent)
			{
				effect.transform.parent = gameObject.transform.root.gameObject.transform;
			}
		}
		UnityEngine.Object.Destroy(trapedObject);
		// Clearing the flags keeps a later object that lacks SickCow or Damage from inheriting
		// this one's state.
		issick = false;
		onfire = false;
	}

	/// <summary>
	/// Sickness takes priority over fire: a sick object subtracts SickCowScore and
	/// CreditToSubOnSick even when burning. Example: a burning healthy cow with BaseScore 100 and
	/// OnFireBonus 50 gives 150 points.
	/// </summary>
	public virtual void GetPoints(GameObject pointsObject)
	{
		if (pointsObject.GetComponent(typeof(SickCow)) && (SickCow)pointsObject.GetComponent(typeof(SickCow)))
		{
			issick = ((SickCow)pointsObject.GetComponent(typeof(SickCow))).IsSick;
		}
		if (pointsObject.GetComponent(typeof(Damage)) && (Damage)pointsObject.GetComponent(typeof(Damage)))
		{
			onfire = ((Damage)pointsObject.GetComponent(typeof(Damage))).onfire;
		}
		// Without a ThrowableObject the capture books no points or credits.
		cpoints = 0;
		Credits = 0;
		if (pointsObject.GetComponent(typeof(ThrowableObject)) && (ThrowableObject)pointsObject.GetComponent(typeof(ThrowableObject)))
		{
			ThrowableObject throwable = (ThrowableObject)pointsObject.GetComponent(typeof(ThrowableObject));
			if (issick)
			{
				cpoints = -(throwable.SickCowScore);
				Credits = -(throwable.CreditToSubOnSick);
			}
			else
			{
				if (onfire)
				{
					cpoints = throwable.BaseScore + throwable.OnFireBonus;
					Credits = throwable.CreditToAddOnGoal + throwable.OnFireCreditBonus;
				}
				else
				{
					cpoints = throwable.BaseScore;
					Credits = throwable.CreditToAddOnGoal;
				}
			}
		}
	}

	public virtual void SetPoints()
	{
		// Each total is read, increased and written back under keys prefixed by lcs.CurrentPlayer.
		PrefFix.SetIntVal(lcs.CurrentPlayer + "tScore", PrefFix.GetIntVal(lcs.CurrentPlayer + "tScore") + cpoints);
		lcs.CurrentCredits = lcs.CurrentCredits + Credits;
		if (GoalStatToAdd != String.Empty)
		{
			// Each stat goes to three counters with the prefixes c, t and lt. With player P1 and
			// GoalStatToAdd Goals, the keys are P1cGoals, P1tGoals and P1ltGoals. An empty stat
			// name skips its counters.
			PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + GoalStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + GoalStatToAdd) + GoalStatAmount);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + GoalStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + GoalStatToAdd) + GoalStatAmount);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + GoalStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + GoalStatToAdd) + GoalStatAmount);
		}
		if (CowStatToAdd != String.Empty)
		{
			PrefFix.SetIntVal(lcs.CurrentPlayer + "c" + CowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "c" + CowStatToAdd) + CowStatAmount);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "t" + CowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "t" + CowStatToAdd) + CowStatAmount);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "lt" + CowStatToAdd, PrefFix.GetIntVal(lcs.CurrentPlayer + "lt" + CowStatToAdd) + CowStatAmount);
		}
		// onfire is set apart from sickness, so a sick burning object still counts toward CowsF
		// and still spawns SpawnWhenOnFire at the VortexCenter(Clone) object.
		if (onfire)
		{
			PrefFix.SetIntVal(lcs.CurrentPlayer + "cCowsF", PrefFix.GetIntVal(lcs.CurrentPlayer + "cCowsF") + 1);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "tCowsF", PrefFix.GetIntVal(lcs.CurrentPlayer + "tCowsF") + 1);
			PrefFix.SetIntVal(lcs.CurrentPlayer + "ltCowsF", PrefFix.GetIntVal(lcs.CurrentPlayer + "ltCowsF") + 1);
			if (SpawnWhenOnFire)
			{
				GameObject.Instantiate(SpawnWhenOnFire, GameObject.Find("VortexCenter(Clone)").transform.position, Quaternion.AngleAxis(0, Vector3.up));
			}
		}
	}

	public virtual void Start()
	{
		lc = GameObject.Find("Level-Controler");
		lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
		PrefFix = (CurrentLevelVars)lc.GetComponent(typeof(CurrentLevelVars));
		if (KillParent)
		{
			parrentobj = gameObject.transform.root.gameObject;
		}
		cpoints = 0;
		Credits = 0;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
