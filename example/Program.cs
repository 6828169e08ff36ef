// The start. Unity would load a scene holding the managers and the menu prefabs, run frames and deliver
// taps; this program does that part: it builds the scene from the game's real classes, with blank
// placeholder sprites and clips, then runs frames and reads standard input, one command a line:
//   <Component> <Method> [number]   a tap: calls that public method on the active component of that class
//   wait <seconds>                  runs frames for that long
//   show                            prints the active objects under the Canvas: the screen, in words
//   drag <item> to <target> [for <seconds>]   drags the item onto the target and holds it there, then lets go
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using State = GameManager.GameState;

static class Program
{
    /// <summary>
    /// canvas is the Canvas-tagged root that MenuManager.PushMenu parents each pushed menu under,
    /// and the root that tap, drag and show search; prefabs holds the menu templates that PushMenu
    /// copies.
    /// </summary>
    static GameObject canvas, prefabs;

    static void Main()
    {
        BuildScene();
        // Runs two steps' worth of frames so the scene's first frames have passed before any
        // command is read; the loop then ends when standard input ends and ReadLine returns null.
        Engine.Run(2 * Engine.step);
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    static void BuildScene()
    {
        canvas = Obj("Canvas", null);
        // PushMenu finds the parent for new menus through FindGameObjectWithTag("Canvas"), so this
        // tag must be set before the first push.
        canvas.tag = "Canvas";
        canvas.AddComponent<Canvas>();
        // Prefabs are kept out of the running scene, so only pushed menus run.
        prefabs = Obj("Prefabs", null, false);

        // The particle object starts inactive under the canvas; GameManager.TaskCompleteParticle
        // turns it off and on again to replay it.
        Obj("GameManager", null).AddComponent<GameManager>().taskCompleteParticle = Obj("TaskCompleteParticle", canvas, false);

        var sound = Obj("SoundManager", null).AddComponent<SoundManager>();
        sound.BGM = Obj("BGM", sound.gameObject).AddComponent<AudioSource>();
        sound.oneshot = Obj("OneShot", sound.gameObject).AddComponent<AudioSource>();
        // Reflection gives every AudioClip field of SoundManager a clip named after that field, so
        // Play_BGM and Play_OneShot never receive a null clip, and any clip field added later is
        // filled without changing this code.
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });

        // Each of the seven AdNetworkType values appears exactly once in this list.
        Obj("ConsoliAds", null).AddComponent<ConsoliAds>().adNetworks = new AdNetwork[]
        {
            new CAKidozInterstitial { appKey = "placeholder-app-key", developerID = "placeholder-developer", type = AdNetworkType.KidozInterstitial },
            new CARevmobFullScreen { appIds = new[] { "placeholder-app-id" }, type = AdNetworkType.RevmobFullScreen },
            new CARevmobPopup { appIds = new[] { "placeholder-app-id" }, type = AdNetworkType.RevmobPopup },
            new CARevmobVideo { appIds = new[] { "placeholder-app-id" }, type = AdNetworkType.RevmobVideo },
            new CAKidozRewardedVideo { appKey = "placeholder-app-key", developerID = "placeholder-developer", type = AdNetworkType.KidozRewardedVideo },
            new CARevmobRewardedVideo { appIds = new[] { "placeholder-app-id" }, type = AdNetworkType.RevmobRewardedVideo },
            new CARewardedVideo { appKey = "placeholder-app-key", type = AdNetworkType.RewardedVideo },
        };

