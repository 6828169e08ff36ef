/*
 * Drives a draggable UI tool in a car repair scene. The tool follows the pointer while dragged,
 * mostly snaps back when released, and reacts to 2D trigger contact with any collider whose name
 * equals itemToRub's name. Which reaction runs depends on the GameObject's own name, and each
 * branch toggles hint objects, plays effects and advances counters shared on the CarRepair
 * singleton. Tools set to DragRubExit fill a progress bar instead: OnTriggerStay2D starts a
 * repeating StartFillingBar, OnTriggerExit2D cancels it, and a full bar finishes the task. The
 * userRub flag, set in OnDrag and cleared in OnEndDrag, gates both starting and finishing a rub.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CarRepairController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Only DragRubExit is tested in this class; the name-based branches in OnTriggerEnter2D run
    /// whatever this value is.
    /// </summary>
    public enum ActionOnItem
    {
        DragDrop,
        DragRubExit,
        SimpleDragDrop,
    }

    public ActionOnItem actionOnItem = ActionOnItem.DragDrop;
    /// <summary>
    /// Canvas-local pointer position, refilled on every OnDrag.
    /// </summary>
    Vector2 pos;
    Canvas myCanvas;
    /// <summary>
    /// World position captured in OnBeginDrag and restored when the tool is dropped or a rub
    /// completes.
    /// </summary>
    Vector3 startPosition;
    public GameObject itemDropBase;
    public GameObject itemToRub;
    /// <summary>
    /// Set on a matching trigger enter and cleared again in the ScratchRemove and screw drive
    /// branches.
    /// </summary>
    bool isItemInstantiated = false;
    public GameObject barFiller;
    bool userRub = false;
    /// <summary>
    /// Stops OnTriggerStay2D, which fires every physics step, from starting a second repeating fill
    /// while one runs; cleared on exit.
    /// </summary>
    bool isRubbing = false;
    /// <summary>
    /// Interval in seconds between fill ticks; the first tick only shows the bar and each later one
    /// adds 0.05, so with 0.1 an empty bar fills in about two seconds.
    /// </summary>
    public float timeToCompleteRubbing;

    void Start()
    {
        // Needs an object tagged "Canvas" holding a Canvas, which OnDrag uses to map pointer
        // positions.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    void Update()
    {
    }

	public void OnBeginDrag (PointerEventData eventData)
	{
		startPosition = GetComponent<RectTransform> ().position;
		// Names are compared exactly and case-sensitively, so the GameObject names must match
		// these strings as written.
		if (transform.name == "Brush") {
			// Alpha 255 makes the tool fully opaque while held; OnEndDrag drops it to alpha 1 of
			// 255.
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 255);
			CarRepair.Instance.brushHand.SetActive (false);
		} else if (transform.name == "screw") {
			CarRepair.Instance.tyreHand.SetActive (false);
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 255);
		}else if (transform.name == "blub") {
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 255);
			CarRepair.Instance.bulbHand.SetActive (false);
		}
		else if (transform.name == "wire") {
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 255);
			CarRepair.Instance.wireHand.SetActive (false);
		}
		else if (transform.name == "ScratchRemove") {
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 255);
			// Shows the spray animation and hides every scratch hint for as long as the drag
			// lasts.
			CarRepair.Instance.sprayAnimation.SetActive (true);
			for (int i = 0; i < CarRepair.Instance.scratchHand.Length; i++)
				CarRepair.Instance.scratchHand [i].SetActive (false);
		}
		else if (transform.name == "screw drive") {
			// Only hides the hint; this tool keeps its colour and has no OnEndDrag branch, so it
			// stays where it is dropped.
			CarRepair.Instance.screwHand.SetActive (false);
		}
	}

	public void OnDrag (PointerEventData eventData)
	{
		// Converts the mouse screen position into canvas-local space, and the next line turns it
		// back into world space, so the tool tracks the pointer through the canvas camera.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
		transform.position = myCanvas.transform.TransformPoint (pos);
		userRub = true;
	}

	public void OnEndDrag (PointerEventData eventData)
	{ 
		userRub = false;
		// Names with no branch here, such as the wire-colour ends, are not moved back to
		// startPosition.
		if (transform.name == "Brush") {
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 1);
			CarRepair.Instance.brushHand.SetActive (true);
			GetComponent<RectTransform> ().position = startPosition;
		} else if (transform.name == "screw") {
			CarRepair.Instance.tyreHand.SetActive (true);
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 1);
			GetComponent<RectTransform> ().position = startPosition;
		} else if (transform.name == "blub") {
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 1);
			GetComponent<RectTransform> ().position = startPosition;
			CarRepair.Instance.bulbHand.SetActive (true);
} else if (transform.name == "wire") {
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 1);
			GetComponent<RectTransform> ().position = startPosition;
			CarRepair.Instance.wireHand.SetActive (true);
		} else if (transform.name == "ScratchRemove") {
			gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 1);
			GetComponent<RectTransform> ().position = startPosition;
			CarRepair.Instance.sprayAnimation.SetActive (false);
			for (int i = 0; i < CarRepair.Instance.scratchHand.Length; i++)
				CarRepair.Instance.scratchHand [i].SetActive (true);
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// Matching is by name only, so any collider with the same name as itemToRub counts.
		if (other.name == itemToRub.name){
			isItemInstantiated = true;
			// The screw tool hides itself and its hint and opens the tyre repair pop-up.
			if (transform.name == "screw") {
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				gameObject.SetActive (false);
				CarRepair.Instance.tyreHand.SetActive (false);
				CarRepair.Instance.tyreRepairPopUp.SetActive (true);
			} else if (transform.name == "blub") {
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				gameObject.SetActive (false);
				CarRepair.Instance.blubPopUp.SetActive (true);
			CarRepair.Instance.bulbHand.SetActive (false);
			} else if (transform.name == "wire") {
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				gameObject.SetActive (false);
				CarRepair.Instance.wirePopUp.SetActive (true);
			CarRepair.Instance.wireHand.SetActive (false);
			} else if (transform.name == "ScratchRemove") {
				// Hides the touched scratch so it cannot count again; the shared counter finishes
				// the scratch task at exactly 4.
				CarRepair.Instance.sprayAnimation.SetActive (false);
				gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color32 (255, 255, 255, 1);
				isItemInstantiated = false;
				other.gameObject.SetActive(false);
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				CarRepair.Instance.scratchCounter += 1;

				if (CarRepair.Instance.scratchCounter == 4) {
					CarRepair.Instance.ScratchComplete ();
					gameObject.SetActive (false);
				}
			} else if (transform.name == "screw drive") {
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.screw);
				isItemInstantiated = false;
				// The counter is incremented before it indexes nutOnGround, so a value of n shows
				// element n; the step ends at 4, so the array needs an element at index 4.
				CarRepair.Instance.nutOnGroundNumber += 1;
				CarRepair.Instance.nutOnGround [CarRepair.Instance.nutOnGroundNumber].SetActive (true);
				other.gameObject.SetActive (false);

				if (CarRepair.Instance.nutOnGroundNumber == 4) {
					CarRepair.Instance.screwDriver.GetComponent<TransitionMove> ().playReverse();
					CarRepair.Instance.pussTyre.GetComponent<TransitionScale>().playForward ();
					CarRepair.Instance.isPussTyreClickable = true;
					CarRepair.Instance.screwHand.SetActive (false);
					// Disabling this component stops the EventSystem from sending it further drag
					// events.
					GetComponent<CarRepairController> ().enabled = false;
				}
			}else if (transform.name == "yellow left") {
				gameObject.SetActive (false);
				CarRepair.Instance.yellowLeft.SetActive(true);
				CarRepair.Instance.yellowLeft.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = false ;
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				CarRepair.Instance.wireCounter += 1;

				if (CarRepair.Instance.wireCounter == 6) {
					CarRepair.Instance.WireComplete ();
				}
			}
			else if (transform.name == "yellow right") {
				gameObject.SetActive (false);
				CarRepair.Instance.yellowRight.SetActive(true);
				CarRepair.Instance.yellowRight.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = false ;
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				CarRepair.Instance.wireCounter += 1;

				if (CarRepair.Instance.wireCounter == 6) {
					CarRepair.Instance.WireComplete ();
				}
			}
			else if (transform.name == "red left") {
				gameObject.SetActive (false);
				CarRepair.Instance.redLeft.SetActive(true);
				CarRepair.Instance.redLeft.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = false ;

				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);

				CarRepair.Instance.wireCounter += 1;

				if (CarRepair.Instance.wireCounter == 6) {
					CarRepair.Instance.WireComplete ();
				}
			}
			else if (transform.name == "red right") {
				gameObject.SetActive (false);
				CarRepair.Instance.redRight.SetActive(true);
				CarRepair.Instance.redRight.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = false ;
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				CarRepair.Instance.wireCounter += 1;

				if (CarRepair.Instance.wireCounter == 6) {
					CarRepair.Instance.WireComplete ();
				}
			}
			else if (transform.name == "Green left") {
			gameObject.SetActive (false);
			CarRepair.Instance.greenLeft.SetActive(true);
				CarRepair.Instance.greenLeft.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = false ;

				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);

				CarRepair.Instance.wireCounter += 1;

				if (CarRepair.Instance.wireCounter == 6) {
					CarRepair.Instance.WireComplete ();
				}
			}
			else if (transform.name == "green right") {
			gameObject.SetActive (false);
			CarRepair.Instance.greenRight.SetActive(true);
				CarRepair.Instance.greenRight.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = false ;
				GameManager.Instance.TaskCompleteParticle ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
				CarRepair.Instance.wireCounter += 1;

				if (CarRepair.Instance.wireCounter == 6) {
					CarRepair.Instance.WireComplete ();
				}
			}
		}
	}

	void OnTriggerStay2D (Collider2D other){
		// All four conditions must hold, so a rub starts only while the user is actively dragging
		// this tool over the target.
		if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit && isRubbing == false && userRub == true) {
			isRubbing = true;
			// A delay of 0 makes the first tick run at once, which only shows the bar.
			InvokeRepeating ("StartFillingBar", 0, timeToCompleteRubbing);
			if (transform.name == "Brush") {
				// This sits inside the isRubbing guard, so the dirt fades by 0.03 alpha once per
				// rub start, not every frame.
				Color tempColor = CarRepair.Instance.dirtOnCar.GetComponent<UnityEngine.UI.Image>().color;
				tempColor.a -= 0.03f;
				CarRepair.Instance.dirtOnCar.GetComponent<UnityEngine.UI.Image>().color = tempColor;
				// Skips the rub sound while another one-shot is still playing, so sounds do not
				// stack.
				if (!SoundManager.Instance.oneshot.isPlaying) {
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.carWashRub);
				}
			}
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		// Leaving the target stops the ticks but keeps the current fill, so progress resumes on
		// re-entry.
		if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit) {
			isRubbing = false;
			CancelInvoke ("StartFillingBar");
		}
	}

	void StartFillingBar ()
	{
		// If the bar is hidden, this tick only shows it; the fill amount does not change.
		if (!barFiller.activeInHierarchy) {
			barFiller.SetActive (true);
		} else {
			barFiller.transform.GetChild (0).GetComponent<UnityEngine.UI.Image>().fillAmount += 0.05f;
			// Completion also requires that the drag is still in progress.
			if (barFiller.transform.GetChild (0).GetComponent<UnityEngine.UI.Image>().fillAmount >= 1 && userRub == true) {
				CancelInvoke ("StartFillingBar");
				// The 0.2 second delay leaves the full bar on screen briefly before ResetBarFiller
				// hides it.
				Invoke ("ResetBarFiller", 0.2f);
				// The tool goes back to the world position captured in OnBeginDrag.
				GetComponent<RectTransform> ().position = startPosition;
			
				if (transform.name == "Brush") {
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
					GameManager.Instance.TaskCompleteParticle ();
					// Finishing the brush enables the screw tool's controller and its hint,
					// handing control to the tyre step.
					CarRepair.Instance.dragableScrew.GetComponent<CarRepairController>().enabled = true;
					CarRepair.Instance.tyreHand.SetActive (true);
					CarRepair.Instance.brushHand.SetActive (false);
					gameObject.SetActive (false); 
					GetComponent<CarRepairController> ().enabled = false;
					CarRepair.Instance.dirtOnCar.gameObject.SetActive (false);
				} 
			}
  		}
	}

	void ResetBarFiller ()
	{
		// Zeroing the fill means the next rub starts from an empty bar.
		barFiller.transform.GetChild (0).GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
		barFiller.SetActive (false);
	}
}
