/*
 * Checks MusicSoundState against the PlayerPrefs keys "music" and "sound". The background
 * AudioSource plays unless music is 1, and AudioCheckSound codes 1 to 4 and the two click methods
 * each play a one-shot clip. The constructor makes a fresh Music object with five clips before
 * each test.
 */
using UnityEngine;
using Xunit;

// The music follows "music", the effects play only when "sound" is 0.
public class SoundTests
{
	MusicSoundState music;
	/// <summary>
	/// The lengths 3 and 2 set the pause in the attack test: (3 + 2) / 10 = 0.5 s.
	/// </summary>
	AudioClip howl = Level.Sound("howl", 3), attack = Level.Sound("attack", 2);

	public SoundTests()
	{
		Level.Load();
		music = Level.Make("Music", typeof(AudioSource), typeof(MusicSoundState)).GetComponent<MusicSoundState>();
		music.howlSound = howl;
		music.attackSound = attack;
		music.buttonSound = Level.Sound("button");
		music.biting = Level.Sound("bite");
		music.cameraStarting = Level.Sound("camera");
	}

	[Fact]
	public void MusicPlaysOrPausesByTheMusicSetting()
	{
		Engine.Run(0.02f);
		Assert.True(music.audio.isPlaying);
		PlayerPrefs.SetInt("music", 1);
		music.CheckSound();
		Assert.False(music.audio.isPlaying);
		PlayerPrefs.SetInt("music", 2);
		music.audio.Play();
		music.CheckSound();
		Assert.True(music.audio.isPlaying);
	}

	[Fact]
	public void EachEffectPlaysItsClipOnlyWhenSoundIsOn()
	{
		// Codes 1, 2 and 3 select howl, biting and cameraStarting.
		music.AudioCheckSound(1);
		Assert.Same(howl, music.audio.lastOneShot);
		music.AudioCheckSound(2);
		Assert.Same(music.biting, music.audio.lastOneShot);
		music.AudioCheckSound(3);
		Assert.Same(music.cameraStarting, music.audio.lastOneShot);
		music.buttonClickSound();
		Assert.Same(music.buttonSound, music.audio.lastOneShot);
		music.howlClickSound();
		Assert.Same(howl, music.audio.lastOneShot);

		// Once sound is 1, neither call plays anything, so the last one-shot is still howl.
		PlayerPrefs.SetInt("sound", 1);
		music.AudioCheckSound(2);
		music.buttonClickSound();
		Assert.Same(howl, music.audio.lastOneShot);
	}

	[Fact]
	public void AttackSoundPausesTheMusicForATenthOfBothClips()
	{
		Engine.Run(0.02f);
		// Code 4 plays attack and pauses the music. It is still paused at 0.46 s and playing again
		// at 0.56 s.
		music.AudioCheckSound(4);
		Assert.Same(attack, music.audio.lastOneShot);
		Assert.False(music.audio.isPlaying);
		Engine.Run(0.44f);
		Assert.False(music.audio.isPlaying);
		Engine.Run(0.1f);
		Assert.True(music.audio.isPlaying);
	}
}
