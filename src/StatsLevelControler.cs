/*
 * Shows a stats screen for the player named in PlayerPrefs "CurrentPlayer". Start reads one saved
 * integer per StatList entry and builds three newline-joined columns of labels, colons and values.
 * OnGUI draws these side by side at fixed x offsets 10, 350 and 400, with a button that loads the
 * MainMenu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class StatsLevelControler : MonoBehaviour
{
	public GUISkin MenuGUISkin;


	public GUIStyle GUIStatLabelStyle;


	public GUIStyle GUIStatValueStyle;


	public string MainMenu;


	public string[] StatList;


	public string[] StatLabel;


	private string CurrentPlayer;


	private int[] StatValues;


	private string AllStatsLabels;


	private string AllStatsDivider;


	private string AllStatsValues;


	public virtual void Start()
	{
		CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", "Player1");
		GetAllStats();
	}

	public virtual void GetAllStats()
	{
		StatValues = new int[StatList.Length];
		for (int i = 0; i < StatList.Length; i++)
		{
			// Reads the key player + "lt" + stat name with default 0, for example
			// "Player1ltKills". StatLabel needs an entry at every index used for StatList.
			StatValues[i] = PlayerPrefs.GetInt(CurrentPlayer + "lt" + StatList[i], 0);
			AllStatsLabels += StatLabel[i] + "\n";
			AllStatsDivider += ":\n";
			AllStatsValues += StatValues[i] + "\n";
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = MenuGUISkin;
		// The header shows the string stored under the player key itself, followed by "'s Stats".
		GUI.Label(new Rect(0, 0, Screen.width, 32), PlayerPrefs.GetString(CurrentPlayer) + "'s Stats");
		GUI.Label(new Rect(10, 48, Screen.width - 10, Screen.height - 48), AllStatsLabels, GUIStatLabelStyle);
		GUI.Label(new Rect(350, 48, Screen.width - 350, Screen.height - 48), AllStatsDivider, GUIStatValueStyle);
		GUI.Label(new Rect(400, 48, Screen.width - 400, Screen.height - 48), AllStatsValues, GUIStatValueStyle);
		if (GUI.Button(new Rect(Screen.width - 225, Screen.height - 80, 200, 75), "Main Menu"))
		{
			Application.LoadLevel(MainMenu);
		}
	}

	public virtual void Main()
	{
	}
}
