/*
 * Fills a progress image a fixed step each frame. When it is full, it marks the bomb defused,
 * hides the button, the bomb and this object, reports level completion, and stops the policeman's
 * planting animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DefuseScript : MonoBehaviour
{
    public GameObject defuseButton;
    public Image _image;
    public UIController uiController;
    public bool isDefused;
    public GameObject PoliceMan;
    public GameObject Bomb;

    void Start()
    {
    }
    IEnumerator RemoveAnimator()
    {
        yield return new WaitForSeconds(1.0f);
        Destroy(PoliceMan.GetComponent<Animator>());
    }

    void Update()
    {
		if (!isDefused) {
			// The step is per frame and not scaled by deltaTime: 0.005 a frame reaches 1 after 200
			// frames, about 3.3 seconds at 60 fps.
			_image.fillAmount += 0.005f;
		}
        if(_image.fillAmount == 1)
        {
            isDefused = true;
            defuseButton.SetActive(false);
            uiController.LevelComplete();
            gameObject.SetActive(false);
            PoliceMan.GetComponent<Animator>().SetBool("PlantBomb",false);
            // This runs on uiController because this object was deactivated two lines above, and
            // an inactive object cannot run a coroutine.
            uiController.StartCoroutine(RemoveAnimator());
            Bomb.SetActive(false);
            GetComponent<AudioSource>().Stop();
        }
    }
}
