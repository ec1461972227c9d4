using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
[Serializable]
public class AIRunObject : MonoBehaviour
{
    public virtual void Start()
    {
        // Sets inrun on the parent's aiscript, and skips it when the parent has none.
        var a = (aiscript)(((Component)((Transform)((Component)(base.transform)).transform).parent)).transform.GetComponent("aiscript"); if ((bool)(UnityEngine.Object)(a)) a.inrun = true;
    }
    public virtual void Main()
    {
    }
}
