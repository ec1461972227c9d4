/*
 * Keeps lives, score and a start flag on an object that survives scene loads through
 * DontDestroyOnLoad. In the editor it draws a blue wire sphere of radius DrawScale to mark the
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class StoredVariables : MonoBehaviour
{
	public float DrawScale;


	public int CLives;


	public int CScore;


	public bool StartPass;


	public StoredVariables()
	{
		DrawScale = 1;
		StartPass = true;
	}

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, DrawScale);
	}

	public virtual void Main()
	{
	}
}
