/*
 * Draws an achievement screen with Unity's immediate-mode GUI. Start reads the current player key
 * from PlayerPrefs and builds a per-achievement unlocked flag array. Each OnGUI pass then draws a
 * header, a button that loads the MainMenu scene, and a grid of icons and labels. Unlocked entries
 * show their own texture and label, while locked ones share the lock texture and a fixed text. The
 * flags are read only once, in Start, so PlayerPrefs changes made while this screen is open appear
 * only after it reloads.
 */
using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public class AchievementLevel : MonoBehaviour
{
    public GUISkin MenuGUISkin;
    public string[] AchievementsList;
    public string[] AchievementLabel;
    public Texture[] AchievementTexture;
    public Texture AchievementLockTexture;
    public int Columns;
    public int Rows = 3;
    public float LabelHightOffset;
    public float LabelWidth;
    public float LabelHeight;
    public float DistanceBetweenRows;
    public float DistanceBetweenColumns;
    public float StartRowPosition;
    public float StartColumnPosition;
    public float IconWidth;
    public float IconHeight;
    public string MainMenu;
    /// <summary>
    /// Holds one entry per AchievementsList item, 1 when unlocked and 0 otherwise, indexed in
    /// parallel with AchievementTexture and AchievementLabel.
    /// </summary>
    private int[] UnlockedAchievements;
    private string CurrentPlayer;
    private int ccol;
    private int crow;
    private float ccoldist;
    private float crowdist;
    public virtual void Start()
    {
        CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", "Player1");
        GetLockedAchievements();
        ccoldist = StartColumnPosition;
        crowdist = StartRowPosition;
    }
    public virtual void OnGUI()
    {
        GUI.skin = MenuGUISkin;
        // CurrentPlayer holds a key such as "Player1", and the display name is stored under that
        // key, so the header shows that stored name.
        GUI.Label(new Rect(0, 0, Screen.width, 18), PlayerPrefs.GetString(CurrentPlayer, string.Empty) + "\'s Achievements");
        if (GUI.Button(new Rect(Screen.width - 225, Screen.height - 80, 200, 75), "Main Menu")) Application.LoadLevel(MainMenu);
        CreateIconsForAchievements();
    }
    public virtual void CreateIconsForAchievements()
    {
        // The cursor is reset on every call because OnGUI runs more than once per frame, and each
        // pass must lay the grid out from the same origin.
        ccol = 0;
        crow = 0;
        ccoldist = StartColumnPosition;
        crowdist = StartRowPosition;
        var a = 0; while (a < AchievementsList.Length){
            if (UnlockedAchievements[a] == 0)
            {
                GUI.DrawTexture(new Rect(ccoldist, crowdist, IconWidth, IconHeight), AchievementLockTexture);
                GUI.Label(new Rect(ccoldist - IconWidth / 2, crowdist + LabelHightOffset, LabelWidth, LabelHeight), "Achievement Locked");
            }
            else
            {
                GUI.DrawTexture(new Rect(ccoldist, crowdist, IconWidth, IconHeight), AchievementTexture[a]);
                GUI.Label(new Rect(ccoldist - IconWidth / 2, crowdist + LabelHightOffset, LabelWidth, LabelHeight), AchievementLabel[a]);
            }
            // Moves the cursor right. After Columns icons it wraps to the next row, and after Rows
            // rows it returns to the start row, so with Columns 4 and Rows 3 the 13th icon draws
            // over the first. With Columns left at 0, ccol never equals it, so every icon stays on
            // one row.
            ccoldist += DistanceBetweenColumns;
            ccol++;
            if (ccol == Columns)
            {
                ccol = 0;
                ccoldist = StartColumnPosition;
                crowdist += DistanceBetweenRows;
                crow++;
                if (crow == Rows)
                {
                    crowdist = StartRowPosition;
                    crow = 0;
                }
            }
            ++a;
        }
    }
    public virtual void GetLockedAchievements()
    {
        UnlockedAchievements = new int[AchievementsList.Length];
        {
            var a = 0; for (; a < AchievementsList.Length; ++a)
            {
                // Flags are stored per player as CurrentPlayer followed by the achievement name,
                // e.g. "Player1MegaKill", and any nonzero value counts as unlocked.
                if (PlayerPrefs.GetInt(CurrentPlayer + AchievementsList[a], 0) != 0) UnlockedAchievements[a] = 1; else UnlockedAchievements[a] = 0;
            }
        }
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
