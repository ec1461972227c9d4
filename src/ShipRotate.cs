/*
 * Turns the object each frame from mouse input. Horizontal motion yaws it about its up axis.
 * Vertical motion, checked against the current x Euler angle, picks a pitch that is written
 * straight into eulerAngles.x. Speeds and limits are reassigned at the top of Update, so they
 * override Inspector values.
 */
using System;
using UnityEngine;

[Serializable]
public class ShipRotate : MonoBehaviour
{
	public float xRotate;


	public float yRotate;


	public float maxAngle;


	public float curxAngle;


	public float xAngle;


	public float yAngle;


	public float zAngle;


	public int xSpeed;


	public int ySpeed;


	public virtual void Update()
	{
		xSpeed = 3;
		ySpeed = 3;
		maxAngle = 45;
		xAngle = 0;
		yAngle = 0;
		zAngle = 0;
		curxAngle = transform.eulerAngles.x;
		if (Input.GetAxis("Mouse X") != 0)
		{
			xAngle = Input.GetAxis("Mouse X") * xSpeed;
		}
		// Pitch defaults to 45 whenever 360 minus curxAngle exceeds maxAngle; for example,
		// curxAngle 10 gives 350, which is above 45.
		if (!(360 - curxAngle <= maxAngle))
		{
			yAngle = 45;
		}
		if (Input.GetAxis("Mouse Y") != 0)
		{
			if (!(Input.GetAxis("Mouse Y") <= 0) && !(360 - curxAngle >= maxAngle))
			{
				yAngle = 1 * -Input.GetAxis("Mouse Y") * ySpeed;
			}
			else if (!(Input.GetAxis("Mouse Y") <= 0) && !(360 - curxAngle <= maxAngle))
			{
				yAngle = 360 - maxAngle;
			}
			if (!(Input.GetAxis("Mouse Y") >= 0) && !(curxAngle >= maxAngle))
			{
				yAngle = 1 * -Input.GetAxis("Mouse Y") * ySpeed;
			}
			if (curxAngle == 0)
			{
				yAngle = Input.GetAxis("Mouse Y") * ySpeed;
			}
		}
		Vector3 local = transform.eulerAngles;
		local.x = yAngle;
		transform.eulerAngles = local;
		transform.Rotate(new Vector3(0, xAngle, 0));
	}

	public virtual void Main()
	{
	}
}
