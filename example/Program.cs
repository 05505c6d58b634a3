// The host's part: builds level L1's objects from the game's classes, as its scene would, and runs
// the frame loop on the engine stand-in; or, given "terrain RES FILE...", loads raw heightmaps with
// terraincomposer_save as the editor would set it up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "terrain") LoadRawHeightmaps(int.Parse(args[1]), args.Skip(2).ToArray());
		else RunLevel();
	}

	static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	static GameObject Panel(string name, bool active)
	{
		GameObject panel = new GameObject(name);
		panel.SetActive(active);
		return panel;
	}

	static AudioClip Sound(string name, float length)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	static void RunLevel()
	{
		Engine.LoadLevel(1, "L1");
		StaticVariables.currentLevel = 1;

		UIController ui = Make("UIController", typeof(UIController)).GetComponent<UIController>();
		ui.LevelCompletePanel = Panel("LevelCompletePanel", false);
		ui.LevelFailedPanel = Panel("LevelFailedPanel", false);

		GameBarValues bars = Make("SetBarsValues", typeof(GameBarValues)).GetComponent<GameBarValues>();
		bars.ThirstSlider = Make("ThirstSlider", typeof(Slider));
		bars.hungerSlider = Make("HungerSlider", typeof(Slider));
		bars.StaminaSlider = Make("StaminaSlider", typeof(Slider));
		foreach (GameObject slider in new[] { bars.ThirstSlider, bars.hungerSlider, bars.StaminaSlider }) slider.GetComponent<Slider>().value = 1;
		bars.waterText = Make("WaterText", typeof(Text)).GetComponent<Text>();
		bars.waterText.gameObject.SetActive(false);

		Make("CONTROL-FREAK", typeof(TouchController));
		GameObject lion = Make("LION", typeof(Animation), typeof(AudioSource), typeof(DogScript));
		foreach (string name in new[] { "idle", "Lion_Eat", "Attack", "Surprised" })
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.length = 1.5f;
			lion.animation.AddClip(clip, name);
		}
		DogScript dog = lion.GetComponent<DogScript>();
		dog.sniff = Sound("sniff", 1);
		dog.attack = Sound("attack", 1);
		dog.bark = Sound("bark", 1);

		GameObject controls = Panel("Controls", true);
		TimerScores timer = Make("ScorePanel", typeof(TimerScores)).GetComponent<TimerScores>();
		timer.myTimer = 30;
		timer.myLabel = Make("TimerLabel", typeof(UILabel)).GetComponent<UILabel>();
		timer.scoreLabel = Make("ScoreLabel", typeof(UILabel)).GetComponent<UILabel>();
		timer.gameOverPanel = Panel("GameOverPanel", false);
		timer.timerPanel = Panel("TimerPanel", true);
		timer.howlPanel = Panel("HowlPanel", true);
		timer.controls = controls;

		LevelController level = Make("LevelController", typeof(AudioSource), typeof(LevelController)).GetComponent<LevelController>();
		level.Controls = controls;
		level.HowlButton = Panel("HowlButton", true);
		level.HomePause = Panel("HomePause", true);
		level.LevelComplete = Panel("LevelComplete", false);
		level.nextbutton = Panel("NextButton", true);
		level.scorePanel = timer.gameObject;
		level.scoreTime = Panel("ScoreTime", true);

		MusicSoundState music = Make("Music", typeof(AudioSource), typeof(MusicSoundState)).GetComponent<MusicSoundState>();
		music.howlSound = Sound("howl", 3);
		music.attackSound = Sound("attackSound", 2);

		Engine.Run(40f, 0.02f);

		Console.WriteLine("Timer: " + timer.myLabel.text + "  Score: " + timer.scoreLabel.text);
		foreach (string panel in new[] { "TimerPanel", "HowlPanel", "Controls", "GameOverPanel", "LevelComplete", "LevelCompletePanel", "LevelFailedPanel" })
			Console.WriteLine(panel + ": " + (GameObject.Find(panel) ? "up" : "down"));
		Console.WriteLine("Thirst " + bars.ThirstSlider.GetComponent<Slider>().value + "  Hunger " + bars.hungerSlider.GetComponent<Slider>().value + "  Stamina " + bars.StaminaSlider.GetComponent<Slider>().value);
	}

	static void LoadRawHeightmaps(int resolution, string[] files)
	{
		terraincomposer_save save = new GameObject("Terrain").AddComponent<terraincomposer_save>();
		terrain_class terrain = new terrain_class();
		terrain.prearea.area_old = new Rect(0, 0, 1000, 1000);
		save.terrains.Add(terrain);
		filter_class filter = new filter_class();
		filter.type = condition_type_enum.RawHeightmap;
		save.filter.Add(filter);
		prelayer_class prelayer = new prelayer_class();
		prelayer.layer.Add(new layer_class());
		prelayer.layer[0].prefilter.filter_index.Add(0);
		save.prelayers.Add(prelayer);
		foreach (string file in files)
		{
			raw_file_class raw = new raw_file_class();
			raw.file = file;
			raw.resolution = new Vector2(resolution, resolution);
			filter.raw.file_index.Add(save.raw_files.Count);
			save.raw_files.Add(raw);
		}

		save.load_raw_heightmaps();

		foreach (string file in files)
			Console.WriteLine(file + ": " + (save.raw_files.Any(raw => raw.file == file && raw.loaded) ? "loaded" : "dropped"));
	}
}
