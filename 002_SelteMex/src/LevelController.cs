/*
 * Watches the kill count reported for the current level and, when it reaches that level's target,
 * ends play and shows the level complete panel. Start caches the loaded scene name. setKilledValue
 * only acts when that name and StaticVariables.currentLevel name the same level. On completion it
 * hides the controls, howl button, pause button and timer display, and tells the score panel to
 * stop timing. For levels one to nine it then requests an ad and stores progress in PlayerPrefs.
 * Level ten instead marks the game complete and removes the way to a next level.
 */
using UnityEngine;
using SelteMex;


public class LevelController : MonoBehaviour {

	public GameObject Controls;
	public GameObject HowlButton;
	public GameObject HomePause;
	public GameObject LevelComplete;	
	public GameObject nextbutton;

	public GameObject scorePanel;
	public GameObject scoreTime;
	
	/// <summary>
	/// Scene name cached in Start; every level branch requires it to match
	/// StaticVariables.currentLevel, so a currentLevel left over from another scene triggers
	/// nothing.
	/// </summary>
	private string nameLevel;

	// Use this for initialization
	void Start ()
	{
		print(StaticVariables.currentLevel);
		nameLevel = Application.loadedLevelName;
		// A stored music value of 1 means music is off, so the background source is paused; any
		// other value leaves it untouched.
		if(PlayerPrefs.GetInt("music")==1)
		{
			audio.Pause();
		}
	}
	
	/// <summary>
	/// True pauses the background source; false restarts it with Play.
	/// </summary>
	void PauseBgMusic(bool isPause)
	{
		if(isPause){
			audio.Pause();
		}else{
			audio.Play();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	 /// <summary>
	 /// Targets are 2 kills for L1, 3 for L2, 4 for L3 and 5 for L4 to L10. Each compares with ==,
	 /// so only a count equal to the target completes the level; for example on L3 a count of 4
	 /// completes it and 3 does not. Another call with the same count runs the completion steps
	 /// again.
	 /// </summary>
	 void setKilledValue(int killCount){
	 if(StaticVariables.currentLevel==1 && nameLevel =="L1")
		{
			if(killCount==2)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				// Sends setStopTime to the score panel so its timer stops before the timer display
				// is hidden.
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				// Stores this level number under "Level", then reloads the cached unlocked level
				// from "UnlockedLevel", which this class reads but never writes.
				PlayerPrefs.SetInt("Level",1);
		 		StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==2 && nameLevel =="L2")
		{
			if(killCount==3)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",2);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==3 && nameLevel =="L3")
		{
			print("Kill Count "+killCount);
			if(killCount==4)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",3);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==4 && nameLevel =="L4")
		{
			if(killCount==5)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",4);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==5 && nameLevel =="L5")
		{
			if(killCount==5)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",5);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==6 && nameLevel =="L6")
		{
			if(killCount==5)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",6);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==7 && nameLevel =="L7")
		{
			if(killCount==5)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",7);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==8 && nameLevel =="L8")
		{
			if(killCount==5)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",8);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		if(StaticVariables.currentLevel==9 && nameLevel =="L9")
		{
			if(killCount==5)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				LevelComplete.SetActive(true);
				MelrovikAds.getInterestitial("GamePlay");
				PlayerPrefs.SetInt("Level",9);
				StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
			}
		}

		// The last level requests no ad and writes no prefs; it sets isGameComplete and hides both
		// the assigned next button and the panel's Next_CButton child, so no further level is
		// offered.
		if(StaticVariables.currentLevel==10 && nameLevel =="L10")
		{
			if(killCount==5)
			{	
				Controls.SetActive(false);
				HowlButton.SetActive(false);
				HomePause.SetActive(false);
				scorePanel.SendMessage("setStopTime",true);
				scoreTime.SetActive(false);
				StaticVariables.isGameComplete = true;
				LevelComplete.SetActive(true);
				nextbutton.SetActive(false);
				// LevelComplete must have a direct child named Next_CButton; otherwise nextcBtn is
				// null and the next line throws.
				Transform nextcBtn=LevelComplete.transform.FindChild("Next_CButton");
				nextcBtn.gameObject.SetActive(false);
			}
		}
	}
	
}
