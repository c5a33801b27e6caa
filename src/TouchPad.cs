/*
 * Turns EventSystem drag callbacks into one OnTouch event with the pointer's screen position: drag
 * start is sent as Touched, each move as Moved and drag end as Detouched. Nothing is sent when
 * there are no subscribers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TouchEvent = TouchAgent.TouchEvent;

public class TouchPad : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	public delegate void touchDelegate(Vector2 position, TouchEvent touchEvent);
	public event touchDelegate OnTouch;

	public void OnBeginDrag(PointerEventData data) {
		if (OnTouch != null) {
			OnTouch(data.position, TouchEvent.Touched);
		}
	}
	public void OnDrag(PointerEventData data) {
		if (OnTouch != null) { OnTouch(data.position, TouchEvent.Moved); }
	}
	public void OnEndDrag(PointerEventData data) {
		if (OnTouch != null) { OnTouch(data.position, TouchEvent.Detouched); }
	}
}
