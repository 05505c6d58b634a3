/*
 * Runs a drinking spot. While an object whose parent is named Lion_AnCorrect stays in the trigger,
 * the drink button pulses. Once the Lion's DogScript reports isSniffing, the thirst slider rises
 * every frame and the pulse is removed. Leaving the trigger stops the refill and resets the button
 * state and UIController's drink flag. Both trigger handlers swallow every exception, including
 * colliders that have no parent.
 */
using System;
using UnityEngine;

public class DrinkingWater : MonoBehaviour
{

    public GameObject Lion;
    private UnityEngine.UI.Slider thirstSlider;
    private bool canChangeThirstVal;
    public GameObject BtnDrink;
    private bool isAdded;
    void Start()
    {
        // Needs an active object named SetBarsValues whose GameBarValues.ThirstSlider carries a
        // Slider.
        thirstSlider = GameObject.Find("SetBarsValues").GetComponent<GameBarValues>().ThirstSlider.GetComponent<UnityEngine.UI.Slider>();
    }
    void Update()
    {

        if (canChangeThirstVal)
        {
            // Lerping toward value + 0.5 with t = deltaTime adds 0.5 × deltaTime, about 0.5 per
            // second; at 60 fps each frame adds about 0.0083.
            thirstSlider.value = Mathf.Lerp(thirstSlider.value, (thirstSlider.value + 0.5f), Time.deltaTime * 1.0f);
        }


    }
    void AnimateSliderBar()
    {
        thirstSlider.GetComponent<TweenScale>().PlayForward();
        thirstSlider.GetComponent<TweenScale>().AddOnFinished(AnimationEnded);
    }

    void AnimationEnded()
    {
        thirstSlider.GetComponent<TweenScale>().PlayReverse();
    }
    void DrinkBtnAnimation()
    {
		if (!GameObject.Find("UIController").GetComponent<UIController> ().isDrinkComplete) {
			// isAdded stops a new TweenScale from being added on every stay frame; OnTriggerExit
			// clears it so the pulse returns on the next visit.
			if (!isAdded) {
				BtnDrink.AddComponent<TweenScale> ();
				BtnDrink.GetComponent<TweenScale> ().from = new Vector3 (0.75f, 0.75f, 0.75f);
				BtnDrink.GetComponent<TweenScale> ().to = new Vector3 (1, 1, 1);
				// PingPong keeps scaling between 0.75 and 1 until the component is destroyed.
				BtnDrink.GetComponent<TweenScale> ().style = UITweener.Style.PingPong;
				BtnDrink.GetComponent<TweenScale> ().PlayForward ();
				isAdded = true;
			}
		}
    }

    void OnTriggerStay(Collider col)
    { 
        try
        {
            if (col.transform.parent.name == "Lion_AnCorrect")
            {
                print("IN Drinking Water Stay");
				DrinkBtnAnimation();
                if (Lion.GetComponent<DogScript>().isSniffing == true)
                {
                    canChangeThirstVal = true;
                    // Disabling stops the pulse at once, since Destroy only takes effect after the
                    // current frame. On later frames the component is gone, so this line throws
                    // into the catch; canChangeThirstVal is already true by then, and refilling
                    // continues.
                    BtnDrink.GetComponent<TweenScale>().enabled = false;
					Destroy(BtnDrink.GetComponent<TweenScale>());
                    // GameObject.Find does not see inactive objects, so once the text is hidden
                    // this throws and the catch swallows it, after the pulse is removed.
                    GameObject.Find("WaterText").SetActive(false);
                }
                else
                {
                    canChangeThirstVal = false;
                }
				
            }
            
        }
        catch (Exception ex)
        {
        }

    }
    void OnTriggerExit(Collider col)
    {
        
        try
        {
            if (col.transform.parent.name == "Lion_AnCorrect")
            {
                // Clearing isDrinkComplete lets DrinkBtnAnimation pulse the button again on the
                // next visit.
                GameObject.Find("UIController").GetComponent<UIController>().isDrinkComplete = false;
                canChangeThirstVal = false;
                isAdded = false;
                


            }
        }
        catch (Exception ex)
        {


        }

    }


}
