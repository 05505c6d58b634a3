/*
 * Plays background music and one-shot effects on this object's AudioSource, gated by the "music"
 * and "sound" prefs: 0 means on, and music 1 means paused.
 */
using UnityEngine;

public class MusicSoundState : MonoBehaviour {
		
	public AudioClip buttonSound;
	public AudioClip howlSound;
	public AudioClip biting;
	public AudioClip cameraStarting;
	public AudioClip attackSound;
	// Use this for initialization
	void Start() {
		CheckSound();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CheckSound(){
		if(PlayerPrefs.GetInt("music")==0)
		{
			audio.Play();
		}
		else if(PlayerPrefs.GetInt("music")==1){
			audio.Pause();
		}
	}
	
	
	public void AudioCheckSound(int soundNumber){
		
		if(PlayerPrefs.GetInt("sound")== 0){
			if(soundNumber == 1){
				print("Howl Sound");
				audio.PlayOneShot(howlSound);
			}
			if(soundNumber == 2){
				audio.PlayOneShot(biting);
			}
			if(soundNumber == 3){
				audio.PlayOneShot(cameraStarting);
			}
			if(soundNumber == 4){
				audio.Pause();
				audio.PlayOneShot(attackSound);
				// Resume delay is a tenth of each clip's length added together; a 2 s attack and a
				// 3 s howl give 0.5 s. resumeBGSound then plays and re-applies the music pref.
				Invoke("resumeBGSound",(attackSound.length/10)+(howlSound.length/10));
				
			}
			
		}
		
	}
	
	public void buttonClickSound(){
		if(PlayerPrefs.GetInt("sound")== 0){
			audio.PlayOneShot(buttonSound);
		}
	}
	
	public void howlClickSound(){
		if(PlayerPrefs.GetInt("sound")== 0){
			audio.PlayOneShot(howlSound);
		}
	}
	void resumeBGSound(){
		audio.Play();
		CheckSound();
	}
}
