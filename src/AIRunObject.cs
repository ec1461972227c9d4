/*
 * On start, sets the inrun flag on the parent's aiscript component, when the parent has one.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
[Serializable]
public class AIRunObject : MonoBehaviour
{
    public virtual void Start()
    {
        var ai = (aiscript)transform.parent.GetComponent("aiscript"); if (ai) ai.inrun = true;
    }
    public virtual void Main()
    {
    }
}
