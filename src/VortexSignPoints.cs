/*
 * At Start, writes LastPointsScored with a plus sign into the TextMesh on its own object; for
 * example, 25 shows as +25.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class VortexSignPoints : MonoBehaviour
{
	public TextMesh VortextTextMesh;
	public float LastPointsScored;

	public virtual void Start()
	{
		TextMesh t = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		t.text = "+" + LastPointsScored;
	}

	public virtual void Main()
	{
	}
}
