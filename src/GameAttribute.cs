using UnityEngine;

/// <summary>
/// The state of the run being played. The distance grows each frame while playing and not paused.
/// </summary>
public class GameAttribute : MonoBehaviour {

	public static GameAttribute gameAttribute;

	public bool isPlaying, suspended;
	public int life, bill;
	public float distance;
	public float speed = 10;
	/// <summary>Seconds left of each power-up that is on.</summary>
	public float nitroTime, shieldTime, multiplyTime;

	bool paused;
	float resumeAt;

	void Awake () {
		gameAttribute = this;
	}

	void Update () {
		if (!isPlaying || paused || life <= 0 || Time.time < resumeAt) return;
		distance += speed * Time.deltaTime * (nitroTime > 0 ? 2 : 1);
		nitroTime -= Time.deltaTime;
		shieldTime -= Time.deltaTime;
		multiplyTime -= Time.deltaTime;
	}

	public void Pause () {
		paused = true;
	}

	/// <summary>The run goes on after delay seconds.</summary>
	public void Resume (float delay) {
		paused = false;
		resumeAt = Time.time + delay;
	}
}
