/*
 * Empty component: Update and Main have no body, so it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class DamageEffect : MonoBehaviour {

 public virtual void Update () {
 }

public virtual void Main () {}
}
