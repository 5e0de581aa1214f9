// Stand-in for the NGUI interface kit: a label's text, and the button being clicked.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UIButton : MonoBehaviour {
	/// <summary>Set by the host while a click's handlers run.</summary>
	public static UIButton current;
}
