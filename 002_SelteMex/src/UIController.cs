using UnityEngine;

/// <summary>
/// The level's UI on the object named "UIController": shows the level-complete or level-failed
/// panel, and holds the drink, press and stamina values that the level scripts share.
/// </summary>
public class UIController : MonoBehaviour {

	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;
	public bool isDrinkComplete;
	public bool isPressedDown;
	public float UpdatedVal;

	public void LevelComplete(){
		LevelCompletePanel.SetActive(true);
	}

	public void LevelFailed(){
		LevelFailedPanel.SetActive(true);
	}
}
