/*
 * Controls the player animal. Sniff, Attack and Roar each swap in an animation clip and a sound,
 * then set isSniffing and isAttacking, which timed coroutines clear again. Other scripts read
 * those flags, DrinkingWater among them. Further delayed coroutines play voice cues, swap the
 * action buttons, aim the arrow at the enemy, and enable the enemy's run script. A slider shows
 * how close the animal is to the bomb.
 */
using System.Collections;
using UnityEngine;

public class DogScript : MonoBehaviour {

	TouchController leftStick;
	public bool ended;
	public GameObject arrow;
	public GameObject sniffButton;
	public GameObject attackButton;
    public GameObject jumpButton;
	public GameObject UI_inGame;
	public GameObject policeman;

	public AudioClip sniff;
	public AudioClip attack;
	public AudioClip bark;
	public GameObject poppup;
	public UnityEngine.UI.Text poppupText;
	
	Transform _transform;
	public UnityEngine.UI.Slider distanceSlider;
	bool updateSlider;
	
	public bool isAttacking;
	public bool isSniffing;
	
	public Transform Enemy;
	public EnemyRunMechAnim enemyRun;

	public Transform bomb;
	Vector3 vel;

	public GameManager gameManager;
	
	bool isGunPicked;
	public GameObject DogBaG;
	GameObject tempBag;
	GameObject tempEnemy;

	public AudioSource goSound;
	public AudioSource gotitSound;
	public AudioSource gudjobSound;
	public AudioSource defuseSound;

    public bool isSpeedIncreasing;
    public float RunningSpeed = 1.0f;
    public float LionSpeedDogSc = 6.0f;


    void  Start (){
        // Needs an active scene object named CONTROL-FREAK with a TouchController; otherwise this
        // lookup throws and the rest of Start does not run.
        leftStick = GameObject.Find("CONTROL-FREAK").GetComponent<TouchController>();
        ended=false;
		
		_transform = GetComponent<Transform>();
		
	   	updateSlider = false;

		isAttacking = false;
		isSniffing = false;

		// Enemy is optional; without it enemyRun keeps whatever the inspector assigned.
		if(Enemy){
			enemyRun = Enemy.gameObject.GetComponent<EnemyRunMechAnim>();
		}
	}

	void OnTriggerEnter(Collider col) {
	}

	IEnumerator PlayDefuseSound()
	{
		yield return new WaitForSeconds(2.0f);
		defuseSound.Play();
	}

	IEnumerator BagFound(){		
		yield return new WaitForSeconds(4.0f);
		gotitSound.Play();
		DogBaG.SetActive(true);
		// tempBag must be non-null by the time the 4 second wait ends.
		tempBag.SetActive(false);
		isGunPicked = true;
		arrow.SetActive(true);
		arrow.GetComponent<LookAt>().i = 1;
	}

	IEnumerator lookAtEnemy()
	{
		yield return new WaitForSeconds(2.0f);
		print("LOOOKIINNANGG ATTTTT");
		gameObject.transform.LookAt(tempEnemy.gameObject.transform);
		// Keeps only the yaw from LookAt, so the model stays upright even if the enemy is higher
		// or lower.
		gameObject.transform.eulerAngles = new Vector3(0,gameObject.transform.eulerAngles.y,0);
		
	}

	IEnumerator LvlComp()
	{
		yield return new WaitForSeconds(5.0f);
		gameManager.StartCoroutine("LevelComplete");
	}


	/// <summary>
	/// isSniffing stays true for 3 seconds, until SniffBool clears it; DrinkingWater refills thirst
	/// only while it is true. A second call inside that window starts a second timer, and the first
	/// timer still clears the flag at its own time.
	/// </summary>
	public void Sniff(){		
		GetComponent<Animation>().clip = GetComponent<Animation>()["Lion_Eat"].clip;
		GetComponent<AudioSource>().clip = sniff;
		GetComponent<AudioSource>().Play();
		isSniffing = true;
		GetComponent<Animation>()["Lion_Eat"].speed = 3.0f;
		GetComponent<Animation>().Play();
		StartCoroutine(SniffBool());
	}

	/// <summary>
	/// Sets both flags; AttackBool clears them after 3.5 seconds.
	/// </summary>
	public void Attack(){				
		GetComponent<Animation>().clip = GetComponent<Animation>()["Attack"].clip;
		GetComponent<AudioSource>().clip = attack;
		GetComponent<AudioSource>().Play();
		isAttacking = true;
		isSniffing = true;
		// Setting speed to the clip length makes the clip last about one second: a 2 second clip
		// at speed 2 plays in 1 second.
		GetComponent<Animation>()["Attack"].speed = GetComponent<Animation>()["Attack"].length;
		GetComponent<Animation>().Play();
		StartCoroutine(AttackBool());
	}

	/// <summary>
	/// Blocks the other actions through both flags until RoarEnd clears them after 1.8 seconds.
	/// </summary>
	public void Roar(){				
		GetComponent<Animation>().clip = GetComponent<Animation>()["Surprised"].clip;
		GetComponent<AudioSource>().clip = bark;
		GetComponent<AudioSource>().Play();
		isAttacking = true;
		isSniffing = true;
		GetComponent<Animation>().Play();
		StartCoroutine(RoarEnd());
	}

	public void SliderUpdate(){
		// Does nothing until updateSlider is set; SliderUpdateBool clears it 10 seconds after it
		// is started.
		if(updateSlider){
			// With maxValue 1, a distance of 357.5 units gives 1 − 0.5 = 0.5. Beyond 715 units the
			// result goes below zero and the slider clamps it to its minimum.
			distanceSlider.value = distanceSlider.maxValue - Vector3.Distance(_transform.position, bomb.position) / 715f;
		}
	}

	IEnumerator RoarEnd(){
		yield return new WaitForSeconds(1.8f);
		Debug.Log("roar End");
		isAttacking = false;
		isSniffing = false;
	}

	IEnumerator SliderUpdateBool(){
		yield return new WaitForSeconds(10.0f);
		updateSlider = false;
	}

	IEnumerator AttackBool(){
		yield return new WaitForSeconds(3.5f);
		Debug.Log("Kha liya");
		isAttacking = false;
		isSniffing = false;
	}

	IEnumerator SniffBool(){
		yield return new WaitForSeconds(3.0f);
		Debug.Log("Drink Eat Done");
		isSniffing = false;
	}

	IEnumerator ItemFoundBark(){
		yield return new WaitForSeconds(4.5f);
		sniffButton.SetActive(false);
		attackButton.SetActive(true);
		jumpButton.SetActive(false);
	}

    IEnumerator ItemFoundBool()
    {
		// Runs alongside this coroutine, so the button swap at 4.5 seconds lands half a second
		// after the enemy is released at 4 seconds.
		StartCoroutine(ItemFoundBark());
		yield return new WaitForSeconds(4.0f);

		Debug.Log("Han Mil Gaya?");
		// Enabling EnemyRunMechAnim starts the enemy's chase. Its collider is turned off, and the
		// arrow retargets tempEnemy, which must be set by then.
		Enemy.gameObject.GetComponent<EnemyRunMechAnim>().enabled = true;
        Enemy.GetComponent<BoxCollider>().enabled = false;

		arrow.GetComponent<LookAt>().target[0] = tempEnemy.gameObject;
		arrow.SetActive(true);
		poppupText.text ="Follow and catch the criminal.";
		poppup.SetActive(true);
		if(Application.loadedLevel == 1 || Application.loadedLevel == 4){
			poppupText.text ="Follow and catch the criminal.";
			poppup.SetActive(true);
		}
		goSound.Play();
	}
}
