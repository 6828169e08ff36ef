/*
 * Lets the player drag a dress-up item across a UI canvas and either drop it onto a target or rub
 * it over one. OnBeginDrag records where the item started, moves it under a drag parent and hides
 * the helper hand objects held by DressUp. OnDrag makes it follow the pointer. OnEndDrag puts it
 * back under its original parent and shows some hands again. A drop completes when a trigger of
 * the same name as itemToRub is entered: the item hides and plays its completion effects. In
 * DragRubExit mode, staying over the target while dragging instead fills a progress bar on a
 * timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DressUpController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
    /// <summary>
    /// DragRubExit items go through OnTriggerStay2D and OnTriggerExit2D to fill a bar. The other
    /// two values both take the drop path in OnTriggerEnter2D, which treats them the same way.
    /// </summary>
    public enum ActionOnItem {DragDrop, DragRubExit, SimpleDragDrop};
    public ActionOnItem actionOnItem;
	private Vector2 pos;                                                        // Canvas position
	private Canvas myCanvas;                                                    // Canvas
	private Vector3 startPosition;                                              // Starting position of object
	public GameObject itemDropBase;                                             // Where the object has to dropped
	/// <summary>
	/// The target is matched only by name (other.name == itemToRub.name), so any collider with the
	/// same name counts as a hit.
	/// </summary>
	public GameObject itemToRub;
    private bool isItemInstantiated;
    /// <summary>
    /// Progress bar object; the Image on its first child holds the fill value that StartFillingBar
    /// raises.
    /// </summary>
    public GameObject barFiller;
    private bool userRub = false;                                                   // Either user is rubing or not
    private bool isRubbing = false;                                                  // Flag to check when to start rubing
    /// <summary>
    /// Interval in seconds between StartFillingBar ticks, not the total time. The first tick only
    /// shows the bar and each later tick adds 0.05, so with 0.1 the bar fills after about 20 more
    /// ticks, roughly 2 seconds.
    /// </summary>
    public float timeToCompleteRubbing;
    /// <summary>
    /// Parent the item is moved under for the length of a drag.
    /// </summary>
    public Transform tempParentForDragableItems;
	public Transform orignalParent;												// Original Parent of item

	// Start method
	private void Start () {
		// A tagged Canvas must exist when Start runs, because OnDrag uses myCanvas for every
		// pointer move.
		myCanvas = GameObject.FindGameObjectWithTag ("Canvas").GetComponent<Canvas>();	// Getting Canvas
	}

	// Update method
	void Update () {
		
	}

	// On drag Begin
	public void OnBeginDrag (PointerEventData eventData)
    {
        // Read before the reparent below, so the stored localPosition is relative to
        // orignalParent, which is the parent it is restored against later.
        startPosition = this.GetComponent<RectTransform>().localPosition;

        // Detaches the item from its original parent for the drag; OnEndDrag and the drop branch
        // of OnTriggerEnter2D both set orignalParent again.
        gameObject.transform.SetParent(tempParentForDragableItems);

        // Each known name hides the hand objects. The first five names hide five of them, and "eye
        // color", "Jewel" and "Blush" also hide eyeLensHand and jewleryHand. Any other name hides
        // nothing, but the drag still works.
        if (name == "Complete Dress")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
        }
        else if (name == "Hair")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
        }
        else if (name == "LipStick")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
        }
        else if (name == "shoes")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
        }
        else if (name == "eyeLiner")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
        }
        else if (name == "eye color")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
            DressUp.Instance.eyeLensHand.SetActive(false);
            DressUp.Instance.jewleryHand.SetActive(false);
        }
        else if (name == "Jewel")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
            DressUp.Instance.eyeLensHand.SetActive(false);
            DressUp.Instance.jewleryHand.SetActive(false);
        }
        else if (name == "Blush")
        {
            DressUp.Instance.dressHand.SetActive(false);
            DressUp.Instance.hairHand.SetActive(false);
            DressUp.Instance.lipstickHand.SetActive(false);
            DressUp.Instance.shoeHand.SetActive(false);
            DressUp.Instance.eyeLinerHand.SetActive(false);
            DressUp.Instance.eyeLensHand.SetActive(false);
            DressUp.Instance.jewleryHand.SetActive(false);
        }
    }


	// On drag
	public void OnDrag(PointerEventData eventData) {
		// Uses Input.mousePosition rather than eventData.position. It converts to the canvas's
		// local space with its worldCamera and then back to world space, so the item tracks the
		// pointer under the canvas's own camera setup.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);		// Getting mouse position
		transform.position = myCanvas.transform.TransformPoint (pos);
        // Only a live drag sets this flag, so a resting overlap in OnTriggerStay2D does not start
        // a rub.
        userRub = true;
	}



	// On drag end
	public void OnEndDrag(PointerEventData eventData){
        userRub = false;
		// Restored before snapping back, so startPosition, taken under this parent, lands the item
		// where it began. An unlisted name gets no snap-back, and the item stays where it was
		// released.
		transform.SetParent (orignalParent);

        if (name == "Complete Dress")
        {
            // The is…HandActive flags are set when a drop finishes in OnTriggerEnter2D, so the
            // hand comes back only for items not yet completed.
            if (!DressUp.Instance.isDressHandActive)
            {
                DressUp.Instance.dressHand.SetActive(true);
            }
            GetComponent<RectTransform>().localPosition = startPosition;
            transform.SetParent(orignalParent);
        }
        else if (name == "Hair")
        {
            if (!DressUp.Instance.isHairHandActive)
            {
                DressUp.Instance.hairHand.SetActive(true);
            }
            GetComponent<RectTransform>().localPosition = startPosition;
            transform.SetParent(orignalParent);
        }
        else if (name == "LipStick")
        {
            if (!DressUp.Instance.isBandHandActive)
            {
                DressUp.Instance.lipstickHand.SetActive(true);
            }
            GetComponent<RectTransform>().localPosition = startPosition;
            transform.SetParent(orignalParent);
        }
        else if (name == "shoes")
        {
            if (!DressUp.Instance.isShoeHandActive)
            {
                DressUp.Instance.shoeHand.SetActive(true);
            }
            GetComponent<RectTransform>().localPosition = startPosition;
            transform.SetParent(orignalParent);
        }
        else if (name == "eyeLiner")
        {
            // The last four names show their hands again without checking any completion flag.
            DressUp.Instance.eyeLinerHand.SetActive(true);
            GetComponent<RectTransform>().localPosition = startPosition;
        }
        else if (name == "eye color")
        {
            DressUp.Instance.eyeLinerHand.SetActive(true);
            GetComponent<RectTransform>().localPosition = startPosition;
            DressUp.Instance.eyeLensHand.SetActive(true);
        }
        else if (name == "Jewel")
        {
            DressUp.Instance.eyeLinerHand.SetActive(true);
            GetComponent<RectTransform>().localPosition = startPosition;
            DressUp.Instance.jewleryHand.SetActive(true);
        }
        else if (name == "Blush")
        {
            DressUp.Instance.eyeLinerHand.SetActive(true);
            GetComponent<RectTransform>().localPosition = startPosition;
            DressUp.Instance.jewleryHand.SetActive(true);
        }
    }



	// On collider enter
	private void OnTriggerEnter2D(Collider2D other){
        // DragRubExit items are rubbed over their target, not dropped on it.
        if (actionOnItem == ActionOnItem.DragRubExit)
        {
            return;
        }
        // The item is hidden first. Deactivating the GameObject does not stop the rest of this
        // method, so the reset and the effects below still run.
        if (other.name == itemToRub.name)
        {
            isItemInstantiated = true;
            gameObject.SetActive(false);
			transform.SetParent (orignalParent);
            GetComponent<RectTransform>().localPosition = startPosition;

            // Each name picks a sideBars index: Hair 0, LipStick 1, eyeLiner 2, eye color 3, Jewel
            // 4, Blush 5, Complete Dress 6, shoes 7. The array therefore needs at least eight
            // entries holding a TransitionMove. Every branch also plays sideMenuMain in reverse.
            if (name == "Complete Dress")
            {
                isItemInstantiated = false;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                DressUp.Instance.sideBars[6].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                // Setting the flag here stops OnEndDrag from showing this hand again on later
                // drags.
                if (!DressUp.Instance.isDressHandActive)
                {
                    DressUp.Instance.isDressHandActive = true;
                    DressUp.Instance.dressHand.SetActive(false);
                    DressUp.Instance.dressHand.GetComponent<Image>().enabled = false;
                }
            }
            else if (name == "Hair")
            {
                isItemInstantiated = false;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                DressUp.Instance.sideBars[0].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                if (!DressUp.Instance.isHairHandActive)
                {
                    DressUp.Instance.isHairHandActive = true;
                    DressUp.Instance.hairHand.SetActive(false);
                    DressUp.Instance.hairHand.GetComponent<Image>().enabled = false;
                }
            }
            else if (name == "LipStick")
            {
                isItemInstantiated = false;
                GameManager.Instance.TaskCompleteParticle();
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                DressUp.Instance.sideBars[1].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                // Also animates girlMainCharacter. The index 2 needs at least three TransitionMove
                // components on it.
                DressUp.Instance.girlMainCharacter.GetComponent<TransitionScale>().playForward();
                DressUp.Instance.girlMainCharacter.GetComponents<TransitionMove>()[2].playForward();

                if (!DressUp.Instance.isBandHandActive)
                {
                    DressUp.Instance.isBandHandActive = true;
                    DressUp.Instance.lipstickHand.SetActive(false);
                    DressUp.Instance.lipstickHand.GetComponent<Image>().enabled = false;
                }
            }
            else if (name == "shoes")
            {
                isItemInstantiated = false;
                GameManager.Instance.TaskCompleteParticle();
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                DressUp.Instance.sideBars[7].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                if (!DressUp.Instance.isShoeHandActive)
                {
                    DressUp.Instance.isShoeHandActive = true;
                    DressUp.Instance.shoeHand.SetActive(false);
                    DressUp.Instance.shoeHand.GetComponent<Image>().enabled = false;
                }
            }
            else if (name == "eyeLiner")
            {
                isItemInstantiated = false;
                GameManager.Instance.TaskCompleteParticle();
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                DressUp.Instance.sideBars[2].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                DressUp.Instance.eyeLinerHand.SetActive(false);
                DressUp.Instance.eyeLinerHand.GetComponent<Image>().enabled = false;
            }
            else if (name == "eye color")
            {
                isItemInstantiated = false;
                GameManager.Instance.TaskCompleteParticle();
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                DressUp.Instance.sideBars[3].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                DressUp.Instance.eyeLensHand.SetActive(false);
                DressUp.Instance.eyeLensHand.GetComponent<Image>().enabled = false;
            }
            else if (name == "Jewel")
            {
                isItemInstantiated = false;
                GameManager.Instance.TaskCompleteParticle();
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                DressUp.Instance.sideBars[4].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                DressUp.Instance.jewleryHand.SetActive(false);
            }
            else if (name == "Blush")
            {
                isItemInstantiated = false;
                GameManager.Instance.TaskCompleteParticle();
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                DressUp.Instance.sideBars[5].GetComponent<TransitionMove>().playForward();
                DressUp.Instance.sideMenuMain.GetComponent<TransitionMove>().playReverse();

                DressUp.Instance.jewleryHand.SetActive(false);
                DressUp.Instance.jewleryHand.GetComponent<Image>().enabled = false;
            }
        }
	}

    /// <summary>
    /// Starts the timed fill once: isRubbing blocks a second InvokeRepeating while the item stays
    /// over the target. userRub requires the player to be dragging at that moment.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit && !isRubbing && userRub)
        {
            isRubbing = true;
            // The first call runs at once (delay 0) and then repeats every timeToCompleteRubbing
            // seconds until cancelled.
            InvokeRepeating("StartFillingBar", 0f, timeToCompleteRubbing);
        }
    }

    /// <summary>
    /// Leaving the target stops the ticks and clears isRubbing, so overlapping again while dragging
    /// starts a new series. The bar keeps its current fill and is not reset here.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit)
        {
            isRubbing = false;
            CancelInvoke("StartFillingBar");
        }
    }

    /// <summary>
    /// Works as a two-stage tick. If the bar is hidden, this call only shows it. Each later call
    /// adds 0.05 to the fill of the first child's Image.
    /// </summary>
    private void StartFillingBar()
    {
        if (!barFiller.activeInHierarchy)
        {
            barFiller.SetActive(true);
        }
        else
        {
            barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
            // The fill does not go past 1. If the drag has ended when it reaches 1, the ticks keep
            // running and the check repeats on each later tick.
            if (barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount >= 1f && userRub)
            {
                // isRubbing is left true here, so another fill can start only after
                // OnTriggerExit2D has cleared it.
                CancelInvoke("StartFillingBar");
                // Short delay before ResetBarFiller, so the full bar is visible briefly before it
                // is cleared.
                Invoke("ResetBarFiller", 0.2f);
                GetComponent<RectTransform>().localPosition = startPosition;
            }
        }
    }

    /// <summary>
    /// Empties and hides the bar. The next StartFillingBar series therefore begins with a show-only
    /// tick from 0.
    /// </summary>
    private void ResetBarFiller()
    {
        barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
        barFiller.SetActive(false);
    }
}
