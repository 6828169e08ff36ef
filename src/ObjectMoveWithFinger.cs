/*
 * Moves a UI object with the pointer while it is dragged, mapping the screen point through the
 * canvas tagged "Canvas".
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ObjectMoveWithFinger : MonoBehaviour, IDragHandler 
{
	Vector2 pos;
	private Canvas myCanvas;

	void Start ()
	{
		myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
	}
	
	void Update ()
	{
	
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Reads Input.mousePosition, not eventData.position, and converts it to canvas-local
		// space, then back to world space.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform,
																Input.mousePosition , myCanvas.worldCamera,
																out pos);
		transform.position = myCanvas.transform.TransformPoint(pos);
	}


}
