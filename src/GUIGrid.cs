using UnityEngine;

/// <summary>
/// A scrolling grid of cars or skins. The element centred on screen is the focused one.
/// </summary>
public class GUIGrid : MonoBehaviour {

	public int focusedElement;

	public int GetFocusedElement () {
		return focusedElement;
	}
}
