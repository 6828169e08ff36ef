/*
 * Makes a cafeteria UI item draggable across the canvas and reacts when it is dropped onto its
 * target collider. When a drag begins, the item's local position is saved and the matching hint
 * hand on CafeteriaScene.Instance is hidden. During the drag, the pointer position is mapped into
 * canvas space, and on release the item snaps back to the saved position. While it is being
 * dragged, OnTriggerEnter2D checks that the touched object's name equals myCollider's name. It
 * then branches on this object's own name to advance shared scene state, such as the dirt counter,
 * the salad ingredient flags and which panels are shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CafeteriaItems : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Local position captured at drag start; OnEndDrag and the fourth brush hit both put the item
    /// back here.
    /// </summary>
    Vector3 startPosition;

    /// <summary>
    /// Scratch output of the screen-to-canvas conversion, overwritten on every drag frame.
    /// </summary>
    Vector2 pos;
    Canvas myCanvas;
    /// <summary>
    /// A trigger counts as the drop target only when its GameObject name equals this object's name,
    /// so the match is by name, not by reference.
    /// </summary>
    public GameObject myCollider;
    // Use this for initialization
    void Start()
    {
        // OnDrag depends on this lookup, so an object tagged Canvas carrying a Canvas component
        // must exist when the item starts.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Saved before anything moves so that OnEndDrag can return the item here.
        startPosition = GetComponent<RectTransform>().localPosition;

        // Each branch hides this item's hint hand, matched by exact, case-sensitive object name;
        // items whose names have no branch here, such as the salad ingredients, simply drag.
        if (transform.name == "Brush")
        {
            CafeteriaScene.Instance.spongeHand.SetActive(false);

        }
        if (transform.name == "MenuCard")
        {
            CafeteriaScene.Instance.cardHand.SetActive(false);

        }
        if (transform.name == "Cupcake")
        {
            CafeteriaScene.Instance.cakeHand.SetActive(false);

        }
        if (transform.name == "Salad")
        {
            CafeteriaScene.Instance.saladHand.SetActive(false);

        }
        if (transform.name == "pizza")
        {
            CafeteriaScene.Instance.pizzaHand.SetActive(false);

        }


    }
    public void OnDrag(PointerEventData eventData)
    {
        // Converts the mouse position into a point local to the canvas rect, passing the canvas
        // camera so the result is correct for camera-space canvases as well; the point lands in
        // pos.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        // Maps that canvas-local point back to world space so the item follows the pointer.
        transform.position = myCanvas.transform.TransformPoint(pos);

    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // The item returns to where the drag began; the effects of a drop come only from the
        // trigger events raised while dragging.
        GetComponent<RectTransform>().localPosition = startPosition;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Overlaps with anything other than the assigned target are ignored.
        if(other.gameObject.name == myCollider.name)
        {
            if (transform.name == "Brush")
            {
                // Disables the dirt patch's collider so the same patch cannot be counted twice.
                other.GetComponent<BoxCollider2D>().enabled = false;

                other.GetComponent<TransitionAlpha>().playForward();
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.carWashRub);
                // Shared counter that goes up by one for each dirt patch scrubbed.
                CafeteriaScene.Instance.dirtCounter++;
                // Example: the fourth patch brings the counter to 4. That disables main grid item
                // 0, enables item 1, parks the brush at its start position and moves the hint from
                // the sponge hand to the card hand.
                if(CafeteriaScene.Instance.dirtCounter >= 4)
                {
                    CafeteriaScene.Instance.mainGridItems[0].enabled = false;
                    CafeteriaScene.Instance.mainGridItems[1].enabled = true;
                    GetComponent<RectTransform>().localPosition = startPosition;
                    CafeteriaScene.Instance.spongeHand.SetActive(false);
                    CafeteriaScene.Instance.cardHand.SetActive(true);
                }
            }

            if (transform.name == "MenuCard")
            {
                
                CafeteriaScene.Instance.menuCardDecorationPanel.SetActive(true);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                CafeteriaScene.Instance.cardHand.SetActive(false);

            }

            if (transform.name == "Salad")
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                CafeteriaScene.Instance.saladMakerPanel.SetActive(true);
                CafeteriaScene.Instance.saladHand.SetActive(false);
            }
            if (transform.name == "Cupcake")
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                CafeteriaScene.Instance.pancakeMixingPanel.SetActive(true);
                CafeteriaScene.Instance.cakeHand.SetActive(false);
            }
            if (transform.name == "Lettuce")
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                CafeteriaScene.Instance.lettuce_Bowl.SetActive(true);
                // Each ingredient sets its flag before calling SaladComplete, so the call already
                // sees this ingredient as added.
                CafeteriaScene.Instance.isLettuce = true;
                CafeteriaScene.Instance.SaladComplete();
            }
            if (transform.name == "Tomato")
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                CafeteriaScene.Instance.tomato_Bowl.SetActive(true);
                CafeteriaScene.Instance.isTomato = true;
                CafeteriaScene.Instance.SaladComplete();
            }
            if (transform.name == "Onion")
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                CafeteriaScene.Instance.onion_Bowl.SetActive(true);
                CafeteriaScene.Instance.isOnion = true;
                CafeteriaScene.Instance.SaladComplete();
            }
            if (transform.name == "Cucumber")
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                GameManager.Instance.TaskCompleteParticle();
                CafeteriaScene.Instance.cucumber_Bowl.SetActive(true);
                CafeteriaScene.Instance.isCucumber = true;
                CafeteriaScene.Instance.SaladComplete();
            }
            if (transform.name == "Olives")
            {
                CafeteriaScene.Instance.olive_Bowl.SetActive(true);
                CafeteriaScene.Instance.isOlive = true;
                CafeteriaScene.Instance.SaladComplete();
            }

            if (transform.name == "pizza")
            {
                // Hides the dragged pizza itself and swaps the main grid for the plated pizza
                // while the pizza bar plays its move.
                gameObject.SetActive(false);
                CafeteriaScene.Instance.pizzaBar.GetComponent<TransitionMove>().playForward();
                CafeteriaScene.Instance.mainGrid.SetActive(false);
                CafeteriaScene.Instance.pizzaInPlate.SetActive(true);
                CafeteriaScene.Instance.saladHand.SetActive(false);
            }
        }
    }

}
