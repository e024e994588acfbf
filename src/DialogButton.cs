using UnityEngine;

/// <summary>
/// A button of a dialog. Unity sends OnMouseDown and OnMouseUp, for touches too, to an object with
/// an enabled collider; they are passed on as events with the button's own gameObject.
/// </summary>
public class DialogButton : MonoBehaviour {

	public delegate void ClickEvent (GameObject sender);
	public event ClickEvent TouchDown_Click_Event;
	public event ClickEvent TouchUp_Click_Event;

	void OnMouseDown () {
		if (TouchDown_Click_Event != null) {
			TouchDown_Click_Event (gameObject);
		}
	}

	void OnMouseUp () {
		if (TouchUp_Click_Event != null) {
			TouchUp_Click_Event (gameObject);
		}
	}
}
