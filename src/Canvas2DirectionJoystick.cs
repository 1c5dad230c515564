/*
 * A horizontal-only UI joystick: pointer down and drag move the knob along x within the
 * background, clamped to length, and release recentres it. Value reads the knob's offset as a
 * fraction from -1 to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Canvas2DirectionJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {

	public Image joyBackground;
	public Image joyButton;

	public float Value{
		get{
			return joyButton.transform.localPosition.x / length;
		}
	}

	public float length;

	void Start(){
		joyButton.raycastTarget = false;
	}

	public void OnDrag (PointerEventData eventData)
	{
		Vector2 position;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(joyBackground.rectTransform,eventData.position, eventData.pressEventCamera, out position))
		{
			if(Mathf.Abs(position.x) > length){
				position.x = Mathf.Sign(position.x) * length;
			}

			joyButton.transform.localPosition = new Vector3(position.x, 0, 0);
		}
	}

	public void OnPointerDown(PointerEventData eventData){
		OnDrag(eventData);
	}

	public void OnPointerUp(PointerEventData eventData){
		Vector2 position;
		// Recentring happens only when the release point maps into the background's plane.
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(joyBackground.rectTransform,eventData.position, eventData.pressEventCamera, out position))
		{
			joyButton.transform.localPosition = Vector3.zero;
		}
	}

}
