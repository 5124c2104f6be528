/*
 * Saves and loads UIController's last unlocked level number under one PlayerPrefs key. A missing
 * key, or a stored value of zero, loads as level 1.
 */
using UnityEngine;

public class SaveData : MonoBehaviour 
{
	void Start () 
    {
        
	}
	
	void Update () 
    {
	
	}
    public static void SaveLastLevel()
    {
        PlayerPrefs.SetInt("ISN_Last_Level", UIController.instance.lastUnlockedLevelNumber);
    }
    public static void RetrieveLastLevel()
    {
        // GetInt returns 0 for a missing key, so a first run and a saved zero both fall back to 1.
        if (PlayerPrefs.GetInt("ISN_Last_Level") != 0)
        {
            UIController.instance.lastUnlockedLevelNumber = PlayerPrefs.GetInt("ISN_Last_Level");
        }
        else
        {
            UIController.instance.lastUnlockedLevelNumber = 1;
        }
    }
}
