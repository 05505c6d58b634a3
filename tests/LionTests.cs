/*
 * Builds a level with a UIController whose complete and failed panels start hidden, a
 * TouchController and a LION carrying DogScript with three sounds. It then checks the bomb defuse,
 * the lion's Sniff, Attack and Roar timings, DrinkingWater and the GameBarValues bars. The
 * constructor runs before every test, so each test starts from a fresh Level.Load. Each timing is
 * checked by running to just before and just after the expected moment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The bomb, the lion's actions, drinking, and the survival bars.
public class LionTests
{
	UIController ui;
	DogScript lion;

	public LionTests()
	{
		Level.Load();
		ui = Level.Make("UIController", typeof(UIController)).GetComponent<UIController>();
		ui.LevelCompletePanel = new GameObject("LevelComplete");
		ui.LevelFailedPanel = new GameObject("LevelFailed");
		ui.LevelCompletePanel.SetActive(false);
		ui.LevelFailedPanel.SetActive(false);
		Level.Make("CONTROL-FREAK", typeof(TouchController));
		GameObject go = Level.Make("LION", typeof(AudioSource), typeof(DogScript));
		Level.AddClips(go, "Lion_Eat", "Surprised");
		go.animation.AddClip(Level.Clip("Attack", 2), "Attack");
		lion = go.GetComponent<DogScript>();
		lion.sniff = Level.Sound("sniff");
		lion.attack = Level.Sound("attack");
		lion.bark = Level.Sound("bark");
	}

	[Fact]
	public void DefusedBombEndsTheLevelAndThePolicemanLosesHisAnimatorASecondLater()
	{
		// The fill starts at 0. The bomb is still armed at 3.9 s and defused by 4.1 s, and the
		// policeman's Animator is gone by 5.2 s.
		DefuseScript defuse = Level.Make("Defuse", typeof(AudioSource), typeof(Image), typeof(DefuseScript)).GetComponent<DefuseScript>();
		defuse._image = defuse.GetComponent<Image>();
		defuse._image.fillAmount = 0;
		defuse.audio.Play();
		defuse.uiController = ui;
		defuse.defuseButton = new GameObject("DefuseButton");
		defuse.Bomb = new GameObject("Bomb");
		defuse.PoliceMan = Level.Make("PoliceMan", typeof(Animator));
		// PlantBomb is set to true first so that its reset to false can be seen.
		defuse.PoliceMan.GetComponent<Animator>().SetBool("PlantBomb", true);
		Engine.Run(3.9f);
		Assert.False(defuse.isDefused);
		Engine.Run(0.2f);
		Assert.True(defuse.isDefused && ui.LevelCompletePanel.activeInHierarchy);
		Assert.False(defuse.defuseButton.activeInHierarchy || defuse.Bomb.activeInHierarchy || defuse.gameObject.activeInHierarchy);
		Assert.False(defuse.audio.isPlaying);
		Animator animator = defuse.PoliceMan.GetComponent<Animator>();
		Assert.False(animator.GetBool("PlantBomb"));
		Engine.Run(1.1f);
		Assert.Null(defuse.PoliceMan.GetComponent<Animator>());
	}

	[Fact]
	public void SniffPlaysLionEatFastWithItsSoundForThreeSeconds()
	{
		Engine.Run(0.02f);
		// Sniff plays Lion_Eat at three times speed with the sniff clip. isSniffing is still true
		// at 2.92 s and false at 3.12 s.
		lion.Sniff();
		Assert.True(lion.animation.IsPlaying("Lion_Eat"));
		Assert.Equal(3f, lion.animation["Lion_Eat"].speed);
		Assert.Same(lion.sniff, lion.audio.clip);
		Assert.True(lion.audio.isPlaying && lion.isSniffing);
		Engine.Run(2.9f);
		Assert.True(lion.isSniffing);
		Engine.Run(0.2f);
		Assert.False(lion.isSniffing);
	}

	[Fact]
	public void AttackAndRoarPlayTheirOwnClipsAndHoldBothFlags()
	{
		Engine.Run(0.02f);
		// Attack keeps both isAttacking and isSniffing set until somewhere between 3.42 and 3.62
		// s. Roar then uses Surprised with the bark clip and keeps both flags for roughly 1.8 s.
		lion.Attack();
		Assert.True(lion.animation.IsPlaying("Attack"));
		Assert.Equal(2f, lion.animation["Attack"].speed);
		Assert.Same(lion.attack, lion.audio.clip);
		Engine.Run(3.4f);
		Assert.True(lion.isAttacking && lion.isSniffing);
		Engine.Run(0.2f);
		Assert.False(lion.isAttacking || lion.isSniffing);

		lion.Roar();
		Assert.True(lion.animation.IsPlaying("Surprised"));
		Assert.Same(lion.bark, lion.audio.clip);
		Engine.Run(1.7f);
		Assert.True(lion.isAttacking && lion.isSniffing);
		Engine.Run(0.2f);
		Assert.False(lion.isAttacking || lion.isSniffing);
	}

	/// <summary>
	/// Builds GameBarValues with its three sliders at the given values and a waterText for the
	/// hints.
	/// </summary>
	GameBarValues Bars(float thirst, float hunger, float stamina)
	{
		GameBarValues bars = Level.Make("SetBarsValues", typeof(GameBarValues)).GetComponent<GameBarValues>();
		bars.ThirstSlider = Level.Make("ThirstSlider", typeof(Slider));
		bars.hungerSlider = Level.Make("HungerSlider", typeof(Slider));
		bars.StaminaSlider = Level.Make("StaminaSlider", typeof(Slider));
		bars.ThirstSlider.GetComponent<Slider>().value = thirst;
		bars.hungerSlider.GetComponent<Slider>().value = hunger;
		bars.StaminaSlider.GetComponent<Slider>().value = stamina;
		bars.waterText = Level.Make("WaterText", typeof(Text)).GetComponent<Text>();
		return bars;
	}

	static float Value(GameObject slider) { return slider.GetComponent<Slider>().value; }

	[Fact]
	public void DrinkingPulsesTheButtonThenFillsThirstWhileTheLionSniffs()
	{
		GameBarValues bars = Bars(0.3f, 1, 1);
		// The body collider is placed under an object named Lion_AnCorrect and is passed to every
		// trigger message below.
		DrinkingWater water = Level.Make("Water", typeof(DrinkingWater)).GetComponent<DrinkingWater>();
		water.Lion = lion.gameObject;
		water.BtnDrink = new GameObject("BtnDrink");
		Collider body = Level.Make("Body", typeof(BoxCollider)).GetComponent<Collider>();
		body.transform.parent = new GameObject("Lion_AnCorrect").transform;
		Engine.Run(0.02f);

		// While the lion is not sniffing, staying in the water adds a PingPong TweenScale to
		// BtnDrink. The scale reads near 1 after 1 s and about 0.76 after 2 s, and thirst stays at
		// 0.3.
		water.gameObject.SendMessage("OnTriggerStay", body);
		water.gameObject.SendMessage("OnTriggerStay", body);
		TweenScale pulse = water.BtnDrink.GetComponent<TweenScale>();
		Assert.Equal(UITweener.Style.PingPong, pulse.style);
		Engine.Run(1f);
		Assert.InRange(water.BtnDrink.transform.localScale.x, 0.98f, 1f);
		Engine.Run(1f);
		Assert.InRange(water.BtnDrink.transform.localScale.x, 0.75f, 0.77f);
		Assert.Equal(0.3f, Value(bars.ThirstSlider), 3);

		// Once the lion is sniffing, a stay removes the pulse, hides the hint and fills thirst
		// from 0.3 to about 0.8 within one second.
		lion.Sniff();
		water.gameObject.SendMessage("OnTriggerStay", body);
		Assert.Null(water.BtnDrink.GetComponent<TweenScale>());
		Assert.False(bars.waterText.gameObject.activeInHierarchy);
		Engine.Run(1f);
		Assert.Equal(0.8f, Value(bars.ThirstSlider), 1);

		ui.isDrinkComplete = true;
		// Leaving the water clears isDrinkComplete, and thirst stops rising.
		water.gameObject.SendMessage("OnTriggerExit", body);
		Assert.False(ui.isDrinkComplete);
		float left = Value(bars.ThirstSlider);
		Engine.Run(1f);
		Assert.Equal(left, Value(bars.ThirstSlider));
	}

	[Fact]
	public void BarsDrainAndStaminaRefillsOnTheirTimers()
	{
		// Starting from full hunger and thirst and half stamina: by 20.1 s hunger is 0.95 and
		// stamina 0.6, which UIController.UpdatedVal matches. By 25.1 s thirst is 0.95. By 35.1 s
		// thirst and hunger are 0.9 and stamina is 0.8.
		GameBarValues bars = Bars(1, 1, 0.5f);
		Engine.Run(19.9f);
		Assert.Equal(1f, Value(bars.hungerSlider));
		Engine.Run(0.2f);
		Assert.Equal(0.95f, Value(bars.hungerSlider), 3);
		Assert.Equal(0.6f, Value(bars.StaminaSlider), 3);
		Assert.Equal(0.6f, ui.UpdatedVal, 3);
		Engine.Run(5f);
		Assert.Equal(0.95f, Value(bars.ThirstSlider), 3);
		Engine.Run(10f);
		Assert.Equal(0.9f, Value(bars.ThirstSlider), 3);
		Assert.Equal(0.9f, Value(bars.hungerSlider), 3);
		Assert.Equal(0.8f, Value(bars.StaminaSlider), 3);
		Assert.False(ui.LevelFailedPanel.activeInHierarchy);
	}

	[Fact]
	public void LowBarsShowTheirHintAnEmptyBarFailsAndHeldControlsRefillNothing()
	{
		// Hunger at 0.05 runs out at the first drain and shows the failed panel with the hungry
		// hint. Thirst drops from 0.52 to 0.47 by 25.1 s and switches the hint to thirsty.
		// isPressedDown keeps stamina at 0.5. Refilling both bars hides the hint by 34.1 s.
		GameBarValues bars = Bars(0.52f, 0.05f, 0.5f);
		ui.isPressedDown = true;
		bars.waterText.gameObject.SetActive(false);
		Engine.Run(20.1f);
		Assert.True(ui.LevelFailedPanel.activeInHierarchy);
		Assert.Equal("lion is hungry, track and hunt animals.", bars.waterText.text);
		Assert.True(bars.waterText.gameObject.activeInHierarchy);
		Engine.Run(5f);
		Assert.Equal("lion is thirsty, drink water from lake.", bars.waterText.text);
		Assert.Equal(0.5f, Value(bars.StaminaSlider));
		Engine.Run(4f);
		Assert.True(bars.waterText.gameObject.activeInHierarchy);
		bars.hungerSlider.GetComponent<Slider>().value = 1;
		bars.ThirstSlider.GetComponent<Slider>().value = 1;
		Engine.Run(5f);
		Assert.False(bars.waterText.gameObject.activeInHierarchy);
	}
}
