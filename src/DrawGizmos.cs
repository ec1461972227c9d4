/*
 * Draws a wire cube with sides of gizmoSize in gizmoColor at the object's position in the editor's
 * scene view.
 */
using UnityEngine;

[System.Serializable]
public class DrawGizmos : MonoBehaviour {

 public float gizmoSize = 1f;
 public Color gizmoColor = Color.blue;
 
public virtual void Update () {
 }
public virtual void OnDrawGizmos () {
Gizmos.color = gizmoColor;
Gizmos.DrawWireCube(transform.position, Vector3.one * gizmoSize);
}
public virtual void Main () {}
}
