/*
 * Checks the menus around the levels: the main menu, the level map, the ad shown on arriving at
 * the map, the loading heart, the intro popup, the in-game menu bar and the menu stack itself.
 * Each test fills a screen's fields by hand on the shared canvas and advances the simulated clock.
 * It then reads back GameManager flags, the output log of sound, ad and open lines, the sound
 * sources' mute flags, and the top of the menu stack. Settings live in gameStats as the strings
 * "True" and "False", so toggles are checked through those strings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class MenuTests : Scene
{
    /// <summary>
    /// Expected log lines for the rate and more-apps buttons; the main menu and the map must print
    /// the same ones.
    /// </summary>
    const string RateUs = "open: https://play.google.com/store/apps/details?id=com.example.games.schoolcrush";
    const string MoreApps = "open: https://play.google.com/store/apps/developer?id=Example+Studio";

    [Fact]
    public void MainMenuPlaysItsSoundsAnimatesAndLeadsOn()
    {
        Managers();
        var screen = Add<MainScreen>("MainMenu", canvas);
        screen.soundOnSprite = new Sprite();
        screen.soundOffSprite = new Sprite();
        screen.soundBtn = Img("Sound", screen.gameObject);
        screen.tittle = Obj("Title", screen.gameObject);
        // The title's move completion chains into its scale step, and the play button's scale
        // completion into its zoom. By 2.2 s, both are expected at scales 2 and 3.
        screen.tittle.AddComponent<TransitionMove>().completeAction.AddListener(screen.TittleMoveCompleteNowScale);
        Scale(screen.tittle, 2);
        screen.playButton = Obj("Play", screen.gameObject);
        var playIn = screen.playButton.AddComponent<TransitionScale>();
        playIn.to = Vector3.one;
        playIn.completeAction.AddListener(screen.PlayButtonZoomInZoomOut);
        Scale(screen.playButton, 3);

        // At 0.5 s the background music is the only log line; the title sound follows by 1.1 s.
        Engine.Run(0.5f);
        Assert.Equal("sound: mainMenuBGM\n", Out);
        Engine.Run(0.6f);
        Assert.EndsWith("sound: title\n", Out);
        Engine.Run(1.1f);
        Assert.Equal(2, screen.tittle.transform.localScale.x);
        Assert.Equal(3, screen.playButton.transform.localScale.x);

        // Play starts its sound at once but changes state only between 1.1 and 1.3 s.
        screen.PlayBtnCallBack();
        Assert.Contains("sound: letsStart", Out);
        Engine.Run(1.1f);
        Assert.Equal(State.MainMenu, Top());
        Engine.Run(0.2f);
        Assert.Equal(State.StoryLineScreen, Top());

        screen.RateUsBtnCallBack();
        screen.MoerAppsBtnCallBack();
        Assert.Contains(RateUs, Out);
        Assert.Contains(MoreApps, Out);
        screen.StoreBtnCallBack();
        Assert.True(GameManager.Instance.storeBtnClicked);
        Assert.Equal(State.Store, Top());

        // With sound stored as off, CheckForSound shows the off sprite and mutes both sources.
        // Each press of the sound button then flips the stored string, the sprite and both mutes
        // together.
        GameManager.Instance.gameStats.IsSoundOn = "False";
        screen.CheckForSound();
        Assert.Same(screen.soundOffSprite, screen.soundBtn.sprite);
        Assert.True(sound.BGM.mute && sound.oneshot.mute);
        screen.SoundBtnCallBack();
        Assert.Same(screen.soundOnSprite, screen.soundBtn.sprite);
        Assert.Equal("True", GameManager.Instance.gameStats.IsSoundOn);
        Assert.False(sound.BGM.mute || sound.oneshot.mute);
        screen.SoundBtnCallBack();
        Assert.Equal("False", GameManager.Instance.gameStats.IsSoundOn);
        Assert.True(sound.BGM.mute && sound.oneshot.mute);
    }

    /// <summary>
    /// Map helper with seven level images, seven unlocked sprites and a hidden loading screen.
    /// Level n uses index n - 1.
    /// </summary>
    MapScreen Map()
    {
        var map = Add<MapScreen>("Map", canvas);
        map.levels = new Image[7];
        for (int i = 0; i < 7; i++) map.levels[i] = Img("Level" + (i + 1), map.gameObject);
        map.lockImage = Sprites("open", 7);
        map.loadingScreen = Obj("Loading", map.gameObject, false);
        return map;
    }

    [Fact]
    public void LevelMapOpensLevelsTogglesAndLeadsOn()
    {
        Managers();
        var map = Map();
        // Level 2 gets its own sprite, so the test can see that a locked level is left unchanged.
        // Level 4 is unlocked and must take lockImage[3].
        var locked = map.levels[1].sprite = new Sprite();
        GameManager.Instance.gameStats.IsLevel4locked = "False";
        map.menuButtonItems = new[] { Obj("Item", map.gameObject, false) };
        var item = Move(map.menuButtonItems[0], 0, -100);
        map.musicBtn = Img("Music", map.gameObject);
        map.musicBtn.sprite = map.musicOnSprite = new Sprite();
        map.musicOffSprite = new Sprite();
        map.soundBtn = Img("Sound", map.gameObject);
        map.soundBtn.sprite = map.soundOnSprite = new Sprite();
        map.soundOffSprite = new Sprite();
        Engine.Run(0.1f);
        Assert.Same(locked, map.levels[1].sprite);
        Assert.Same(map.lockImage[3], map.levels[3].sprite);

        // Opening level 4 shows the loading screen. The switch to the cafe state comes between 4.9
        // and 5.1 s and hides the loading screen.
        map.LevelBtnCallBack(4);
        Assert.True(map.loadingScreen.activeSelf);
        Engine.Run(4.9f);
        Assert.Equal(State.MainMenu, Top());
        Engine.Run(0.2f);
        Assert.Equal(State.Cafe, Top());
        Assert.False(map.loadingScreen.activeSelf);

        // The menu button moves the items out to y -100 and back to 0, each move finishing within
        // 1.1 s.
        map.OnMenuButtonClicked();
        Assert.True(item.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(-100, item.GetComponent<RectTransform>().anchoredPosition.y);
        map.OnMenuButtonClicked();
        Engine.Run(1.1f);
        Assert.Equal(0, item.GetComponent<RectTransform>().anchoredPosition.y);

        // On the map, music and sound are separate. Music mutes only the background source and
        // sound only the one-shot source, each stored in its own string.
        map.InMenuMusicBtnCallBack();
        Assert.Same(map.musicOffSprite, map.musicBtn.sprite);
        Assert.Equal("False", GameManager.Instance.gameStats.IsMusicOn);
        Assert.True(sound.BGM.mute);
        Assert.False(sound.oneshot.mute);
        map.InMenuSoundBtnCallBack();
        Assert.Same(map.soundOffSprite, map.soundBtn.sprite);
        Assert.Equal("False", GameManager.Instance.gameStats.IsSoundOn);
        Assert.True(sound.oneshot.mute);
        map.InMenuMusicBtnCallBack();
        Assert.False(sound.BGM.mute);
        Assert.True(sound.oneshot.mute);

        // Home returns to the main menu. Store sets storeBtnClicked and pushes the store state.
        map.InMenuHomeButtonCallBack();
        Assert.Equal(State.MainMenu, Top());
        map.RateUsBtnCallBack();
        map.MoerAppsBtnCallBack();
        Assert.Contains(RateUs, Out);
        Assert.Contains(MoreApps, Out);
        map.StoreBtnCallBack();
        Assert.True(GameManager.Instance.storeBtnClicked);
        Assert.Equal(State.Store, Top());
    }

    [Fact]
    public void LockedLevelsAndUnknownNumbersDoNothing()
    {
        Managers();
        var map = Map();
        Engine.Run(0.1f);
        // Level 2 is not unlocked here, and 8 is past the seven levels. Neither may show loading
        // or change state, even after 6 s.
        map.LevelBtnCallBack(2);
        map.LevelBtnCallBack(8);
        Assert.False(map.loadingScreen.activeSelf);
        Engine.Run(6);
        Assert.Equal(State.MainMenu, Top());
    }

    /// <summary>
    /// The rows are: first play, arriving from the first level, a plain arrival, arriving from the
    /// last scene, and arriving from the first level with ads removed. Only the second and third
    /// rows show the rewarded ad, for scenes 5 and 0.
    /// </summary>
    [Theory]
    [InlineData(true, false, false, "False", null)]
    [InlineData(false, true, false, "False", "5")]
    [InlineData(false, false, false, "False", "0")]
    [InlineData(false, false, true, "False", null)]
    [InlineData(false, true, false, "True", null)]
    public void MapArrivalShowsTheAdOfItsCase(bool firstPlay, bool fromFirstLevel, bool fromLastScene, string adsRemoved, string scene)
    {
        Managers();
        Add<ConsoliAds>("ConsoliAds").adNetworks = new AdNetwork[] { new CARewardedVideo() };
        Engine.Run(0.1f);
        ConsoliAds.Instance.LoadInterstitial(5);
        var game = GameManager.Instance;
        // The arrival flags are set before Map() builds the screen.
        game.isFirstPlay = firstPlay;
        game.comeFromFirstLevel = fromFirstLevel;
        game.cameFromLastScene = fromLastScene;
        game.gameStats.AdsRemoved = adsRemoved;
        Map();
        Engine.Run(0.1f);
        if (scene == null) Assert.DoesNotContain("ad: rewarded video shown", Out);
        else Assert.Contains("ad: rewarded video shown for scene " + scene, Out);
        // After arrival, comeFromFirstLevel stays set only when ads are removed. The first-play
        // and last-scene flags must always end cleared.
        Assert.Equal(adsRemoved == "True", game.comeFromFirstLevel);
        Assert.False(game.isFirstPlay || game.cameFromLastScene);
    }

    [Fact]
    public void LoadingStepsTheHeartEveryHalfSecondAndKeepsTheLast()
    {
        var loading = Add<Loading>("Loading");
        loading.heartFiller = Img("Heart");
        loading.heartImageFill = Sprites("fill", 3);
        // The heart shows sprite 0 at 0.3 s, 1 at 0.8 s and 2 at 1.3 s, and it is still on 2 at
        // 3.3 s, so it stops on the last sprite.
        Engine.Run(0.3f);
        Assert.Same(loading.heartImageFill[0], loading.heartFiller.sprite);
        Engine.Run(0.5f);
        Assert.Same(loading.heartImageFill[1], loading.heartFiller.sprite);
        Engine.Run(0.5f);
        Assert.Same(loading.heartImageFill[2], loading.heartFiller.sprite);
        Engine.Run(2);
        Assert.Same(loading.heartImageFill[2], loading.heartFiller.sprite);
    }

    [Fact]
    public void IntroPopupTypesItsLevelsStoryAndStartsTheLevelOnClose()
    {
        // Menu registers the popup and the level for their states. The popup that is actually
        // shown is read back later as the canvas's third child.
        var popup = Menu<StartPopUP>(State.StartPopUp);
        popup.bg = Img("Background", popup.gameObject);
        Move(popup.bg.gameObject, 0, 0);
        popup.bgSprite = Sprites("intro", 7);
        // Entry 1 of both the sprites and the texts is the one expected for the hidden girl level
        // pushed below.
        popup.voiceOverText = new[] { "a", "Hi there", "c", "d", "e", "f", "g" };
        popup.textToType = Obj("Story", popup.gameObject).AddComponent<UITextTypeWriter>();
        popup.textToType.gameObject.AddComponent<Text>();
        // At 0.1 s per letter, the text reads "H" after two steps, "Hi" 0.15 s later, and the
        // whole line after another second.
        popup.textToType.speed = 0.1f;
        var level = Menu<HiddenGirlScene>(State.HiddenGirl);
        level.firstHand = Obj("Hand", level.gameObject, false);
        Managers(popup, level);
        Engine.Run(0.1f);
        MenuManager.Instance.PushMenu(State.HiddenGirl);
        Engine.Run(2 * Engine.step);
        var shown = canvas.transform.GetChild(2).GetComponent<StartPopUP>();
        var text = shown.textToType.GetComponent<Text>();
        Assert.Same(popup.bgSprite[1], shown.bg.sprite);
        Assert.Equal("H", text.text);
        Engine.Run(0.15f);
        Assert.Equal("Hi", text.text);
        Engine.Run(1);
        Assert.Equal("Hi there", text.text);

        // A ten-second title clip is playing when the popup closes. The level's first hint shows
        // at once, the state moves on between 0.4 and 0.6 s, and the one-shot source has stopped
        // 1.2 s after closing.
        sound.title.length = 10;
        sound.Play_OneShot(sound.title);
        shown.CloseBtnCallBack();
        Assert.True(HiddenGirlScene.Instance.firstHand.activeSelf);
        Engine.Run(0.4f);
        Assert.Equal(State.StartPopUp, Top());
        Engine.Run(0.2f);
        Assert.Equal(State.HiddenGirl, Top());
        Engine.Run(0.6f);
        Assert.False(sound.oneshot.isPlaying);
    }

    [Fact]
    public void InGameMenuBarSlidesTogglesAndGoesHome()
    {
        Managers();
        var bar = Add<MenuButtons>("Bar", canvas);
        bar.btns = new[] { Move(Obj("Home", bar.gameObject), 0, -100) };
        bar.soundBtn = Img("Sound", bar.gameObject);
        bar.soundOnSprite = bar.soundBtn.sprite = new Sprite();
        bar.soundOffSprite = new Sprite();
        bar.sfxBtn = Img("Sfx", bar.gameObject);
        bar.sfxOnSprite = bar.sfxBtn.sprite = new Sprite();
        bar.sfxOffSprite = new Sprite();
        // Music is stored as off, so at start the sound sprite shows on and the sfx sprite shows
        // off.
        GameManager.Instance.gameStats.IsMusicOn = "False";
        Engine.Run(0.1f);
        Assert.Same(bar.soundOnSprite, bar.soundBtn.sprite);
        Assert.Same(bar.sfxOffSprite, bar.sfxBtn.sprite);

        // The menu button moves the home button out to y -100 and back to 0.
        bar.MenuBtnCallback();
        Engine.Run(1.1f);
        Assert.Equal(-100, bar.btns[0].GetComponent<RectTransform>().anchoredPosition.y);
        bar.MenuBtnCallback();
        Engine.Run(1.1f);
        Assert.Equal(0, bar.btns[0].GetComponent<RectTransform>().anchoredPosition.y);

        // In this bar, the sound button toggles IsSoundOn and mutes the background source, while
        // the sfx button toggles IsMusicOn and mutes the one-shot source.
        bar.SoundBtnCallback();
        Assert.Same(bar.soundOffSprite, bar.soundBtn.sprite);
        Assert.True(sound.BGM.mute);
        Assert.Equal("False", GameManager.Instance.gameStats.IsSoundOn);
        bar.SfxBtnCallback();
        Assert.Same(bar.sfxOnSprite, bar.sfxBtn.sprite);
        Assert.False(sound.oneshot.mute);
        Assert.Equal("True", GameManager.Instance.gameStats.IsMusicOn);
        bar.SfxBtnCallback();
        Assert.True(sound.oneshot.mute);
        Assert.Equal("False", GameManager.Instance.gameStats.IsMusicOn);

        // Home, pressed with two menus pushed, goes straight back to the main menu.
        MenuManager.Instance.PushMenu(State.StoryLineScreen);
        MenuManager.Instance.PushMenu(State.CarRepair);
        bar.HomeBtnCallback();
        Engine.Run(0.1f);
        Assert.Equal(State.MainMenu, Top());
    }

    [Fact]
    public void MenuManagerKeepsThePreviousStateAndPops()
    {
        Managers();
        Engine.Run(0.1f);
        var menus = MenuManager.Instance;
        // previousState holds the state that was on top before each push. PopMenu goes back one
        // step, and PopMenuToState removes everything above the named state, leaving two children
        // on the canvas.
        menus.PushMenu(State.StoryLineScreen);
        Assert.Equal(State.MainMenu, GameManager.Instance.previousState);
        menus.PushMenu(State.Cafe);
        menus.PushMenu(State.StartPopUp);
        Assert.Equal(State.Cafe, GameManager.Instance.previousState);
        menus.PopMenu();
        Engine.Run(0.1f);
        Assert.Equal(State.Cafe, Top());
        menus.PushMenu(State.Store);
        menus.PopMenuToState(State.StoryLineScreen);
        Engine.Run(0.1f);
        Assert.Equal(State.StoryLineScreen, Top());
        Assert.Equal(2, canvas.transform.childCount);
    }
}
