/*
 * Drives a level's end by sending messages to the LevelController and TimerScores that Build wires
 * together, then checks panels, saved progress, the countdown label and the Chartboost HomeScreen
 * interstitial. Build has to come first in every test: it loads the level, resets StaticVariables,
 * uses up any cached interstitial and gives both components their UI objects, with one Controls
 * object shared by the two. Engine.Run moves time on between messages, so each assertion depends
 * on how many seconds have passed since Build.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

// The level's end, the countdown and score, and the interstitial that both ask for.
public class LevelEndTests
{
	GameObject controls, levelComplete, nextButton;
	LevelController controller;
	TimerScores timer;

	/// <summary>
	/// Sets up one level. The level number and the scene name are passed separately so a mismatch
	/// can be tested.
	/// </summary>
	void Build(int level, string name)
	{
		Level.Load(level, name);
		StaticVariables.currentLevel = level;
		StaticVariables.isGameComplete = false;
		// Shows any cached HomeScreen ad so each test starts with none. Later hasInterstitial
		// checks then reflect only what the level code cached or showed.
		if (Chartboost.hasInterstitial(CBLocation.HomeScreen)) Chartboost.showInterstitial(CBLocation.HomeScreen);
		GameObject lion = new GameObject("LION");
		Level.AddClips(lion, "idle", "run");
		// The lion starts on "run" so the game-over check can see it switch to "idle".
		lion.animation.Play("run");

		GameObject panel = Level.Make("ScorePanel", typeof(TimerScores));
		timer = panel.GetComponent<TimerScores>();
		// 75.4 seconds is shown as "1:15" once the first frame has run, because 75 s is 1 minute
		// 15 seconds.
		timer.myTimer = 75.4f;
		timer.myLabel = new GameObject("TimerLabel").AddComponent<UILabel>();
		timer.scoreLabel = new GameObject("ScoreLabel").AddComponent<UILabel>();
		timer.gameOverPanel = new GameObject("GameOver");
		// Starts hidden, so that showing it when time runs out can be seen.
		timer.gameOverPanel.SetActive(false);
		timer.timerPanel = new GameObject("TimerPanel");
		timer.howlPanel = new GameObject("HowlPanel");
		// Both the timer and the controller hold the same Controls object, so either one hiding it
		// shows up in controls.
		timer.controls = controls = new GameObject("Controls");

		controller = Level.Make("LevelController", typeof(AudioSource), typeof(LevelController)).GetComponent<LevelController>();
		// The music is started here so the music test can see it paused.
		controller.audio.Play();
		controller.Controls = controls;
		controller.HowlButton = new GameObject("HowlButton");
		controller.HomePause = new GameObject("HomePause");
		controller.scorePanel = panel;
		controller.scoreTime = new GameObject("ScoreTime");
		controller.LevelComplete = levelComplete = new GameObject("LevelComplete");
		levelComplete.SetActive(false);
		// Next_CButton is looked up by name under LevelComplete in the last-level test.
		new GameObject("Next_CButton").transform.parent = levelComplete.transform;
		controller.nextbutton = nextButton = new GameObject("NextButton");
	}

	/// <summary>
	/// The kill target for levels 1 to 4 is the level number plus one, and levels 5 to 9 all need
	/// 5. For example, level 3 with 3 kills keeps playing and 4 kills ends it.
	/// </summary>
	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(3, 4)]
	[InlineData(4, 5)]
	[InlineData(5, 5)]
	[InlineData(6, 5)]
	[InlineData(7, 5)]
	[InlineData(8, 5)]
	[InlineData(9, 5)]
	public void ReachingTheLevelsKillTargetEndsIt(int level, int target)
	{
		Build(level, "L" + level);
		// Runs one frame so the components are set up before any kill count arrives.
		Engine.Run(0.1f);
		controller.gameObject.SendMessage("setKilledValue", target - 1);
		Assert.False(levelComplete.activeInHierarchy);
		controller.gameObject.SendMessage("setKilledValue", target);
		Assert.True(levelComplete.activeInHierarchy);
		Assert.False(controls.activeInHierarchy || controller.HowlButton.activeInHierarchy || controller.HomePause.activeInHierarchy || controller.scoreTime.activeInHierarchy);
		Assert.Equal(level, PlayerPrefs.GetInt("Level"));
		Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));
		Assert.NotNull(GameObject.Find("TimerHandler"));
		// Once the level has ended the countdown is expected to stand still: after another second
		// it still reads the same.
		float left = timer.myTimer;
		Engine.Run(1f);
		Assert.Equal(left, timer.myTimer);
	}

	[Fact]
	public void ALevelNumberOfAnotherSceneEndsNothing()
	{
		// Level number 2 with scene L3. Three kills would meet level 2's target, yet nothing ends,
		// so ending depends on the scene matching the level.
		Build(2, "L3");
		Engine.Run(0.02f);
		controller.gameObject.SendMessage("setKilledValue", 3);
		Assert.False(levelComplete.activeInHierarchy);
	}

	[Fact]
	public void TheLastLevelCompletesTheGameWithoutNextButtons()
	{
		// Level 10 finishes the whole game. Both next buttons stay hidden, the saved Level is 0
		// and no TimerHandler is made.
		Build(10, "L10");
		Engine.Run(0.02f);
		controller.gameObject.SendMessage("setKilledValue", 5);
		Assert.True(levelComplete.activeInHierarchy && StaticVariables.isGameComplete);
		Assert.False(nextButton.activeInHierarchy);
		Assert.False(levelComplete.transform.FindChild("Next_CButton").gameObject.activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
		Assert.Null(GameObject.Find("TimerHandler"));
	}

	[Fact]
	public void MusicPausesWhenTurnedOffAndOnRequest()
	{
		Build(1, "L1");
		// A music setting of 1 means off. The first frame pauses the playing music,
		// PauseBgMusic(false) resumes it and PauseBgMusic(true) pauses it again.
		PlayerPrefs.SetInt("music", 1);
		Engine.Run(0.02f);
		Assert.False(controller.audio.isPlaying);
		controller.gameObject.SendMessage("PauseBgMusic", false);
		Assert.True(controller.audio.isPlaying);
		controller.gameObject.SendMessage("PauseBgMusic", true);
		Assert.False(controller.audio.isPlaying);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsThenTheGameOverPanels()
	{
		Build(1, "L1");
		Engine.Run(0.02f);
		Assert.Equal("1:15", timer.myLabel.text);
		// After 75.42 s in total the timer has reached zero, and the label stops at "0:00" rather
		// than going negative.
		Engine.Run(75.4f);
		Assert.Equal("0:00", timer.myLabel.text);
		// Caches an ad so that the game-over step, within 0.3 s, can show it. The last assertion
		// expects it to have been used up.
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		Engine.Run(0.3f);
		Assert.True(timer.gameOverPanel.activeInHierarchy);
		Assert.False(timer.timerPanel.activeInHierarchy || timer.howlPanel.activeInHierarchy || controls.activeInHierarchy);
		Assert.True(GameObject.Find("LION").animation.IsPlaying("idle"));
		Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
	}

	[Fact]
	public void StoppedTimerFreezesAndScoresAddUp()
	{
		Build(1, "L1");
		Engine.Run(1f);
		timer.gameObject.SendMessage("setStopTime", true);
		float left = timer.myTimer;
		Engine.Run(1f);
		Assert.Equal(left, timer.myTimer);

		// setScore adds to the total rather than replacing it: 5 + 7 gives 12 in both the label
		// and StaticVariables.mScore.
		timer.gameObject.SendMessage("setScore", 5);
		timer.gameObject.SendMessage("setScore", 7);
		Assert.Equal("12", timer.scoreLabel.text);
		Assert.Equal(12, StaticVariables.mScore);
	}

	[Fact]
	public void AReadyInterstitialShowsAtOnce()
	{
		Build(1, "L1");
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		// When an ad is already cached, getInterestitial shows it at once and starts no
		// TimerHandler.
		SelteMex.MelrovikAds.getInterestitial("GamePlay");
		Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
		Assert.Null(GameObject.Find("TimerHandler"));
	}

	[Fact]
	public void AMissingInterstitialIsRetriedEachSecondUntilShown()
	{
		Build(1, "L1");
		// canCallAdFail starts false. When no ad is cached, the call is expected to cache one,
		// show it within 0.2 s and set canCallAdFail back to true.
		SelteMex.MelrovikAds.canCallAdFail = false;
		SelteMex.MelrovikAds.getInterestitial("GamePlay");
		Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));
		Engine.Run(0.2f);
		Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
		Assert.True(SelteMex.MelrovikAds.canCallAdFail);
		Assert.Null(GameObject.Find("TimerHandler"));
	}

	[Fact]
	public void TimerRetryCachesAnAdThenShowsItAndStops()
	{
		Build(1, "L1");
		// aTime runs on real time, so Thread.Sleep is used rather than Engine.Run. After 1.5 s no
		// ad is waiting, and the loop then polls for up to 50 × 100 ms, running frames, until
		// aTime disables itself.
		SelteMex.TimerHandler.SetTimer();
		System.Threading.Thread.Sleep(1500);
		Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
		for (int wait = 0; wait < 50 && SelteMex.TimerHandler.aTime.Enabled; wait++)
		{
			System.Threading.Thread.Sleep(100);
			Engine.Run(0.1f);
		}
		Assert.False(SelteMex.TimerHandler.aTime.Enabled);
		Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
	}
}
