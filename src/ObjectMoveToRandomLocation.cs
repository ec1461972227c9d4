/*
 * Places ObjectToMove at a random point within the configured x, y and z ranges when the scene
 * starts.
 */
using UnityEngine;

[System.Serializable]
public class ObjectMoveToRandomLocation : MonoBehaviour
{
    public GameObject ObjectToMove;
    public GameObject ObjectToSpawn;
    public float RandomXMin;
    public float RandomXMax;
    public float RandomYMin;
    public float RandomYMax;
    public float RandomZMin;
    public float RandomZMax;
    private GameObject lc;
    
    public virtual void  Start (){
		    float ux;
            float uy;
            float uz;
            lc = GameObject.Find("Level-Controler");
            ux = Random.Range (RandomXMin, RandomXMax);
            uy = Random.Range (RandomYMin, RandomYMax);
            uz = Random.Range(RandomZMin, RandomZMax);
            ObjectToMove.transform.position = new Vector3(ux, uy, uz);
            if (ObjectToSpawn)    {
                // The spawned object appears at height 5 above the chosen x and z and faces
                // straight down, with its up axis along the level controller's forward.
                Instantiate(ObjectToSpawn, new Vector3(ux, 5, uz), Quaternion.LookRotation(-Vector3.up, lc.transform.forward));
            }
    }
    
        public virtual void  Main(){}
}
