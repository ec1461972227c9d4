/*
 * Sets the object's rotation once at start from StartRotation, optionally replacing its x, y or z
 * component with a random value. The values go straight into the quaternion's raw components, not
 * Euler angles. With LocalRotaion, each range is offset by the matching component of the current
 * rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectRotateAtStartup : MonoBehaviour {
	public Quaternion StartRotation;
	public bool RandomX;
	public bool RandomY;
	public bool RandomZ;
	public bool LocalRotaion;
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	public float minZ;
	public float maxZ;
	
	/// <summary>
	/// This runs once, at start, so the random components are drawn once.
	/// </summary>
	public virtual void Start () {
		// These are raw quaternion components of the world rotation, used only as offsets when
		// LocalRotaion is set.
		float currentX = transform.rotation.x;
		float currentY = transform.rotation.y;
		float currentZ = transform.rotation.z;
		if (RandomX) {
			if (LocalRotaion) StartRotation.x = UnityEngine.Random.Range(currentX + minX, currentX + maxX); else StartRotation.x = UnityEngine.Random.Range(minX, maxX);
		}
		if (RandomY) {
			if (LocalRotaion) StartRotation.y = UnityEngine.Random.Range(currentY + minY, currentY + maxY); else StartRotation.y = UnityEngine.Random.Range(minY, maxY);
		}
		if (RandomZ) {
			if (LocalRotaion) StartRotation.z = UnityEngine.Random.Range(currentZ + minZ, currentZ + maxZ); else StartRotation.z = UnityEngine.Random.Range(minZ, maxZ);
		}
		transform.rotation = StartRotation;
	}
}
