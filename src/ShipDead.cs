/*
 * Holds only a respawn delay value that can be set in the inspector.
 */
using UnityEngine;

public class ShipDead : MonoBehaviour 
{
	public float TimeToReSpawn;
	
} 
