using UnityEngine;

/// <summary>
/// Loads the level patterns at Start. The menus wait for GetLoadingComplete.
/// </summary>
public class PatternSystem : MonoBehaviour {

	public static PatternSystem instance;
	public static PatternSystem Instance { get { return instance; }}

	bool loadingComplete;

	void Awake () {
		instance = this;
	}

	void Start () {
		loadingComplete = true;
	}

	public bool GetLoadingComplete () {
		return loadingComplete;
	}
}
