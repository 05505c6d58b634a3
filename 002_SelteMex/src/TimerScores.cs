/*
 * Counts a label down from myTimer seconds in m:ss form. At zero it shows the game-over panel 0.2
 * seconds later, hides the timer, howl and controls panels, idles the LION object and requests an
 * interstitial ad. setStopTime freezes the countdown; setScore adds to a total mirrored into
 * StaticVariables.mScore.
 */
using UnityEngine;

public class TimerScores : MonoBehaviour
{
	public GameObject gameOverPanel, timerPanel,howlPanel, controls;
	private int oldT;
	private int newT;	
	private bool stopTime=false;
	private int score=0;
	private GameObject playerChar;
	
	void Start ()
	{
		print ("??"+this.gameObject.name);
		// Stays null if no active LION object exists, and callGameOver then throws.
		playerChar = GameObject.Find ("LION");
		SelteMex.MelrovikAds.destroyBanners ();
    }
	 public UILabel myLabel ;
	 public UILabel scoreLabel ;
	  public float myTimer = 10;
    
   	
	void Update()
    {		
		if(stopTime){
			return;
		}

		if(myTimer >0 ){
			myTimer-= Time.deltaTime;		
			// The clamp keeps the label from going negative and lets the zero check fire this
			// frame. After that the outer check fails, so callGameOver is invoked only once.
			if(myTimer < 0f){
				myTimer = 0f;
			}
			// For example, 75.4 seconds gives minutes 1 and seconds 15, shown as 1:15.
			int minutes		= Mathf.FloorToInt(myTimer/60);
			int seconds 	= Mathf.FloorToInt(myTimer-minutes*60);
			string timeString 	= string.Format("{0:0}:{1:00}", minutes, seconds);
			myLabel.text=timeString;				
			
		    if (myTimer <= 0.0f)
		    {
				Invoke("callGameOver",0.2f);
						print ("Seconds"+seconds);
		    }
		}

    }
	
	void timeUpdate(){
		newT = (int)Time.timeSinceLevelLoad;
		
	}
	

	void setStopTime(bool stop){
		stopTime = stop;
	}
	

	void setScore(int inGameScore){
		// The score accumulates: calls with 5 and then 10 show 15.
		score += inGameScore;
		StaticVariables.mScore =  score ;
		string sc= string.Format("{0}", StaticVariables.mScore);
		scoreLabel.text = sc;
	}
	
	void callGameOver(){
		SelteMex.MelrovikAds.getInterestitial("GamePlay");
		playerChar.animation.Stop ();
		playerChar.animation.Play("idle");
		string timeString = string.Format("{0:0}:{1:00}",0,0);
		myLabel.text=timeString;
		gameOverPanel.SetActive(true);
		timerPanel.SetActive(false);
		howlPanel.SetActive (false);
		controls.SetActive(false);
	}

}
