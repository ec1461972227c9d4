/*
 * Shows a whole-second countdown in this object's TextMesh once the controller's CTimeLeft drops
 * below StartTimeAt, and shows blank text otherwise.
 */
using UnityEngine;

[System.Serializable]

public class EndTimer: MonoBehaviour {
public int StartTimeAt = 17;
int ttime;
int cdtime;
GameObject lc;
LevelControler lcs;
public void Start() {
lc = GameObject.Find("Level-Controler");
lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
cdtime = StartTimeAt;
((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = string.Empty;	
}
public void Update() {
ttime = (int)lcs.CTimeLeft;
if(ttime < StartTimeAt) {
// The counter drops one step per frame toward the truncated time. For example, from 17 with
// CTimeLeft at 15, it shows 16 and then 15.
if(ttime < cdtime) {
cdtime -= 1;
((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = cdtime.ToString();	
}
}else
((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = string.Empty;	
}
}
