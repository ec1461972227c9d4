using System;
using UnityEngine;

[Serializable]
public class SpaceShipParticalEmiters : MonoBehaviour
{
	public int intSide;


	private bool EmitNow;


	public virtual void Start()
	{
		// Throws if no object named "Ship" exists; the component it looks up is not stored
		// anywhere.
		GameObject gameObject = GameObject.Find("Ship");
		NewShipMove newShipMove = null;
		newShipMove = (NewShipMove)gameObject.GetComponent(typeof(NewShipMove));
	}

	public virtual void Main()
	{
	}
}
