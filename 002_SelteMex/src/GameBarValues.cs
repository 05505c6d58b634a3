/*
 * Drains the thirst and hunger bars and refills the stamina bar on fixed timers, shows a hint when
 * a bar falls below half, and fails the level when a bar reaches zero. Start schedules three
 * repeating callbacks. Each one changes its slider and passes it to ChkBarValue, which calls
 * SetValueInTextBar and the UIController. The stamina refill is routed through
 * UIController.UpdatedVal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameBarValues : MonoBehaviour {

    public GameObject ThirstSlider;
    public GameObject hungerSlider;
    public GameObject StaminaSlider;
    public Text waterText;

    void Start () {
        // Thirst first drops after 25 seconds and then every 10 seconds, losing 0.05 each time.
        InvokeRepeating ("ChangeThirstVal", 25.0f, 10.0f);
        InvokeRepeating ("ChangeHungerVal", 20.0f, 13.0f);
        InvokeRepeating ("ChangeStaminaVal", 20.0f, 7.0f);
    }

    void ChangeThirstVal () {
        ThirstSlider.GetComponent<Slider> ().value = ThirstSlider.GetComponent<Slider> ().value - 0.05f;
        ChkBarValue (ThirstSlider);
    }

    void Update () {
	}

	void ChangeStaminaVal () {
		// The stamina refill is skipped on any tick where UIController reports isPressedDown.
		if (GameObject.Find ("UIController").GetComponent<UIController> ().isPressedDown)
			return;
		
        // The new value is written to UpdatedVal first and then read back into the slider.
        GameObject.Find ("UIController").GetComponent<UIController> ().UpdatedVal = StaminaSlider.GetComponent<Slider> ().value + 0.1f;
        StaminaSlider.GetComponent<Slider> ().value = GameObject.Find ("UIController").GetComponent<UIController> ().UpdatedVal;
        ChkBarValue (StaminaSlider);
    }

    void ChangeHungerVal () {
        hungerSlider.GetComponent<Slider> ().value = hungerSlider.GetComponent<Slider> ().value - 0.05f;
        ChkBarValue (hungerSlider);
    }


    void SetValueInTextBar (GameObject sliderParam) {
        print ("inSlider Param" + sliderParam);
        // This matches exact GameObject names. A slider with any other name leaves the old text,
        // which is still shown.
        if (sliderParam.name == "ThirstSlider") {
            waterText.text = "lion is thirsty, drink water from lake.";
        }
        if (sliderParam.name == "HungerSlider") {
            waterText.text = "lion is hungry, track and hunt animals.";
        }
        if (sliderParam.name == "StaminaSlider") {
            waterText.text = "lion's stamina is low,give him some rest.";
        }
        waterText.gameObject.SetActive (true);
        // A newer hint drops the pending hide call, so each hint shows for its full 9 seconds.
        CancelInvoke ("DisableText");
        Invoke ("DisableText", 9);
    }

    void DisableText () {
        waterText.gameObject.SetActive (false);
    }

    void ChkBarValue (GameObject slider) {
        
        // Each tick below 0.5 shows the hint again. A value at or below zero shows the hint and
        // then calls LevelFailed.
        if (slider.GetComponent<Slider> ().value < .5)
        {
            SetValueInTextBar(slider);
        }

        if (slider.GetComponent<Slider> ().value <= 0)
        {
            print(" ********* Call GAMEOVER ******* ");
            GameObject.Find ("UIController").GetComponent<UIController>().LevelFailed();
        }
    }
}
