/*
 * Drives each level component of the game through its play sequence on a simulated scene and
 * checks what is visible after every step. The helpers at the top build a level. Fill gives each
 * public GameObject field an image object of the same name. Item adds a draggable controller, and
 * Bar makes a progress bar whose fill the tests read back. Each test then alternates drags, rubs
 * and clock advances from the Scene base class with assertions. The order of steps inside a test
 * matters, because later stages expect the flags and objects left by earlier ones; for example,
 * the car's screw only counts once the dirt is rubbed off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class LevelTests : Scene
{
    /// <summary>Each GameObject field of a level's class set to an object named after it, as in the scene.</summary>
    static void Fill(MonoBehaviour level, bool active)
    {
        // GetFields() returns public fields only, and the exact type match skips GameObject arrays
        // such as scratchHand, nutOnGround or sideBars, so the tests assign those by hand. The
        // active flag decides whether every created object starts shown, which is why the car and
        // cafe tests switch on the few objects they need.
        foreach (var f in level.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(level, Img(f.Name, level.gameObject, active).gameObject);
    }

    /// <summary>
    /// Every draggable is created with Spot(name, 0, 0, parent). The tests later check a position.x
    /// of 0 to see that a dropped or rejected item is back where it started.
    /// </summary>
    static T Item<T>(string name, GameObject parent = null) where T : Component, new() => Spot(name, 0, 0, parent).AddComponent<T>();

    /// <summary>
    /// Builds an inactive bar whose first and only child is the fill image, starting at 0.
    /// FillAmount depends on that child order.
    /// </summary>
    static GameObject Bar()
    {
        var bar = Obj("Bar", null, false);
        Img("Fill", bar).fillAmount = 0;
        return bar;
    }

    static float FillAmount(GameObject bar) => bar.transform.GetChild(0).GetComponent<Image>().fillAmount;

    [Fact]
    public void CarRepairToolsDoTheirJobsAndTheLastScratchEndsTheLevel()
    {
        Managers();
        // The level sits under the canvas with every single GameObject field created hidden. The
        // screwdriver and the puss tyre are switched on because their transitions are checked
        // after the nuts come off.
        var car = Add<CarRepair>("CarRepair", canvas);
        Fill(car, false);
        // Fill skips arrays, so the hand and the five nuts on the ground are set here, all nuts
        // hidden. After four nuts are removed, indices 1 to 4 must be shown; index 0 is not
        // checked.
        car.scratchHand = new[] { Obj("ScratchHand", car.gameObject) };
        car.nutOnGround = Enumerable.Range(0, 5).Select(i => Obj("NutOnGround", car.gameObject, false)).ToArray();
        car.screwDriver.SetActive(true);
        // The screwdriver starts at local y 100 with a move attached. Once the nuts are off, the
        // test expects it at y 0 and the tyre at scale 2 within 1.1 s.
        car.screwDriver.transform.localPosition = new Vector3(0, 100, 0);
        Move(car.screwDriver, 0, 100);
        car.pussTyre.SetActive(true);
        Scale(car.pussTyre, 2);
        car.dirtOnCar = Spot("Dirt", 300);
        // The brush uses DragRubExit with a short 0.05 s completion time and a fresh bar.
        var brush = Item<CarRepairController>("Brush");
        brush.actionOnItem = CarRepairController.ActionOnItem.DragRubExit;
        brush.itemToRub = car.dirtOnCar;
        brush.barFiller = Bar();
        brush.timeToCompleteRubbing = 0.05f;
        var screw = Item<CarRepairController>("screw");
        screw.itemToRub = Spot("Tyre", 400);
        // The screw starts disabled, so the first drop onto the tyre must not open the repair
        // popup. Cleaning the dirt is expected to enable it and show the tyre hand.
        screw.enabled = false;
        car.dragableScrew = screw.gameObject;
        // Advances the clock 0.1 s before GameStart, which must show the brush hand hint.
        Engine.Run(0.1f);
        car.GameStart();
        Assert.True(car.brushHand.activeSelf);

        DragTo(screw.gameObject, screw.itemToRub);
        Assert.False(car.tyreRepairPopUp.activeSelf);
        Engine.BeginDrag(brush.gameObject);
        Assert.False(car.brushHand.activeSelf);
        // A partial rub must leave the bar between 10% and 90% full and play the rub sound. The
        // longer rub and the end of the drag then finish the job, hiding brush, dirt and bar
        // together.
        Rub(brush.gameObject, car.dirtOnCar, 0.5f);
        Assert.InRange(FillAmount(brush.barFiller), 0.1f, 0.9f);
        Assert.Contains("sound: carWashRub", Out);
        Rub(brush.gameObject, car.dirtOnCar, 1);
        Engine.EndDrag(brush.gameObject);
        Assert.False(brush.gameObject.activeSelf || car.dirtOnCar.activeSelf || brush.barFiller.activeSelf);
        Assert.True(screw.enabled && car.tyreHand.activeSelf);

        // Now that the screw is enabled, the same drop opens the tyre popup, hides the screw and
        // shows the manager's task-complete particle.
        DragTo(screw.gameObject, screw.itemToRub);
        Assert.True(car.tyreRepairPopUp.activeSelf);
        Assert.False(screw.gameObject.activeSelf);
        Assert.True(GameManager.Instance.taskCompleteParticle.activeSelf);
        // The bulb and wire tools need no earlier step: each is dropped on its own target and must
        // open its popup.
        foreach (var (tool, target, popup) in new[] { ("blub", "Light", car.blubPopUp), ("wire", "Socket", car.wirePopUp) })
        {
            var item = Item<CarRepairController>(tool);
            item.itemToRub = Spot(target, 500);
            DragTo(item.gameObject, item.itemToRub);
            Assert.True(popup.activeSelf);
        }

        var driver = Item<CarRepairController>("screw drive");
        // Only nuts[0] is assigned as the driver's target, yet each of the four drops is expected
        // to count. After the fourth, the nuts are hidden, the tyre becomes clickable and the
        // driver is disabled.
        var nuts = Enumerable.Range(0, 4).Select(i => Spot("Nut", 600 + 100 * i)).ToArray();
        driver.itemToRub = nuts[0];
        Engine.Run(0.1f);
        foreach (var nut in nuts) DragTo(driver.gameObject, nut);
        Assert.All(car.nutOnGround.Skip(1), n => Assert.True(n.activeSelf));
        Assert.All(nuts, n => Assert.False(n.activeSelf));
        Assert.True(car.isPussTyreClickable);
        Assert.False(driver.enabled);
        Engine.Run(1.1f);
        Assert.Equal(0, car.screwDriver.transform.localPosition.y);
        Assert.Equal(2, car.pussTyre.transform.localScale.x);

        // All six wire ends share one port. The wire popup must stay open through the first five
        // drops and close only after the sixth.
        var port = Spot("Port", 1100);
        var ends = new[] { "yellow left", "yellow right", "red left", "red right", "Green left", "green right" }
            .Select(name => Item<CarRepairController>(name)).ToArray();
        foreach (var end in ends) end.itemToRub = port;
        Engine.Run(0.1f);
        foreach (var end in ends)
        {
            Assert.True(car.wirePopUp.activeSelf);
            DragTo(end.gameObject, port);
            Assert.False(end.gameObject.activeSelf);
        }
        Assert.False(car.wirePopUp.activeSelf);
        // Each of the six wire images must end up active with its Image no longer a raycast
        // target.
        Assert.All(new[] { car.yellowLeft, car.yellowRight, car.redLeft, car.redRight, car.greenLeft, car.greenRight },
            w => Assert.False(!w.activeSelf || w.GetComponent<Image>().raycastTarget));

        var spray = Item<CarRepairController>("ScratchRemove");
        // As with the nuts, only the first scratch is assigned. Three drops leave the top state at
        // StartPopUp with the scratch hand shown, and the fourth must finish the level.
        var scratches = Enumerable.Range(0, 4).Select(i => Spot("Scratch", 1200 + 100 * i)).ToArray();
        spray.itemToRub = scratches[0];
        Engine.Run(0.1f);
        foreach (var scratch in scratches.Take(3)) DragTo(spray.gameObject, scratch);
        Assert.Equal(State.StartPopUp, Top());
        Assert.True(car.scratchHand[0].activeSelf);
        DragTo(spray.gameObject, scratches[3]);
        Assert.All(scratches, s => Assert.False(s.activeSelf));
        Assert.False(spray.gameObject.activeSelf);
        // Finishing sets comeFromFirstLevel, stores level 2 as unlocked through the string "False"
        // in the stats, and moves to the story line screen.
        Assert.True(GameManager.Instance.comeFromFirstLevel);
        Assert.Equal("False", GameManager.Instance.gameStats.IsLevel2locked);
        Assert.Equal(State.StoryLineScreen, Top());
    }

    /// <summary>
    /// Shared setup for the cafe tests: managers, the cafe under the canvas, and every single
    /// GameObject field created hidden.
    /// </summary>
    CafeteriaScene Cafe()
    {
        Managers();
        var cafe = Add<CafeteriaScene>("Cafe", canvas);
        Fill(cafe, false);
        return cafe;
    }

    [Fact]
    public void CafeItemsCleanOpenPanelsMakeTheSaladAndServeThePizza()
    {
        var cafe = Cafe();
        // Index 0 is the dirty grid and index 1 the clean one, which starts disabled. After the
        // last dirt spot, index 1 must be enabled and index 0 disabled.
        cafe.mainGridItems = new[] { Img("Grid", cafe.gameObject), Img("CleanGrid", cafe.gameObject) };
        cafe.mainGridItems[1].enabled = false;
        cafe.mainGrid.SetActive(true);
        cafe.pizzaBar.SetActive(true);
        Move(cafe.pizzaBar, 0, 100);
        var dirt = Enumerable.Range(0, 4).Select(i => Spot("Dirt", 200 + 100 * i)).ToArray();
        // runOnStart = false stops each dirt spot's alpha transition from starting on its own.
        // After cleaning, the last spot is expected at alpha 0 within 1.1 s.
        foreach (var spot in dirt) spot.AddComponent<TransitionAlpha>().runOnStart = false;
        var sponge = Item<CafeteriaItems>("Brush");
        // The sponge is given only the first dirt spot. The test still drops it on all four and
        // expects the grid swap only after the fourth.
        sponge.myCollider = dirt[0];
        var table = Spot("Table", 800);
        var items = new[] { "MenuCard", "Cupcake", "Salad", "Lettuce", "Tomato", "Onion", "Cucumber", "Olives", "pizza" }
            .ToDictionary(name => name, name => Item<CafeteriaItems>(name).gameObject);
        // Every cafe item uses the table as its drop target. A drop anywhere else, like the floor
        // spot below, must send the item back to x 0 without opening a panel.
        foreach (var item in items.Values) item.GetComponent<CafeteriaItems>().myCollider = table;
        Engine.Run(0.1f);

        foreach (var spot in dirt.Take(3)) DragTo(sponge.gameObject, spot);
        Assert.False(cafe.mainGridItems[1].enabled);
        // The fourth spot completes cleaning: the grids swap, the card hint shows and all four
        // dirt colliders are disabled.
        DragTo(sponge.gameObject, dirt[3]);
        Assert.True(cafe.mainGridItems[1].enabled && !cafe.mainGridItems[0].enabled);
        Assert.True(cafe.cardHand.activeSelf);
        Assert.All(dirt, d => Assert.False(d.GetComponent<BoxCollider2D>().enabled));
        Engine.Run(1.1f);
        Assert.Equal(0, dirt[3].GetComponent<Image>().color.a);

        DragTo(items["MenuCard"], Spot("Floor", 900));
        Assert.False(cafe.menuCardDecorationPanel.activeSelf);
        Assert.Equal(0, items["MenuCard"].transform.position.x);
        // Each drop on the table opens the matching panel. The menu card opens decoration and also
        // hides the card hint, the cupcake opens pancake mixing, and the salad opens the salad
        // maker.
        DragTo(items["MenuCard"], table);
        Assert.True(cafe.menuCardDecorationPanel.activeSelf);
        Assert.False(cafe.cardHand.activeSelf);
        DragTo(items["Cupcake"], table);
        Assert.True(cafe.pancakeMixingPanel.activeSelf);
        DragTo(items["Salad"], table);
        Assert.True(cafe.saladMakerPanel.activeSelf);

        // Each of the first four ingredients shows its bowl while the salad panel stays open. The
        // olives are the last step: they close the panel and show the pizza hint.
        foreach (var (name, bowl) in new[] { ("Lettuce", cafe.lettuce_Bowl), ("Tomato", cafe.tomato_Bowl), ("Onion", cafe.onion_Bowl), ("Cucumber", cafe.cucumber_Bowl) })
        {
            DragTo(items[name], table);
            Assert.True(bowl.activeSelf);
        }
        Assert.True(cafe.saladMakerPanel.activeSelf);
        DragTo(items["Olives"], table);
        Assert.True(cafe.olive_Bowl.activeSelf);
        Assert.False(cafe.saladMakerPanel.activeSelf);
        Assert.True(cafe.pizzaHand.activeSelf);

        // Serving the pizza hides it and the main grid and shows the plated pizza. The pizza bar
        // is then expected at anchored y 100 after 1.1 s.
        DragTo(items["pizza"], table);
        Assert.False(items["pizza"].activeSelf || cafe.mainGrid.activeSelf);
        Assert.True(cafe.pizzaInPlate.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(100, cafe.pizzaBar.GetComponent<RectTransform>().anchoredPosition.y);
    }

    [Fact]
    public void CakeIngredientsGoIntoTheBowlTheMixerMixesAndTheTrayGoesIn()
    {
        Managers();
        // Fill creates the mixer's GameObject fields hidden. finalParent is a Transform and
        // buttons is an array, so both are set by hand.
        var mixer = Add<Mixer>("Mixer");
        Fill(mixer, false);
        mixer.finalParent = Obj("Dragging").transform;
        // Each step button starts half transparent with a hidden Tick child. Finishing an
        // ingredient must raise its alpha to 1 and show the tick: button 1 for butter, button 2
        // for milk.
        mixer.buttons = Enumerable.Range(0, 6).Select(i =>
        {
            var button = Img("Button");
            button.color = new Color(1, 1, 1, 0.5f);
            Obj("Tick", button.gameObject, false);
            return button.gameObject;
        }).ToArray();
        // An Animator is added so the mixing tool's state changes can be read back.
        mixer.cakeMixer.AddComponent<Animator>();
        var oven = Add<Oven>("Oven");
        oven.cakeInsideOven = new[] { Obj("Cake", null, false) };
        oven.handIndicatorCloseDoor = Obj("Hand", null, false);
        var bowl = Spot("Bowl", 300);
        var shelf = Obj("Shelf");
        // Local helper that puts an ingredient under the shelf with gravity off and uses the same
        // object as both drop base and rub target.
        CakeMakingController Ingredient(string name, GameObject drop)
        {
            var item = Item<CakeMakingController>(name, shelf);
            item.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            item.itemDropBase = item.itemToRub = drop;
            return item;
        }
        var butter = Ingredient("butter Dragable", bowl);
        var milk = Ingredient("milk", bowl);
        var tool = Ingredient("mixer tool", bowl);
        // The mixer tool keeps the bowl as its drop base but rubs the batter spot.
        tool.itemToRub = Spot("Batter", 500);
        var tray = Ingredient("tray", Spot("Oven door", 700));
        Engine.Run(0.1f);

        // Butter is hidden on drop and shows in the bowl between 0.4 and 0.6 s later. Its sound
        // plays, its tick shows and its gravity scale goes to 1.
        DragTo(butter.gameObject, bowl);
        Assert.False(butter.gameObject.activeSelf);
        Engine.Run(0.4f);
        Assert.False(mixer.butterInBowl.activeSelf);
        Engine.Run(0.2f);
        Assert.True(mixer.butterInBowl.activeSelf && mixer.buttons[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, mixer.buttons[1].GetComponent<Image>().color.a);
        Assert.Contains("sound: butter", Out);
        Assert.Equal(1, butter.GetComponent<Rigidbody2D>().gravityScale);

        // The milk bottle shows at once. The milk appears between 2.9 and 3.1 s, and the bottle is
        // hidden again at that point.
        DragTo(milk.gameObject, bowl);
        Assert.True(mixer.milkBottle.activeSelf);
        Assert.Contains("sound: milkDrop", Out);
        Engine.Run(2.9f);
        Assert.False(mixer.milkInBowl.activeSelf);
        Engine.Run(0.2f);
        Assert.True(mixer.milkInBowl.activeSelf && !mixer.milkBottle.activeSelf);
        Assert.Equal(1, mixer.buttons[2].GetComponent<Image>().color.a);

        var animator = mixer.cakeMixer.GetComponent<Animator>();
        // Rubbing the batter sets the animator to "mixer", and dragging far off sets "mixerIdle".
        // Dragging over the bowl shows the mixer and the next button while the tool stays. The
        // tool hides within 5.1 s after the drag ends.
        Engine.BeginDrag(tool.gameObject);
        Rub(tool.gameObject, tool.itemToRub, 0.1f);
        Assert.Equal("mixer", animator.state);
        Engine.Drag(tool.gameObject, new Vector2(2000, 0));
        Assert.Equal("mixerIdle", animator.state);
        Engine.Drag(tool.gameObject, bowl.transform.position);
        Assert.True(mixer.cakeMixer.activeSelf && mixer.nextButton.activeSelf && tool.gameObject.activeSelf);
        Engine.EndDrag(tool.gameObject);
        Engine.Run(5.1f);
        Assert.False(tool.gameObject.activeSelf);

        // Dropping the tray on the oven door hides it, puts the cake in the oven, shows the
        // close-door hint and sets the oven's door-click flag.
        DragTo(tray.gameObject, tray.itemDropBase);
        Assert.False(tray.gameObject.activeSelf);
        Assert.True(oven.cakeInsideOven[0].activeSelf && oven.handIndicatorCloseDoor.activeSelf && oven.isOvenOpenDoorClick);
    }

    [Fact]
    public void CupcakeBuilderShowsItsPartsFinishesAndServesTheCake()
    {
        var cafe = Cafe();
        cafe.cupCakeParent = Obj("Plate").transform;
        cafe.tray.SetActive(true);
        cafe.pancakePouringPanel.SetActive(true);
        // The salad item starts disabled; LevelComplete is expected to enable it and show its
        // hint.
        var salad = cafe.saladDragable.AddComponent<CafeteriaItems>();
        salad.enabled = false;
        // The ad component gets a single popup network so the lock button's ad line can be checked
        // in the output.
        Add<ConsoliAds>("ConsoliAds").adNetworks = new AdNetwork[] { new CARevmobPopup() };
        var cake = Add<CakeBakeDecoration>("Cupcake");
        cake.sideMenuMain = Obj("SideMenu", cake.gameObject);
        Move(cake.sideMenuMain, 0, 50);
        cake.sideBars = Enumerable.Range(0, 5).Select(i => Obj("SideBar", cake.gameObject)).ToArray();
        foreach (var bar in cake.sideBars) Move(bar, 0, 50);
        // Each part image and its sprites are set by reflection. The back image's field is
        // cakeBack but its sprites live in cupBackSprite, hence the name swap. Sprites(part, 2)
        // gives each part two choices, indices 0 and 1.
        foreach (var part in new[] { "cup", "cakeBack", "flavour", "cream", "decoration", "fruit" })
        {
            var image = Img(part, cake.gameObject);
            Scale(image.gameObject, 1);
            typeof(CakeBakeDecoration).GetField(part).SetValue(cake, image.gameObject);
            typeof(CakeBakeDecoration).GetField((part == "cakeBack" ? "cupBack" : part) + "Sprite").SetValue(cake, Sprites(part, 2));
        }
        cake.levelCompleteButton = Obj("Finish", cake.gameObject, false);
        cake.lockButton = Obj("Lock", cake.gameObject);
        // For the first 0.9 s the parts are hidden and the side menu sits at y 0. By 2.2 s it has
        // moved to y 50.
        Engine.Run(0.9f);
        Assert.False(cake.cup.activeSelf || cake.cakeBack.activeSelf || cake.flavour.activeSelf || cake.cream.activeSelf);
        Assert.Equal(0, cake.sideMenuMain.transform.localPosition.y);
        Engine.Run(1.3f);
        Assert.Equal(50, cake.sideMenuMain.transform.localPosition.y);

        // SideBarIn(2) must show bar 2 while bars 0 and 4 stay hidden.
        cake.SideBarIn(2);
        Assert.True(cake.sideBars[2].activeSelf);
        Assert.False(cake.sideBars[0].activeSelf || cake.sideBars[4].activeSelf);
        // Choosing a cup sets both the cup image and its back image from the same index.
        cake.OnCupClicked(1);
        Assert.Same(cake.cupSprite[1], cake.cup.GetComponent<Image>().sprite);
        Assert.Same(cake.cupBackSprite[1], cake.cakeBack.GetComponent<Image>().sprite);
        cake.OnFlavourClicked(0);
        cake.OnCreamClicked(1);
        cake.OnDecorationClicked(0);
        Assert.Same(cake.flavourSprite[0], cake.flavour.GetComponent<Image>().sprite);
        Assert.Same(cake.creamSprite[1], cake.cream.GetComponent<Image>().sprite);
        Assert.True(cake.decoration.activeSelf);
        // CompleteItem(2) must not reveal the finish button until a fruit is chosen. The second
        // call, after OnFruitClicked, shows it.
        cake.CompleteItem(2);
        Assert.False(cake.levelCompleteButton.activeSelf);
        cake.OnFruitClicked(1);
        Assert.Same(cake.fruitSprite[1], cake.fruit.GetComponent<Image>().sprite);
        cake.CompleteItem(2);
        Assert.True(cake.levelCompleteButton.activeSelf);

        // The lock button shows the popup ad and hides itself.
        cake.OnLockButtonClicked();
        Assert.Contains("ad: RevMob popup shown", Out);
        Assert.False(cake.lockButton.activeSelf);

        // LevelComplete reparents the cafe's cake to cupCakeParent at local y -195, hides the tray
        // and pouring panel, and enables the salad step with its hint.
        cake.LevelComplete();
        Assert.Same(cafe.cupCakeParent, cafe.cakeONPlate.transform.parent);
        Assert.Equal(-195, cafe.cakeONPlate.transform.localPosition.y);
        Assert.False(cafe.tray.activeSelf || cafe.pancakePouringPanel.activeSelf);
        Assert.True(salad.enabled && cafe.saladHand.activeSelf);
    }

    /// <summary>
    /// Dress-up setup with every single GameObject field created active, so each hand hint starts
    /// shown.
    /// </summary>
    DressUp Dress()
    {
        Managers();
        var dress = Add<DressUp>("DressUp", canvas);
        Fill(dress, true);
        return dress;
    }

    /// <summary>
    /// Rub tool for the dress-up level: DragRubExit with a 0.05 s completion time and a fresh bar.
    /// </summary>
    DressUpController RubItem(GameObject target)
    {
        var item = Item<DressUpController>("Brush");
        item.actionOnItem = DressUpController.ActionOnItem.DragRubExit;
        item.itemToRub = target;
        item.barFiller = Bar();
        item.timeToCompleteRubbing = 0.05f;
        return item;
    }

    [Fact]
    public void DressUpItemsOpenTheirBarsAndRubItemsFill()
    {
        var dress = Dress();
        // Eight side bars, each with a move to y 50 that must have finished 1.1 s after the last
        // item.
        dress.sideBars = Enumerable.Range(0, 8).Select(i => Obj("SideBar", dress.gameObject)).ToArray();
        foreach (var bar in dress.sideBars) Move(bar, 0, 50);
        Move(dress.sideMenuMain, 0, 50);
        var girl = dress.girlMainCharacter;
        girl.name = "Girl";
        // The girl gets a 50 by 50 collider as the drop target and three moves toward (500, -40),
        // each starting from (500, 0). After the items, she is expected at y -40 with her scale
        // still 1.5.
        girl.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
        girl.transform.localPosition = new Vector3(500, 0, 0);
        Scale(girl, 1.5f);
        for (int i = 0; i < 3; i++) Move(girl, 500, -40).from = new Vector2(500, 0);
        var menu = Obj("Menu");
        // Each tuple holds the item name, its side bar index and its hint hand. Jewel and Blush
        // share the jewellery hand.
        var items = new[]
        {
            ("Complete Dress", 6, dress.dressHand), ("Hair", 0, dress.hairHand), ("LipStick", 1, dress.lipstickHand),
            ("shoes", 7, dress.shoeHand), ("eyeLiner", 2, dress.eyeLinerHand), ("eye color", 3, dress.eyeLensHand),
            ("Jewel", 4, dress.jewleryHand), ("Blush", 5, dress.jewleryHand),
        }.Select(x =>
        {
            var item = Item<DressUpController>(x.Item1, menu);
            item.itemToRub = girl;
            // Items are dragged under the canvas and must return to the menu object when a drop
            // misses.
            item.orignalParent = menu.transform;
            item.tempParentForDragableItems = canvas.transform;
            return (item.gameObject, bar: dress.sideBars[x.Item2], hand: x.Item3);
        }).ToArray();
        Engine.Run(0.1f);

        // Beginning a drag hides the hair and dress hints. A drop far from the girl restores the
        // hair hint and sends the item back to the menu at x 0.
        Engine.BeginDrag(items[1].gameObject);
        Assert.False(dress.hairHand.activeSelf || dress.dressHand.activeSelf);
        Engine.Drag(items[1].gameObject, new Vector2(900, 0));
        Engine.EndDrag(items[1].gameObject);
        Assert.True(dress.hairHand.activeSelf);
        Assert.Same(menu.transform, items[1].gameObject.transform.parent);
        Assert.Equal(0, items[1].gameObject.transform.position.x);

        // Each item dropped on the girl hides itself and its hint, and ends at x 0.
        foreach (var (item, bar, hand) in items)
        {
            DragTo(item, girl);
            Assert.False(item.activeSelf || hand.activeSelf);
            Assert.Equal(0, item.transform.position.x);
        }
        Engine.Run(1.1f);
        Assert.All(dress.sideBars, bar => Assert.Equal(50, bar.transform.localPosition.y));
        Assert.Equal(1.5f, girl.transform.localScale.x);
        Assert.Equal(-40, girl.transform.localPosition.y);
        // Re-showing the dress item and dragging it without a drop on the girl must not bring back
        // the dress hint or its image.
        items[0].gameObject.SetActive(true);
        Engine.BeginDrag(items[0].gameObject);
        Engine.EndDrag(items[0].gameObject);
        Assert.False(dress.dressHand.activeSelf || dress.dressHand.GetComponent<Image>().enabled);

        // A partial rub on a new target keeps the tool and the bar shown, with the bar partly
        // full.
        var rub = RubItem(Spot("Cheek", 700));
        Engine.Run(0.1f);
        Engine.BeginDrag(rub.gameObject);
        Rub(rub.gameObject, rub.itemToRub, 0.5f);
        Assert.True(rub.gameObject.activeSelf && rub.barFiller.activeSelf);
        Assert.InRange(FillAmount(rub.barFiller), 0.1f, 0.9f);
    }

    [Fact]
    public void RubBarPausesOffTheTargetAndCompletesOnlyWhileDragging()
    {
        var rub = RubItem(Spot("Cheek", 700));
        Engine.Run(0.1f);
        Engine.BeginDrag(rub.gameObject);
        Rub(rub.gameObject, rub.itemToRub, 0.3f);
        // Moving off the target pauses the fill, which keeps its value through one more second.
        Engine.Drag(rub.gameObject, new Vector2(2000, 0));
        float filled = FillAmount(rub.barFiller);
        Assert.True(filled > 0);
        Engine.Run(1);
        Assert.Equal(filled, FillAmount(rub.barFiller));

        // After another rub and the end of the drag, the bar stays shown with a fill above 1.
        // Completion comes only from the next drag over the target, which hides the bar and resets
        // the fill to 0 within 0.3 s.
        Rub(rub.gameObject, rub.itemToRub, 0.3f);
        Engine.EndDrag(rub.gameObject);
        Engine.Run(2);
        Assert.True(rub.barFiller.activeSelf && FillAmount(rub.barFiller) > 1);
        Engine.Drag(rub.gameObject, rub.itemToRub.transform.position);
        Engine.Run(0.3f);
        Assert.False(rub.barFiller.activeSelf);
        Assert.Equal(0, FillAmount(rub.barFiller));
    }

    [Fact]
    public void PromItemsOpenTheirBarsShowTheirDecorationsAndReturn()
    {
        Managers();
        var prom = Add<PromNightDecoration>("Prom", canvas);
        // Prom fields are created active, so the four hand hints start shown.
        Fill(prom, true);
        Move(prom.sideBarMainItemBar, 0, 50);
        prom.sideBars = Enumerable.Range(0, 4).Select(i => Obj("SideBar", prom.gameObject)).ToArray();
        foreach (var bar in prom.sideBars) Move(bar, 0, 50);
        var table = Spot("Table", 500);
        // Decoration images start disabled at scale 0 with a scale transition to 1. Their fields
        // are Image-typed, set by reflection, with names that differ from the draggable item
        // names.
        var decorations = new[] { "tableCover", "discoBall", "food1", "lights" }.Select(name =>
        {
            var image = Img(name, prom.gameObject);
            image.enabled = false;
            image.transform.localScale = new Vector3(0, 0, 0);
            Scale(image.gameObject, 1);
            typeof(PromNightDecoration).GetField(name).SetValue(prom, image);
            return image;
        }).ToArray();
        // All four items share the table as their target.
        var items = new[] { "table cover", "disco ball", "food", "lights" }.Select(name =>
        {
            var item = Item<PromNightDecorationController>(name, prom.gameObject);
            item.itemToRub = table;
            return item.gameObject;
        }).ToArray();
        Engine.Run(0.1f);

        // A miss returns the item to x 0. The drag itself leaves all four hints hidden and the
        // decoration still disabled.
        Engine.BeginDrag(items[0]);
        Engine.Drag(items[0], new Vector2(900, 0));
        Engine.EndDrag(items[0]);
        Assert.Equal(0, items[0].transform.position.x);
        Assert.False(prom.tableHand.activeSelf || prom.discoHand.activeSelf || prom.foodHand.activeSelf || prom.lightHand.activeSelf);
        Assert.False(decorations[0].enabled);
        // Each drop on the table enables the matching decoration and sends the item back to x 0.
        // By 1.1 s later, the side bars sit at y 50 and the decorations are at full scale.
        for (int i = 0; i < 4; i++)
        {
            DragTo(items[i], table);
            Assert.Equal(0, items[i].transform.position.x);
            Assert.True(decorations[i].enabled);
        }
        Engine.Run(1.1f);
        Assert.All(prom.sideBars, bar => Assert.Equal(50, bar.transform.localPosition.y));
        Assert.All(decorations, d => Assert.Equal(1, d.transform.localScale.x));
    }

    [Fact]
    public void ObjectMoveWithFingerFollowsThePointer()
    {
        // The canvas is offset to (10, 20), so the check shows the sticker takes the pointer
        // position as given, not shifted by its parent.
        canvas.transform.position = new Vector3(10, 20, 0);
        var sticker = Add<ObjectMoveWithFinger>("Sticker", canvas);
        // Runs a single engine step before the drag.
        Engine.Run(Engine.step);
        Engine.Drag(sticker.gameObject, new Vector2(120, 80));
        Assert.Equal(120, sticker.transform.position.x);
        Assert.Equal(80, sticker.transform.position.y);
    }
}
