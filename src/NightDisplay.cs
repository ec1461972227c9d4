/*
 * Shows the level controller's night name on a text mesh that slides upward and destroys itself
 * DestroyTime seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class NightDisplay : MonoBehaviour
{
    public float SlideSpeed = 5f;
    public float StopTime = 3f;
    public Vector3 StopPosition; 
    public float DestroyTime = 8f;
    public float Presision = 1f;
    public GameObject nighttext;
    private float ctime;
    private float stime;
    private float sdtime;
    private bool hasstoped=false;
    private bool hasstarted=false;
    private GameObject lc;
    private LevelControler lcs;

    public virtual void  Start (){
        lc = GameObject.Find("Level-Controler");
        if(lc)lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
        ((TextMesh)nighttext.GetComponent(typeof(TextMesh))).text=lcs.nightname;
        sdtime = Time.time;
    }
    public virtual void  Update (){
        ctime = Time.time;
       transform.Translate( transform.up * SlideSpeed * Time.deltaTime);
        if ((ctime - sdtime)>DestroyTime) Destroy(gameObject);
    }
    public virtual void  Main (){}
}
