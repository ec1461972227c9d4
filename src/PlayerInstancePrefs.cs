/*
 * Holds a player name string and keeps its game object alive across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInstancePrefs : MonoBehaviour 
{   
    public string cplayername;
    
    public void Awake() {

        DontDestroyOnLoad(transform.gameObject);
        
    }
        
            
}
