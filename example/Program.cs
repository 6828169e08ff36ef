// The start. Unity would load a scene holding the managers and the menu prefabs, run frames and deliver
// taps; this program does that part: it builds the scene from the game's real classes, with blank
// placeholder sprites and clips, then runs frames and reads standard input, one command a line:
//   <Component> <Method> [number]   a tap: calls that public method on the active component of that class
//   wait <seconds>                  runs frames for that long
//   show                            prints the active objects under the Canvas: the screen, in words
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using State = GameManager.GameState;

static class Program
{
    static GameObject canvas, prefabs;

    static void Main()
    {
        BuildScene();
        Engine.Run(2 * Engine.step);
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    static void BuildScene()
    {
        canvas = Obj("Canvas", null);
        canvas.tag = "Canvas";
        canvas.AddComponent<Canvas>();
        // Prefabs are kept out of the running scene, so only pushed menus run.
        prefabs = Obj("Prefabs", null, false);

        Obj("GameManager", null).AddComponent<GameManager>().taskCompleteParticle = Obj("TaskCompleteParticle", canvas, false);

        var sound = Obj("SoundManager", null).AddComponent<SoundManager>();
        sound.BGM = Obj("BGM", sound.gameObject).AddComponent<AudioSource>();
        sound.oneshot = Obj("OneShot", sound.gameObject).AddComponent<AudioSource>();
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });

        Obj("ConsoliAds", null).AddComponent<ConsoliAds>().adNetworks = new AdNetwork[]
        {
            new CAKidozInterstitial { appKey = "placeholder-app-key", developerID = "placeholder-developer", type = AdNetworkType.KidozInterstitial },
            new CARevmobFullScreen { appIds = new[] { "placeholder-app-id" }, type = AdNetworkType.RevmobFullScreen },
            new CARevmobPopup { appIds = new[] { "placeholder-app-id" }, type = AdNetworkType.RevmobPopup },
            new CARevmobVideo { appIds = new[] { "placeholder-app-id" }, type = AdNetworkType.RevmobVideo },
        };

        Obj("MenuManager", null).AddComponent<MenuManager>().menuPrefabs = new BaseMenu[]
        {
            MainMenu(), LevelMap(), Menu<BaseMenu>("Store", State.Store), StartPopUp(),
            Level<CarRepair>("CarRepair", State.CarRepair, l => l.brushHand = Obj("BrushHand", l.gameObject, false)),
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
        var titleMove = Move(screen.tittle, new Vector2(0, 400), new Vector2(0, 200), true);
        titleMove.completeAction.AddListener(screen.TittleMoveCompleteNowScale);
        titleMove.completeAction.AddListener(screen.UICameInSound);
        Scale(screen.tittle, 1, 1.2f, false).type = TweenType.PingPong;

        screen.playButton = Img("PlayButton", screen.gameObject, "play").gameObject;
        var playIn = Scale(screen.playButton, 0, 1, true);
        playIn.completeAction.AddListener(screen.PlayButtonZoomInZoomOut);
        playIn.completeAction.AddListener(screen.UICameInSound);
        Scale(screen.playButton, 1, 1.1f, false).type = TweenType.PingPong;
        return screen;
    }

    static BaseMenu LevelMap()
    {
        var map = Menu<MapScreen>("LevelMap", State.StoryLineScreen);
        map.levels = Enumerable.Range(1, 7).Select(i => Img("Level" + i, map.gameObject, i == 1 ? "level 1 open" : "level " + i + " locked")).ToArray();
        map.lockImage = Enumerable.Range(1, 7).Select(i => new Sprite { name = "level " + i + " open" }).ToArray();
        Scale(map.levels[0].gameObject, 0, 1, true).completeAction.AddListener(map.UICameInSound);

        map.menuButtonItems = new[] { "MusicButton", "SoundButton", "HomeButton" }.Select((name, i) =>
        {
            var item = Img(name, map.gameObject, null).gameObject;
            item.SetActive(false);
            Move(item, new Vector2(0, 0), new Vector2(0, -100 * (i + 1)), false);
            return item;
        }).ToArray();
        map.musicOnSprite = map.menuButtonItems[0].GetComponent<Image>().sprite = new Sprite { name = "music on" };
        map.musicOffSprite = new Sprite { name = "music off" };
        map.musicBtn = map.menuButtonItems[0].GetComponent<Image>();
        map.soundOnSprite = map.menuButtonItems[1].GetComponent<Image>().sprite = new Sprite { name = "sound on" };
        map.soundOffSprite = new Sprite { name = "sound off" };
        map.soundBtn = map.menuButtonItems[1].GetComponent<Image>();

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
        Move(popup.bg.gameObject, new Vector2(0, -800), new Vector2(0, 0), true);
        popup.bgSprite = Enumerable.Range(1, 7).Select(i => new Sprite { name = "level " + i + " intro" }).ToArray();
        popup.voiceOverText = Enumerable.Range(1, 7).Select(i => "Story of level " + i + ".").ToArray();
        var story = Obj("Story", popup.gameObject);
        story.AddComponent<Text>();
        popup.textToType = story.AddComponent<UITextTypeWriter>();
        popup.textToType.speed = 0.05f;
        return popup;
    }

    /// <summary>A level's menu, with the objects its start touches and the in-game menu bar.</summary>
    static T Level<T>(string name, State state, Action<T> objects) where T : BaseMenu, new()
    {
        var level = Menu<T>(name, state);
        objects(level);
        var bar = Obj("MenuBar", level.gameObject).AddComponent<MenuButtons>();
        bar.btns = new[] { "HomeButton", "SoundButton", "SfxButton" }
            .Select((button, i) => Move(Img(button, bar.gameObject, button).gameObject, new Vector2(0, 0), new Vector2(0, -100 * (i + 1)), false)).ToArray();
        bar.soundBtn = bar.btns[1].GetComponent<Image>();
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
        Move(menu, new Vector2(300, 0), new Vector2(0, 0), false);
        return menu;
    }

    static T Menu<T>(string name, State state) where T : BaseMenu, new()
    {
        var menu = Obj(name, prefabs).AddComponent<T>();
        menu.state = state;
        return menu;
    }

    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Image Img(string name, GameObject parent, string sprite)
    {
        var image = Obj(name, parent).AddComponent<Image>();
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
        scale.from = new Vector3(from, from, 1);
        scale.to = new Vector3(to, to, 1);
        scale.duration = 0.5f;
        scale.runOnStart = scale.runOnEnable = run;
        scale.oneTime = false;
        return scale;
    }

    static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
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
        Type type = typeof(GameManager).Assembly.GetType(words[0]);
        MethodInfo method = words.Length > 1 ? type?.GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance) : null;
        int number = 0;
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
            method.Invoke(target, words.Length == 3 ? new object[] { number } : null);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    static IEnumerable<Component> Active(Transform t, Type type)
    {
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
            if (!go.activeSelf) continue;
            var image = go.GetComponent<Image>();
            var text = go.GetComponent<Text>();
            Console.WriteLine(indent + go.name
                + (image != null && image.enabled ? " [" + (image.sprite != null ? image.sprite.name : "no sprite") + "]" : "")
                + (text != null ? " \"" + text.text + "\"" : ""));
            Show(go.transform, indent + "  ");
        }
    }
}
