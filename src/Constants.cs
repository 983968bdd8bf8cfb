/*
 * Holds game-wide values, counters and flags in static fields, so any script reads and writes one
 * shared copy through the class name without needing a Constants instance. Each string field holds
 * its own name as text; the int and bool fields start at the values set here.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public static int rocketfire = 4;
	public static string lastLevelUnlock = "lastLevelUnlock";
	public static int levelSelected = 2;
	public static string totalCoins = "totalCoins";
	public static string musicPref = "musicPref";
	public static string soundPref = "soundPref";
	public static string gun2 = "gun2";
	public static string gun1 = "gun1";
	public static string gun3 = "gun3";
	public static string gun0 = "gun0";
	public static int totalCovers = 0;
	public static int coverIndex = 0;
	public static int zombiesInCover = 0;
	public static int tempKillCounter = 0;

	public static bool fired = false;
	public static bool gamePause = false;
	public static int gunSelected = 0;
	public static int totalEnemies = 0;
	public static int killCounter = 0;
	public static int headShotCounter = 0;
	public static bool gameOver = false;
	public static bool transparent = false;
	public static bool headShotDetect = false;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
