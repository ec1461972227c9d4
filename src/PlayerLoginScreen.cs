/*
 * Login menu that reads up to five player names from the PlayerPrefs keys Player1 to Player5.
 * Start caches the names and records whether any slot holds a value. OnGUI draws a button for each
 * stored slot and an add or edit button whose label depends on that record. Picking a slot saves
 * its key name, such as Player3, as CurrentPlayer and loads the main menu scene.
 */
using UnityEngine;

[System.Serializable]
public class PlayerLoginScreen : MonoBehaviour 
{
	public GUISkin MenuGUISkin;
	public int SpaceBetweenButtons = 50;
	public string EditScreen;
	public string MainMenu;
	public GameObject MusicObject;
	
	private string[] playerList;
	private bool EmptyList = true;
		
	public void Start()
	{
		 playerList = new string[5];
		for(int i = 1;i < 6;i++)
		{
			playerList[i-1] = PlayerPrefs.GetString("Player" + i,"");
			
			if(playerList[i-1] == "")
				playerList[i-1] = "Player1";
			else
				EmptyList = false;
		}
		
		 if(!GameObject.FindGameObjectWithTag("MusicPlayer"))
			 Instantiate(MusicObject,transform.position,transform.rotation);
	}
	
	public void OnGUI ()
	{
		GUI.skin = MenuGUISkin;
		
		for(var i = 0;i < 5;i++)
		{
			if(playerList[i] != "")
			{
				// Skips an empty key, so a filled slot after a gap is still shown.
				if(PlayerPrefs.GetString("Player" + (i+1),"") == "")
				{
					 continue;
				}
				
				// Rows keep their slot position even when earlier slots are skipped, so with
				// spacing 50 slot 3 (i = 2) is drawn at y 150.
				var spaceing = SpaceBetweenButtons + (SpaceBetweenButtons * i);
				if (GUI.Button (new Rect(Screen.width / 2 - 150 ,spaceing, 300, 50), playerList[i]))
	 			{
					PlayerPrefs.SetString("CurrentPlayer","Player" + (i+1));
					Application.LoadLevel(MainMenu);
				}
			
			}
		}
		
		string addButtonText = null;
		
		if(EmptyList)
			addButtonText = "ADD NEW PLAYERS";
		else
			addButtonText = "ADD/EDIT PLAYERS";
		
		if (GUI.Button (new Rect(Screen.width / 2 - 125,Screen.height - 60,250, 50), addButtonText))
 			Application.LoadLevel(EditScreen);
			

	}

}
