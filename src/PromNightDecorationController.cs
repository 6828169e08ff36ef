/*
 * A draggable UI decoration item that follows the pointer over a canvas and snaps back to its
 * start position when released. Starting a drag hides the four hint hands. When this item's
 * trigger collider touches an object whose name matches itemToRub, the branch picked by this
 * item's own name does several things: it plays a sparkle sound and a completion particle, slides
 * one side bar forward and the main item bar back, and shows and scales up the matching scene
 * decoration. Start must find a canvas tagged "Canvas" before any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PromNightDecorationController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

	Vector2 pos;
	Canvas myCanvas;
	/// <summary>
	/// Local position recorded when a drag begins, restored when the drag ends and after a
	/// successful match.
	/// </summary>
	Vector3 startPosition;
	public GameObject itemDropBase;
	public GameObject itemToRub;
	bool isItemInstantiated = false;
	public GameObject barFiller;
	bool userRub = false, isRubbing = false;
	public float timeToCompleteRubbing;

	// Use this for initialization
	void Start () {
		// The canvas is looked up by tag, and OnDrag needs it for its coordinate conversion.
		myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();

	}

	// Update is called once per frame
	void Update () {

	}

	public void OnBeginDrag(PointerEventData eventData) {
		startPosition = GetComponent<RectTransform> ().localPosition;

		// Each of the four names hides the same four hands, and an item whose name matches none of
		// them hides nothing.
		if (transform.name == "table cover") {
			PromNightDecoration.Instance.tableHand.SetActive (false);
			PromNightDecoration.Instance.discoHand.SetActive (false);
			PromNightDecoration.Instance.foodHand.SetActive (false);
			PromNightDecoration.Instance.lightHand.SetActive (false);
		} else if (transform.name == "disco ball") {
			PromNightDecoration.Instance.tableHand.SetActive (false);
			PromNightDecoration.Instance.discoHand.SetActive (false);
			PromNightDecoration.Instance.foodHand.SetActive (false);
			PromNightDecoration.Instance.lightHand.SetActive (false);
		} else if (transform.name == "food") {
			PromNightDecoration.Instance.tableHand.SetActive (false);
			PromNightDecoration.Instance.discoHand.SetActive (false);
			PromNightDecoration.Instance.foodHand.SetActive (false);
			PromNightDecoration.Instance.lightHand.SetActive (false);
		} else if (transform.name == "lights") {
			PromNightDecoration.Instance.tableHand.SetActive (false);
			PromNightDecoration.Instance.discoHand.SetActive (false);
			PromNightDecoration.Instance.foodHand.SetActive (false);
			PromNightDecoration.Instance.lightHand.SetActive (false);
		}
	}

	public void OnDrag(PointerEventData eventData) {
		// Maps the mouse's screen point into the canvas's local space through the canvas camera,
		// then back to world space, so the item sits under the pointer.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
		transform.position = myCanvas.transform.TransformPoint(pos);
		userRub = true;
	}

	public void OnEndDrag(PointerEventData eventData) {
		userRub = false;

		// Snapping back through localPosition matches how startPosition was captured.
		GetComponent<RectTransform> ().localPosition = startPosition;
	}

	/// <summary>
	/// Matching is by GameObject name, not by reference, so any collider with the same name counts,
	/// and itemToRub must be assigned.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.name == itemToRub.name) {
			isItemInstantiated = true;
			PromNightDecoration.Instance.tableHand.SetActive (false);
			PromNightDecoration.Instance.discoHand.SetActive (false);
			PromNightDecoration.Instance.foodHand.SetActive (false);
			PromNightDecoration.Instance.lightHand.SetActive (false);

			if (transform.name == "table cover") {
				isItemInstantiated = false;
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				GameManager.Instance.TaskCompleteParticle ();

				// Side bar index follows the item: table cover 0, disco ball 1, food 2, lights 3.
				PromNightDecoration.Instance.sideBars [0].GetComponent<TransitionMove> ().playForward ();
				PromNightDecoration.Instance.sideBarMainItemBar.GetComponent<TransitionMove> ().playReverse ();
				PromNightDecoration.Instance.tableCover.enabled = true;
				PromNightDecoration.Instance.tableCover.GetComponent<TransitionScale>().playForward();
				// Returns the item home at once, even while the pointer is still dragging, and
				// OnEndDrag resets it again on release.
				GetComponent<RectTransform> ().localPosition = startPosition;
			} else if (transform.name == "disco ball") {
				isItemInstantiated = false;
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				GameManager.Instance.TaskCompleteParticle ();

				PromNightDecoration.Instance.sideBars [1].GetComponent<TransitionMove> ().playForward ();
				PromNightDecoration.Instance.sideBarMainItemBar.GetComponent<TransitionMove> ().playReverse ();
				PromNightDecoration.Instance.discoBall.enabled = true;
				PromNightDecoration.Instance.discoBall.GetComponent<TransitionScale>().playForward();
				GetComponent<RectTransform> ().localPosition = startPosition;
			} else if (transform.name == "food") {
				isItemInstantiated = false;
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				GameManager.Instance.TaskCompleteParticle ();

				PromNightDecoration.Instance.sideBars [2].GetComponent<TransitionMove> ().playForward ();
				PromNightDecoration.Instance.sideBarMainItemBar.GetComponent<TransitionMove> ().playReverse ();
				PromNightDecoration.Instance.food1.enabled = true;
				PromNightDecoration.Instance.food1.GetComponent<TransitionScale>().playForward();
				GetComponent<RectTransform> ().localPosition = startPosition;
			} else if (transform.name == "lights") {
				isItemInstantiated = false;
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				GameManager.Instance.TaskCompleteParticle ();

				PromNightDecoration.Instance.sideBars [3].GetComponent<TransitionMove> ().playForward ();
				PromNightDecoration.Instance.sideBarMainItemBar.GetComponent<TransitionMove> ().playReverse ();
				PromNightDecoration.Instance.lights.enabled = true;
				PromNightDecoration.Instance.lights.GetComponent<TransitionScale>().playForward();
				GetComponent<RectTransform> ().localPosition = startPosition;
			}
		}
	}
}
