/*
 * On Start, copies ExplosviePower into the ExplosionAdvanced component on the referenced Explosvie
 * object, when that component exists.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ThrownPartsExploderSettings : MonoBehaviour
{
	public GameObject Explosvie;

	public float ExplosviePower;

	public virtual void Start()
	{
		ExplosionAdvanced exp = (ExplosionAdvanced)Explosvie.GetComponent(typeof(ExplosionAdvanced));
        if (exp)
        {
            exp.explosionPower = ExplosviePower;
        }
    }

    public virtual void Main()
	{
	}
}