        // PushMenu picks a prefab with Array.Find on its state, so the first match wins; each of
        // the eleven GameState values has exactly one entry here, so every state can be pushed.
        Obj("MenuManager", null).AddComponent<MenuManager>().menuPrefabs = new BaseMenu[]
        {
            MainMenu(), LevelMap(), Menu<BaseMenu>("Store", State.Store), StartPopUp(),
            Level<CarRepair>("CarRepair", State.CarRepair, CarRepairScene),
            Level<HiddenGirlScene>("HiddenGirl", State.HiddenGirl, l => l.firstHand = Obj("FirstHand", l.gameObject, false)),
            Level<LabCleaning>("LabCleaning", State.LabCleaning, l => l.firstHand = Obj("FirstHand", l.gameObject, false)),
            Level<CafeteriaScene>("Cafe", State.Cafe, l => { }),
            Level<DressUp>("GirlDressUp", State.GirlDressUp, l => l.sideMenuMain = SideMenu(l.gameObject)),
            Level<DressUpScript>("BoyDressUp", State.BoyDressUp, l => l.sideMenuMain = SideMenu(l.gameObject)),
            Level<PromNightDecoration>("PromDecoration", State.PromDecoration, l => { }),
        };
    }

    static BaseMenu MainMenu()
    {
        var screen = Menu<MainScreen>("MainMenu", State.MainMenu);
        screen.soundOnSprite = new Sprite { name = "sound on" };
        screen.soundOffSprite = new Sprite { name = "sound off" };
        screen.soundBtn = Img("SoundButton", screen.gameObject, null);
        // The button pops in and is set from the saved value before it can be tapped.
        Scale(screen.soundBtn.gameObject, 0, 1, true).completeAction.AddListener(screen.CheckForSound);

        screen.tittle = Img("Title", screen.gameObject, "title").gameObject;
        // The title slides from y 400 to y 200 when it starts; when it finishes, the two listeners
        // run in the order they were added.
        var titleMove = Move(screen.tittle, new Vector2(0, 400), new Vector2(0, 200), true);
        titleMove.completeAction.AddListener(screen.TittleMoveCompleteNowScale);
        titleMove.completeAction.AddListener(screen.UICameInSound);
        // This second scale does not start itself; once played, it swings between 1 and 1.2 and
        // turns back at each end.
        Scale(screen.tittle, 1, 1.2f, false).type = TweenType.PingPong;

        screen.playButton = Img("PlayButton", screen.gameObject, "play").gameObject;
        var playIn = Scale(screen.playButton, 0, 1, true);
        playIn.completeAction.AddListener(screen.PlayButtonZoomInZoomOut);
        playIn.completeAction.AddListener(screen.UICameInSound);
        // Like the title, the play button gets a one-shot pop-in from 0 to 1 plus a ping-pong
        // pulse between 1 and 1.1 that does not start on its own.
        Scale(screen.playButton, 1, 1.1f, false).type = TweenType.PingPong;
        return screen;
    }

    static BaseMenu LevelMap()
    {
        var map = Menu<MapScreen>("LevelMap", State.StoryLineScreen);
        // Only level 1 shows an open sprite, which matches GameStats, where levels 2 to 7 start
        // locked; lockImage holds the open sprite of level i at index i-1.
        map.levels = Enumerable.Range(1, 7).Select(i => Img("Level" + i, map.gameObject, i == 1 ? "level 1 open" : "level " + i + " locked")).ToArray();
        map.lockImage = Enumerable.Range(1, 7).Select(i => new Sprite { name = "level " + i + " open" }).ToArray();
        // Only the first level pops in, and its completion plays the arrival sound.
        Scale(map.levels[0].gameObject, 0, 1, true).completeAction.AddListener(map.UICameInSound);

        // The three buttons start hidden; button i slides from 0 to -100*(i+1), so Music goes to
        // -100, Sound to -200 and Home to -300.
        map.menuButtonItems = new[] { "MusicButton", "SoundButton", "HomeButton" }.Select((name, i) =>
        {
            var item = Img(name, map.gameObject, null).gameObject;
            item.SetActive(false);
            Move(item, new Vector2(0, 0), new Vector2(0, -100 * (i + 1)), false);
            return item;
        }).ToArray();
        // The sprite shown on the button and musicOnSprite are the same instance, so the button
        // starts out showing music as on.
        map.musicOnSprite = map.menuButtonItems[0].GetComponent<Image>().sprite = new Sprite { name = "music on" };
        map.musicOffSprite = new Sprite { name = "music off" };
        map.musicBtn = map.menuButtonItems[0].GetComponent<Image>();
        map.soundOnSprite = map.menuButtonItems[1].GetComponent<Image>().sprite = new Sprite { name = "sound on" };
        map.soundOffSprite = new Sprite { name = "sound off" };
        map.soundBtn = map.menuButtonItems[1].GetComponent<Image>();

        // The loading screen starts inactive; its heart fill has four sprite stages.
        map.loadingScreen = Obj("LoadingScreen", map.gameObject, false);
        var loading = map.loadingScreen.AddComponent<Loading>();
        loading.heartFly = Obj("HeartFly", map.loadingScreen);
        loading.heartFiller = Img("Heart", map.loadingScreen, null);
        loading.heartImageFill = Enumerable.Range(1, 4).Select(i => new Sprite { name = "heart fill " + i }).ToArray();
        return map;
    }

    static BaseMenu StartPopUp()
    {
        var popup = Menu<StartPopUP>("StartPopUp", State.StartPopUp);
        popup.bg = Img("Background", popup.gameObject, null);
        // The popup's background slides up from y -800 to 0 when it starts; bgSprite and
        // voiceOverText each hold one entry per level, and level i is at index i-1.
        Move(popup.bg.gameObject, new Vector2(0, -800), new Vector2(0, 0), true);
        popup.bgSprite = Enumerable.Range(1, 7).Select(i => new Sprite { name = "level " + i + " intro" }).ToArray();
        popup.voiceOverText = Enumerable.Range(1, 7).Select(i => "Story of level " + i + ".").ToArray();
        var story = Obj("Story", popup.gameObject);
        story.AddComponent<Text>();
        popup.textToType = story.AddComponent<UITextTypeWriter>();
        popup.textToType.speed = 0.05f;
        return popup;
    }

    /// <summary>
    /// Level 1: the car and its targets above, the tools below, and the popups that the tools open. Only
    /// the dragged tool's own target reacts to it, and no tool rests on its target.
    /// </summary>
    static void CarRepairScene(CarRepair car)
    {
        GameObject level = car.gameObject;
        // The dirt's collider is 200 by 80, wider than the 50 by 50 that Spot gives by default.
        car.dirtOnCar = Spot("Dirt", level, 0, 250, 200, 80);
        var brush = Tool("Brush", level, -400, car.dirtOnCar);
        brush.actionOnItem = CarRepairController.ActionOnItem.DragRubExit;
        // The progress bar sits at (-400, -200), just above the brush, and starts inactive.
        brush.barFiller = Obj("Bar", level, false);
        brush.barFiller.transform.localPosition = new Vector3(-400, -200, 0);
        // With a fill of 0, show prints this bar as "Fill [bar fill] 0% filled".
        Img("Fill", brush.barFiller, "bar fill").fillAmount = 0;
        brush.timeToCompleteRubbing = 0.15f;
        car.brushHand = Obj("BrushHand", level, false);

        var screw = Tool("screw", level, -250, Spot("Tyre", level, -350, 150, 80, 80));
        // The screw's handler starts disabled, so a tap cannot reach it, but drag can still name
        // its object, because Named matches Transforms.
        screw.enabled = false;
        car.dragableScrew = screw.gameObject;
        car.tyreHand = Obj("TyreHand", level, false);
        car.tyreRepairPopUp = Img("TyreRepairPopUp", level, "tyre popup").gameObject;
        GameObject tyre = car.tyreRepairPopUp;
        // The four nuts sit at (-100, 100), (-100, -100), (100, 100) and (100, -100); nuts[0], at
        // (-100, 100), is the screwdriver tool's target.
        GameObject[] nuts = new[] { -100, 100 }.SelectMany(x => new[] { Spot("Nut", tyre, x, 100), Spot("Nut", tyre, x, -100) }).ToArray();
        Tool("screw drive", tyre, -300, nuts[0], -250);
        car.screwHand = Obj("ScrewHand", tyre);
        car.nutOnGround = Enumerable.Range(0, 5).Select(i => Obj("NutOnGround", tyre, false)).ToArray();
        car.screwDriver = Img("ScrewDriver", tyre, "screwdriver").gameObject;
        // The screwdriver slides from (0, -800) to (300, 0) when it starts.
        Move(car.screwDriver, new Vector2(0, -800), new Vector2(300, 0), true);
        car.pussTyre = Img("PussTyre", tyre, "tyre").gameObject;
        Scale(car.pussTyre, 1, 1.3f, false);
        // The popup is hidden only after all its children are built, so copies of the level carry
        // the whole popup, waiting to be shown.
        tyre.SetActive(false);

        Tool("blub", level, -100, Spot("Light", level, 350, 250));
        car.bulbHand = Obj("BulbHand", level, false);
        car.blubPopUp = Img("BulbPopUp", level, "bulb popup").gameObject;
        car.blubPopUp.SetActive(false);

        Tool("wire", level, 50, Spot("Socket", level, 350, 50));
        car.wireHand = Obj("WireHand", level, false);
        car.wirePopUp = Img("WirePopUp", level, "wire popup").gameObject;
        GameObject port = Spot("Port", car.wirePopUp, 0, 200);
        string[] ends = { "yellow left", "yellow right", "red left", "red right", "Green left", "green right" };
        // The six wire ends sit on a row at y -200 with x values -250, -150, -50, 50, 150 and 250,
        // and all of them target the one port.
        for (int i = 0; i < ends.Length; i++) Tool(ends[i], car.wirePopUp, -250 + 100 * i, port, -200);
        // Each end gets one hidden "joined" image, in the order of ends, and the tuple below hands
        // them out in that same order.
        GameObject[] joined = ends.Select(end => Img(end + " joined", car.wirePopUp, "wire joined").gameObject).ToArray();
        foreach (var end in joined) end.SetActive(false);
        (car.yellowLeft, car.yellowRight, car.redLeft, car.redRight, car.greenLeft, car.greenRight) = (joined[0], joined[1], joined[2], joined[3], joined[4], joined[5]);
        car.wirePopUp.SetActive(false);

        // The four scratches sit at x -150, -50, 50 and 150, all named "Scratch"; a drag onto
        // "Scratch" picks the first active one in hierarchy order.
        GameObject[] scratches = Enumerable.Range(0, 4).Select(i => Spot("Scratch", level, -150 + 100 * i, 100)).ToArray();
        Tool("ScratchRemove", level, 200, scratches[0]);
        car.scratchHand = new[] { Obj("ScratchHand", level, false) };
        car.sprayAnimation = Obj("SprayAnimation", level, false);
    }

    /// <summary>A draggable tool on a row, which reacts to objects named as its target.</summary>
    static CarRepairController Tool(string name, GameObject parent, float x, GameObject target, float y = -300)
    {
        // Spot supplies the image and the collider; itemToRub names the object this tool reacts
        // to.
        var tool = Spot(name, parent, x, y).AddComponent<CarRepairController>();
        tool.itemToRub = target;
        return tool;
    }

    /// <summary>An image with a box collider at a place in its parent.</summary>
    static GameObject Spot(string name, GameObject parent, float x, float y, float width = 50, float height = 50)
    {
        // The sprite is named after the object itself, so show prints a spot as "Name [Name]".
        var spot = Img(name, parent, name).gameObject;
        spot.transform.localPosition = new Vector3(x, y, 0);
        spot.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return spot;
    }

    /// <summary>A level's menu, with the objects its start touches and the in-game menu bar.</summary>
    static T Level<T>(string name, State state, Action<T> objects) where T : BaseMenu, new()
    {
        var level = Menu<T>(name, state);
        // The callback fills the level's own fields before the menu bar is added, so the bar is
        // always the level's last child.
        objects(level);
        var bar = Obj("MenuBar", level.gameObject).AddComponent<MenuButtons>();
        bar.btns = new[] { "HomeButton", "SoundButton", "SfxButton" }
            .Select((button, i) => Move(Img(button, bar.gameObject, button).gameObject, new Vector2(0, 0), new Vector2(0, -100 * (i + 1)), false)).ToArray();
        bar.soundBtn = bar.btns[1].GetComponent<Image>();
        // The shown sprite and the "on" sprite are the same instance, so sound and effects start
        // out showing as on.
        bar.soundOnSprite = bar.soundBtn.sprite = new Sprite { name = "sound on" };
        bar.soundOffSprite = new Sprite { name = "sound off" };
        bar.sfxBtn = bar.btns[2].GetComponent<Image>();
        bar.sfxOnSprite = bar.sfxBtn.sprite = new Sprite { name = "sfx on" };
        bar.sfxOffSprite = new Sprite { name = "sfx off" };
        return level;
    }

    static GameObject SideMenu(GameObject level)
    {
        var menu = Img("SideMenu", level, null).gameObject;
        // The side menu starts 300 to the right and slides to 0 when DressUp or DressUpScript
        // GameStart calls playForward.
        Move(menu, new Vector2(300, 0), new Vector2(0, 0), false);
        return menu;
    }

    static T Menu<T>(string name, State state) where T : BaseMenu, new()
    {
        var menu = Obj(name, prefabs).AddComponent<T>();
        // The state lets PushMenu find this template, and it is copied along with the template.
        menu.state = state;
        return menu;
    }

    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        // Parenting happens before activation, so an object made under the inactive Prefabs root
        // is inactive in the hierarchy from the start.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Image Img(string name, GameObject parent, string sprite)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        // A null sprite name leaves the image without a sprite, and show then prints "[no
        // sprite]".
        if (sprite != null) image.sprite = new Sprite { name = sprite };
        return image;
    }

    static TransitionMove Move(GameObject go, Vector2 from, Vector2 to, bool runOnStart)
    {
        var move = go.AddComponent<TransitionMove>();
        move.from = from;
        move.to = to;
        move.duration = 0.5f;
        move.runOnStart = runOnStart;
        move.oneTime = false;
        return move;
    }

    static TransitionScale Scale(GameObject go, float from, float to, bool run)
    {
        var scale = go.AddComponent<TransitionScale>();
        // The scale is uniform in x and y and keeps z at 1; for example, (0, 1) grows from (0, 0,
        // 1) to (1, 1, 1).
        scale.from = new Vector3(from, from, 1);
        scale.to = new Vector3(to, to, 1);
        scale.duration = 0.5f;
        // Setting both flags replays the tween every time the object is enabled again, not only
        // the first time.
        scale.runOnStart = scale.runOnEnable = run;
        scale.oneTime = false;
        return scale;
    }

    static void Command(string line)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The invariant culture makes "wait 1.5" parse the same way under any locale.
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
            return;
        }
        if (words[0] == "show" && words.Length == 1)
        {
            Show(canvas.transform, "");
            return;
        }
        // The lazy item group stops at the first " to ", so "drag yellow left to Port for 0.5"
        // gives the item "yellow left", the target "Port" and a hold of 0.5; if "for" is left out,
        // held stays 0 and the drag still lasts one frame.
        Match drag = Regex.Match(line.Trim(), @"^drag (.+?) to (.+?)(?: for (\S+))?$");
        float held = 0;
        // If the value after "for" does not parse, the line falls through to the tap handling
        // below.
        if (drag.Success && (!drag.Groups[3].Success || float.TryParse(drag.Groups[3].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out held)))
        {
            Drag(drag.Groups[1].Value, drag.Groups[2].Value, held);
            return;
        }
        // The class is looked up by its bare name in the game's assembly; the method must be a
        // public instance method.
        Type type = typeof(GameManager).Assembly.GetType(words[0]);
        MethodInfo method = words.Length > 1 ? type?.GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance) : null;
        int number = 0;
        // A tap is accepted only on a Component class, with a method whose parameter count equals
        // the number of extra words, and with at most one argument, which must be an integer.
        if (method == null || !typeof(Component).IsAssignableFrom(type) || method.GetParameters().Length != words.Length - 2
            || (words.Length == 3 && !int.TryParse(words[2], out number)) || words.Length > 3)
        {
            Console.WriteLine("unknown command: " + line.Trim());
            return;
        }
        // The top menu is the last one under the canvas.
        Component target = Active(canvas.transform, type).LastOrDefault();
        if (target == null)
        {
            Console.WriteLine("no active " + words[0]);
            return;
        }
        try
        {
            // A parameterless method is invoked with null arguments.
            method.Invoke(target, words.Length == 3 ? new object[] { number } : null);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the game's method is printed, and reading continues with
            // the next command.
            Console.WriteLine("exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    /// <summary>As the event system delivers a drag: down on the item, over the target every frame, then up.</summary>
    static void Drag(string itemName, string targetName, float seconds)
    {
        // Each name resolves to the first active object with that name, in depth-first order from
        // the canvas.
        GameObject item = Named(canvas.transform, itemName).FirstOrDefault(), target = Named(canvas.transform, targetName).FirstOrDefault();
        if (item == null || target == null)
        {
            Console.WriteLine("no active " + (item == null ? itemName : targetName));
            return;
        }
        // The target's world position is read once, before the drag starts, and the item is held
        // over that point for every frame.
        Vector2 point = target.transform.position;
        Engine.BeginDrag(item);
        // The frame count is seconds divided by the step, rounded, and at least 1; for example, 3
        // steps gives 3 frames, 1.4 steps gives 1, and 0 gives 1.
        for (int i = 0, frames = Math.Max(1, (int)Math.Round(seconds / Engine.step)); i < frames; i++) Engine.Drag(item, point);
        Engine.EndDrag(item);
    }

    static IEnumerable<GameObject> Named(Transform t, string name) =>
        Active(t, typeof(Transform)).Where(c => c.name == name).Select(c => c.gameObject);

    static IEnumerable<Component> Active(Transform t, Type type)
    {
        // An inactive object cuts off its whole subtree.
        if (!t.gameObject.activeInHierarchy) yield break;
        foreach (var c in t.GetComponents<Component>())
            if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) yield return c;
        for (int i = 0; i < t.childCount; i++)
            foreach (var c in Active(t.GetChild(i), type)) yield return c;
    }

    static void Show(Transform t, string indent)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject go = t.GetChild(i).gameObject;
            // activeSelf is enough here, because the walk recurses only into objects it has
            // printed.
            if (!go.activeSelf) continue;
            var image = go.GetComponent<Image>();
            var text = go.GetComponent<Text>();
            Console.WriteLine(indent + go.name
                + (image != null && image.enabled ? " [" + (image.sprite != null ? image.sprite.name : "no sprite") + "]" : "")
                + (image != null && image.enabled && image.fillAmount < 1 ? " " + Math.Round(image.fillAmount * 100) + "% filled" : "")
                + (text != null ? " \"" + text.text + "\"" : ""));
            // Each level of depth adds two spaces of indent.
            Show(go.transform, indent + "  ");
        }
    }
}
