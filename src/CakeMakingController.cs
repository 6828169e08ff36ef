/*
 * Lets a UI item be dragged with the pointer and reacts when its 2D trigger meets named objects,
 * driving a cake-making sequence. While dragging, most items are lifted under
 * Mixer.Instance.finalParent, then returned to their old parent and usually snapped back to their
 * start. First contact with the object named like itemDropBase hides most items and schedules a
 * delayed step that advances Mixer's button progress and shows the matching ingredient in the
 * bowl. Staying on or leaving the object named like itemToRub switches the mixer animation. Items
 * are told apart only by their GameObject names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CakeMakingController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public enum ActionOnItem
    {
        DragDrop, DragRubExit, SimpleDragDrop
    }
    /// <summary>
    /// DragDrop enables drop and rub reactions, DragRubExit ignores trigger entry, and
    /// SimpleDragDrop leaves the item where it was released.
    /// </summary>
    public ActionOnItem actionOnItem;
    Vector2 pos;
    Canvas myCanvas;
    /// <summary>
    /// Screen position at drag start, restored in OnEndDrag.
    /// </summary>
    Vector3 startPosition;

    public GameObject itemDropBase;
    public GameObject itemToRub;
    /// <summary>
    /// Makes drop handling run once per instance; nothing here resets it.
    /// </summary>
    bool isItemInstantiated;
    
    public GameObject barFiller;

    bool userRub;
    /// <summary>
    /// Set on the first contact frame so the mixer animation starts once per contact, and cleared
    /// on exit.
    /// </summary>
    bool isRubbing;
    public float timeToCompleteRubbing;
   
    void Start()
    {
        // Needs an object tagged "Canvas" with a Canvas component, since OnDrag relies on
        // myCanvas.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = GetComponent<RectTransform>().position;
        // Full alpha while dragging; OnEndDrag drops alpha to 1 of 255.
        gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        if (transform.name != "mixer tool" && transform.name != "tray")
        {
            // The original parent is kept on the shared Mixer singleton, so only one item's parent
            // is held at a time until OnEndDrag reads it back.
            Mixer.Instance.tempParent = transform.parent;
            transform.SetParent(Mixer.Instance.finalParent);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Maps the pointer's screen position to a canvas-local point through the canvas camera,
        // then to world space so the item follows the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The mixer tool stays where released in every mode; other items return to startPosition
        // unless the mode is SimpleDragDrop.
        if (actionOnItem != ActionOnItem.SimpleDragDrop && transform.name != "mixer tool")
        {
            GetComponent<RectTransform>().position = startPosition;
        }

        if (transform.name != "mixer tool" && transform.name != "tray")
        {
            gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 1);
            transform.SetParent(Mixer.Instance.tempParent);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (actionOnItem == ActionOnItem.DragRubExit)
        {
            return;
        }

        // Names are compared, not references, so any object named like itemDropBase counts.
        if (other.gameObject.name == itemDropBase.name && actionOnItem == ActionOnItem.DragDrop && isItemInstantiated == false)
        {
            isItemInstantiated = true;
            // After half a second DeactivateGameObjectOnColiision runs the per-ingredient step.
            Invoke("DeactivateGameObjectOnColiision", 0.5f);
            if (transform.name == "Egg Dragable")
            {
                gameObject.SetActive(false);
            }
            else if (transform.name == "milk")
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.milkDrop);
                gameObject.SetActive(false);
                Mixer.Instance.milkBottle.SetActive(true);
                // The bottle shows for 3 seconds, then MilkDroping swaps it for milk in the bowl.
                Invoke("MilkDroping", 3f);
            }
            else if (transform.name == "mixer tool")
            {
                Mixer.Instance.cakeMixer.SetActive(true);
                Mixer.Instance.nextButton.SetActive(true);
                // The mixer tool is hidden 5 seconds after reaching the bowl.
                Invoke("RemoveMixerTool", 5);
            }
            // Every matching item but the mixer tool is hidden here, the tray too, before the tray
            // branch below; the mixer tool stays over the bowl until RemoveMixerTool.
            if (transform.name != "mixer tool")
            {
                gameObject.SetActive(false);
            }
            if (transform.name == "tray")
            {
                Oven.Instance.cakeInsideOven[0].SetActive(true);
                Oven.Instance.isOvenOpenDoorClick = true;
                Oven.Instance.handIndicatorCloseDoor.SetActive(true);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Stay fires on every physics step of the contact; isRubbing limits Play("mixer") to the
        // first.
        if(other.name == itemToRub.name && actionOnItem == ActionOnItem.DragDrop && isRubbing==false )
        {
            isRubbing = true;
            if (transform.name == "mixer tool")
            {
                Mixer.Instance.cakeMixer.GetComponent<Animator>().Play("mixer");
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragDrop)
        {
            isRubbing = false;
            if (transform.name == "mixer tool")
            {
                Mixer.Instance.cakeMixer.GetComponent<Animator>().Play("mixerIdle");
            }
        }
    }

    void ResetBarFiller()
    {
        barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        barFiller.SetActive(false);
    }

    void DeactivateGameObjectOnColiision()
    {
        // buttonNumber stops at 5: from 4 it becomes 5 and lights buttons[5], and at 5 nothing
        // changes, so buttons needs at least six entries.
        if (Mixer.Instance.buttonNumber < 5)
        {
            Mixer.Instance.buttonNumber++;
            Mixer.Instance.buttons[Mixer.Instance.buttonNumber].gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Mixer.Instance.buttons[Mixer.Instance.buttonNumber].transform.GetChild(0).gameObject.SetActive(true);
        }


        if (transform.name == "butter Dragable")
        {
            Mixer.Instance.butterInBowl.SetActive(true);
            gameObject.SetActive(false);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.butter);
        }
        else if (transform.name == "Choclate Dragable")
        {
            Mixer.Instance.choclateInBowl.SetActive(true);
            gameObject.SetActive(false);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.choclate);
        }
        else if (transform.name == "Egg Dragable")
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.eggCrack);
            Mixer.Instance.eggInBowl.SetActive(true);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
        }
        else if (transform.name == "powder Dragable")
        {
            gameObject.SetActive(false);
            Mixer.Instance.powderInBowl.SetActive(true);
        }
        else if (transform.name == "sugar Dragable")
        {
            Mixer.Instance.sugarInbowl.SetActive(true);
            gameObject.SetActive(false);
            // Sugar arriving reveals the mixer tool for the next step.
            Mixer.Instance.mixerTool.SetActive(true);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.suger);
        }
    }

    void MilkDroping()
    {
        Mixer.Instance.milkBottle.SetActive(false);
        Mixer.Instance.milkInBowl.SetActive(true);
    }
   
    void RemoveMixerTool()
    {
        gameObject.SetActive(false);
    }
}
