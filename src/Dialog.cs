using UnityEngine;
using System;

/// <summary>
/// A message box with one or two buttons. Each button raises OnComplete and closes it.
/// </summary>
public class Dialog : MonoBehaviour {

	public string title, message, ok, cancel;

	public event Action<bool> OnComplete;

	public static Dialog Create (string title, string message, string ok, string cancel) {
		Dialog dialog = new GameObject("Dialog").AddComponent<Dialog>();
		dialog.title = title;
		dialog.message = message;
		dialog.ok = ok;
		dialog.cancel = cancel;
		Debug.Log("Dialog: " + title + ": " + message);
		return dialog;
	}

	public static Dialog Create (string title, string message) {
		return Create(title, message, "OK", null);
	}

	public void OnClickOk () { Close(true); }

	public void OnClickCancel () { Close(false); }

	void Close (bool result) {
		gameObject.SetActive(false);
		if (OnComplete != null) OnComplete(result);
	}
}
