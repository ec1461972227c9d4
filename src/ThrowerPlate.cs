/*
 * Launches throwable objects that enter its trigger along one of two launcher transforms. At a
 * fixed interval it also fires an arch particle from the same launcher to preview the path. Start
 * tilts the launchers by minus and plus ThrowAngle about x, and Update picks the bottom one
 * whenever the plate is turned away from world up.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ThrowerPlate : MonoBehaviour
{
	public float ThrowingForce;

	public GameObject ArchParticle;

	public float ThrowAngle = 45f;

	public float TimeBetweenArchDisplay = 3f;

	public Transform ArchLauncherTop;

	public Transform ArchLauncherBottom;

	public string GroundTag;

	public float GroundDistance;

	public bool ShowArch = true;

	private float ctime;

	private float stime;

	private Transform cArchLauncher;

	public bool IsInverted;

    public virtual void Start()
	{
		Vector3 tarang = new Vector3(transform.eulerAngles.x - ThrowAngle, transform.eulerAngles.y, transform.eulerAngles.z);
		Vector3 barang = new Vector3(transform.eulerAngles.x + ThrowAngle, transform.eulerAngles.y, transform.eulerAngles.z);
		ArchLauncherTop.eulerAngles = tarang;
		ArchLauncherBottom.eulerAngles = barang;
		ctime = Time.time;
		// Backdating the last spawn by one interval makes the first arch appear on the next frame
		// rather than after a full wait.
		stime = ctime - TimeBetweenArchDisplay;
		cArchLauncher = ArchLauncherTop;
	}

	public virtual void Update()
	{
		ctime = Time.time;
		// A dot product above 0.99 means the plate's up is within about 8 degrees of world up; any
		// more tilt selects the bottom launcher.
		if (!(Vector3.Dot(transform.up, Vector3.up) > 0.99f))
		{
            cArchLauncher = ArchLauncherBottom;
        }
        else
        {
            cArchLauncher = ArchLauncherTop;
        }
        if (!(ctime - stime > TimeBetweenArchDisplay))
        {
            return;
        }
        if (ShowArch)
        {
            SpawnArchParticle();
        }
	}

	public virtual void SpawnArchParticle()
	{
		GameObject proj = (GameObject)Instantiate(ArchParticle, cArchLauncher.position, cArchLauncher.rotation);
		proj.rigidbody.AddForce(proj.transform.forward * ThrowingForce);
		stime = Time.time;
	}

    public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.GetComponent(typeof(ThrowableObject)))
		{
			ThrowableObject tho = (ThrowableObject)other.transform.GetComponent(typeof(ThrowableObject));
			other.rigidbody.isKinematic = false;
			other.rigidbody.useGravity = true;
			// The force follows the launcher chosen in the latest Update; ThrowCounter starts the
			// frame delay in ThrowableObject before its ray checks.
			other.rigidbody.AddForce(cArchLauncher.forward * ThrowingForce);
			tho.InBeam = true;
			tho.ThrowCounter = true;
		}
	}

    public virtual void Main()
	{
	}
}
