/*
 * At start, finds the scene object named "Ship" and reads its NewShipMove component into a local
 * variable.
 */
using System;
using UnityEngine;

[Serializable]
public class SpaceShipParticalEmiters : MonoBehaviour
{
	public int intSide;


	private bool EmitNow;


	public virtual void Start()
	{
		GameObject ship = GameObject.Find("Ship");
		NewShipMove newShipMove = (NewShipMove)ship.GetComponent(typeof(NewShipMove));
	}

	public virtual void Main()
	{
	}
}
