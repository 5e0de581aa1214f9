/*
 * Keeps a boss-on-scene flag and the game level, reached through Instance once Awake has run.
 */
using UnityEngine;

public class BossManager : MonoBehaviour {

	public static BossManager Instance;

	public bool BossIsOnScene;
	public int GameLevel = 1;

	void Awake () {
		Instance = this;
	}
}
