/*
 * Component whose start and per-frame hooks are both left empty.
 */
using UnityEngine;

public class PlayerIconCameraLocation : MonoBehaviour 
{
	public void Start () 
	{
	
	}
	
	public void Update () 
	{
	
	}
}
