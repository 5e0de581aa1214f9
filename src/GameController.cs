using UnityEngine;
using System.Linq;

/// <summary>
/// Runs: start, save-me revives with their countdown, the end of a run and the tutorial.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance;
	public static GameController Instance { get { return instance; }}

	public float resumeTime = 3;
	public int saveMeCost = 5;
	public float saveMeSeconds = 5;
	public string[] tutorialSteps = { "nitro" };

	int saveMes;
	bool savingMe, countDownPaused;
	float countDown;

	void Awake () {
		instance = this;
	}

	/// <summary>When life falls to 0 the save-me panel opens; its countdown's end ends the run.</summary>
	void Update () {
		if (!IsPlaying() || GameAttribute.gameAttribute.life > 0) return;
		if (!savingMe) {
			savingMe = true;
			ResetSaveMe();
			GUIController.instance.panelSaveMe.SetActive(true);
		} else if (!countDownPaused && (countDown -= Time.deltaTime) <= 0) {
			EndPlaying();
			GUIController.instance.OpenScreen(GUIController.instance.panelScore);
			GUIController.instance.cameraScore.SetActive(true);
		}
	}

	public void StartPlaying () {
		GameAttribute ga = GameAttribute.gameAttribute;
		ga.isPlaying = true;
		ga.life = 1;
		ga.distance = 0;
		ga.bill = 0;
		ga.Resume(0);
		saveMes = 0;
		savingMe = false;
	}

	public bool IsPlaying () {
		return GameAttribute.gameAttribute.isPlaying;
	}

	/// <summary>Each revive in a run costs more than the last.</summary>
	public int GetSaveMeCost () {
		return saveMeCost * (saveMes + 1);
	}

	public void SaveMe () {
		GameAttribute.gameAttribute.life = 1;
		saveMes++;
		savingMe = false;
	}

	public void PauseSaveMeCountDown () {
		countDownPaused = true;
	}

	public void ResetSaveMe () {
		countDownPaused = false;
		countDown = saveMeSeconds;
	}

	/// <summary>The run's bills go to the bank.</summary>
	public void EndPlaying () {
		GameAttribute ga = GameAttribute.gameAttribute;
		GameData.SaveBill(GameData.LoadBill() + ga.bill);
		ga.bill = 0;
		ga.isPlaying = false;
		savingMe = false;
		GameData.SaveToDisk();
	}

	public bool IsDoingTutorial () {
		return IsPlaying() && tutorialSteps.Any(step => !GameData.LoadTutorialStep(step));
	}

	public void TutorialStepDone (string step, string action) {
		Debug.Log("Tutorial: " + step + " done by " + action);
		GameData.SaveTutorialStep(step);
		GameData.SaveToDisk();
	}
}
