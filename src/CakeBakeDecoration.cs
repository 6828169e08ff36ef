/*
 * Runs the cake decorating step: one second after start the main side menu slides in, and choosing
 * a category hides every side bar except the chosen one, slides it in and slides the main menu
 * out. Each item handler shows one cake layer, gives it the chosen sprite and sets that category's
 * flag. CompleteItem reverses the bar, brings the main menu back and shows the level complete
 * button once all five flags are set. LevelComplete then moves the finished cake into the
 * cafeteria scene and enables the salad step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CakeBakeDecoration : MonoBehaviour
{
    public GameObject sideMenuMain;
    /// <summary>
    /// Indexed by the number the buttons pass, so SideBarIn and CompleteItem must get the same
    /// index for one category.
    /// </summary>
    public GameObject[] sideBars;

    public GameObject cup;
    public GameObject cakeBack;
    /// <summary>
    /// Both arrays are read with the same cupNumber, so they need matching order and at least as
    /// many entries as there are cup buttons.
    /// </summary>
    public Sprite[] cupSprite;
    public Sprite[] cupBackSprite;

    public GameObject flavour;
    public Sprite[] flavourSprite;

    public GameObject cream;
    public Sprite[] creamSprite;

    public GameObject decoration;
    public Sprite[] decorationSprite;

    public GameObject fruit;
    public Sprite[] fruitSprite;

    /// <summary>
    /// Only the click handlers set these and only CompleteItem reads them; nothing here resets
    /// them, so a flag stays true once an item of that category is picked.
    /// </summary>
    bool isCupCakeClicked;
    bool isFlavourClicked;
    bool isCreanClicked;
    bool isDecorationClicked;
    bool isFruitCLicked;

    public GameObject levelCompleteButton;
    public GameObject lockButton;
   


    // Start is called before the first frame update
    void Start()
    {
        
        Invoke("SideBarMoveInStart", 1f);
        // The cup, its back, flavour and cream layers start hidden and appear only when a matching
        // item is picked.
        cup.SetActive(false);
        cakeBack.SetActive(false);
        flavour.SetActive(false);
        cream.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void SideBarMoveInStart()
    {
        sideMenuMain.GetComponent<TransitionMove>().playForward();
    }

    public void SideBarIn(int sideBarNumber)
    {
        // Every bar is turned off first, so only one is visible; for example, sideBarNumber 2
        // leaves only sideBars[2] active.
        for (int i = 0; i < sideBars.Length; i++)
        {
            sideBars[i].SetActive(false);

        }
        sideBars[sideBarNumber].SetActive(true);
        sideBars[sideBarNumber].GetComponent<TransitionMove>().playForward();
        // The main menu slides out while the chosen bar slides in, so the two panels swap places.
        sideMenuMain.GetComponent<TransitionMove>().playReverse();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        


    }
    public void OnLockButtonClicked()
    {
        // The ad is shown first and the next one is loaded right after, so a later call has one
        // ready.
        ConsoliAds.Instance.Show(1);
        ConsoliAds.Instance.LoadInterstitial(1);
        
        lockButton.SetActive(false);

    }

    public void LevelComplete()
    {
        // The cake goes under cupCakeParent, so (-18, -195) is an offset from that parent, not a
        // screen position.
        CafeteriaScene.Instance.cakeONPlate.transform.SetParent(CafeteriaScene.Instance.cupCakeParent);
        CafeteriaScene.Instance.cakeONPlate.transform.localPosition = new Vector2(-18, -195);
        CafeteriaScene.Instance.tray.SetActive(false);
        CafeteriaScene.Instance.pancakePouringPanel.SetActive(false);
        // Turning this component on lets the salad be dragged, which starts the next cafeteria
        // item.
        CafeteriaScene.Instance.saladDragable.GetComponent<CafeteriaItems>().enabled = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        CafeteriaScene.Instance.saladHand.SetActive(true);
        

    }


    public void CompleteItem(int complete)
    {
       
            
            // Undoes SideBarIn for the given bar, and the main menu comes back in.
            sideBars[complete].GetComponent<TransitionMove>().playReverse();
            sideMenuMain.GetComponent<TransitionMove>().playForward();
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            GameManager.Instance.TaskCompleteParticle();


        // All five flags are only checked here, so picking the last item does not show the button
        // until CompleteItem is called.
        if (isCupCakeClicked == true && isFlavourClicked == true &&
            isCreanClicked == true && isDecorationClicked == true &&
            isFruitCLicked == true)
        {
            levelCompleteButton.SetActive(true);
        }
    }
    public void OnCupClicked(int cupNumber)
    {
       
        cup.SetActive(true);
        cup.GetComponent<TransitionScale>().playForward();
        // The cup and its back scale in together and take sprites from the same index.
        cakeBack.GetComponent<TransitionScale>().playForward();
        cakeBack.SetActive(true);
        cup.GetComponent<Image>().sprite = cupSprite[cupNumber];
        cakeBack.GetComponent<Image>().sprite = cupBackSprite[cupNumber];

        
       
        isCupCakeClicked = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
    }

    public void OnFlavourClicked(int flavourNumber)
    {

        flavour.GetComponent<TransitionScale>().playForward();
        flavour.SetActive(true);
        flavour.GetComponent<Image>().sprite = flavourSprite[flavourNumber];


       
        isFlavourClicked = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
    }

    public void OnCreamClicked(int creamNumber)
    {
       
        // A later pick in the same category only swaps the sprite, and the flag is already set.
        cream.GetComponent<TransitionScale>().playForward();
        cream.SetActive(true);
        cream.GetComponent<Image>().sprite = creamSprite[creamNumber];


        isCreanClicked = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
    }
    public void OnDecorationClicked(int decorationNumber)
    {
        
        decoration.GetComponent<TransitionScale>().playForward();
        decoration.SetActive(true);
        decoration.GetComponent<Image>().sprite = decorationSprite[decorationNumber];


        isDecorationClicked = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
    }
    public void OnFruitClicked(int fruitNumber)
    {
        
        fruit.GetComponent<TransitionScale>().playForward();
        fruit.SetActive(true);
        fruit.GetComponent<Image>().sprite = fruitSprite[fruitNumber];



        isFruitCLicked = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
    }



   
    

}
