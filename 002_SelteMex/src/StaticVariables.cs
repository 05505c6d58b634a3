/*
 * Static settings and counters shared by scripts without any instance. The values persist across
 * scene loads until changed, starting from the initializers shown, such as health 100 and level 1
 * of 10.
 */
using UnityEngine;

public class StaticVariables
{
	public static bool soundsEnabled = true;
	public static bool soundBool = true;
	public static bool musicBool = true;
	public static bool isHorseMoving = false;
	public static bool isHorseDead = false;
	public static bool game_Pause = false;
	public static bool isHorseAnimatingJumporRearUp = false;
	public static bool isStandAnimRunning = false;
	public static bool isGameComplete = false;
	public static bool settingButton = false;
	/// <summary>
	/// TimerScores.setScore overwrites this with its running total.
	/// </summary>
	public static int mScore = 0;
	public static int ColliderCounter = 0;
	public static int CrossHurdle = 0;
	public static int CarrotCount = 0;
	public static int TreeCount = 0;
	
	public static int mHealth = 100;
	public static int score_increment= 5;
	public static int health_decrement = 10;
	public static int MaxLevels = 10;
	public static int currentLevel = 1;
	public static int unlockedLevel = 1;
	
	public static int wolfNumber=1;
}
