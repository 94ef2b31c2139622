// Covers messages and UI helpers, intro and tutorial, menus and links.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// Every test here ends by asserting that FrameDriver.Errors is empty. An error logged in any
/// stepped frame therefore fails the test, even when every other assertion holds.
/// </summary>
public class InterfaceTests : SceneTest
{
    [Fact]
    public void LootJournal_and_FloatedText_show_messages_that_vanish()
    {
        StartGame();
        var journal = LootJournal.Instance.transform;
        for (int i = 1; i <= 4; i++) LootJournal.Instance.AddText("msg" + i);
        FrameDriver.Step();
        // Four messages were added but only three rows remain. The oldest, msg1, was dropped, so
        // the first child now shows msg2.
        Assert.Equal(3, journal.childCount);
        var first = journal.GetChild(0).GetComponent<LootJournalItem>();
        Assert.Equal("msg2", first.text.text);
        // Rows are laid out from the top at 0 and go down 100 units each, in child order.
        Assert.Equal(new[] { 0f, -100f, -200f }, Enumerable.Range(0, 3).Select(i => journal.GetChild(i).localPosition.y));
        // A row added without a sprite hides the holder of its icon image.
        Assert.False(first.imag.transform.parent.gameObject.activeSelf);
        LootJournal.Instance.AddText("with icon", GameScene.blank);
        FrameDriver.Step();
        // The row added with GameScene.blank is the newest, at index 2, and its icon holder is
        // shown.
        Assert.True(journal.GetChild(2).GetComponent<LootJournalItem>().imag.transform.parent.gameObject.activeSelf);
        // 100 steps of 0.05 s make 5 s, long enough for every row to expire and be removed.
        FrameDriver.Step(100, 0.05f);
        Assert.Equal(0, journal.childCount);
        // Expired rows leave the layout: new rows start at the top, one below another while shown.
        LootJournal.Instance.AddText("again");
        // 2.5 s pass between the two messages, while the first row is still shown.
        FrameDriver.Step(50, 0.05f);
        LootJournal.Instance.AddText("again2");
        FrameDriver.Step();
        Assert.Equal(new[] { 0f, -100f }, new[] { journal.GetChild(0).localPosition.y, journal.GetChild(1).localPosition.y });

        var floated = FloatedText.Instance.transform;
        FloatedText.Instance.PrintText("Hit: body - 95");
        // After 10 steps of 0.1 s, 1 s in, the floated text is still there at half alpha, 0.5.
        FrameDriver.Step(10, 0.1f);
        Assert.Equal("Hit: body - 95", floated.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(0.5f, floated.GetChild(0).GetComponent<Text>().color.a, 2);
        // Twelve more steps bring the total to 2.2 s, by which time the text object has been
        // removed.
        FrameDriver.Step(12, 0.1f);
        Assert.Equal(0, floated.childCount);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void ModalWindow_SimpleFader_and_HideByTimer()
    {
        var gc = StartGame();
        string answer = null;
        var modal = ModalWindow.Instance;
        // The first callback answers a confirm and the second a refusal. TakeResult(false) runs
        // the refusal and hides the window.
        modal.ShowWindow("Sure?", () => answer = "yes", () => answer = "no");
        Assert.True(modal.window.activeSelf);
        Assert.Equal("Sure?", modal.warningText.text);
        modal.TakeResult(false);
        Assert.Equal("no", answer);
        Assert.False(modal.window.activeSelf);
        // With no refusal callback given, confirming still runs the confirm callback.
        modal.ShowWindow("Again?", () => answer = "yes", null);
        modal.TakeResult(true);
        Assert.Equal("yes", answer);
        // With both callbacks null, taking a result must still close the window without logging an
        // error.
        modal.ShowWindow("None?", null, null);
        modal.TakeResult(false);
        Assert.False(modal.window.activeSelf);

        var img = gc.simpleFader.GetComponent<Image>();
        // Losing health makes the fader flash red, with the red channel full, and after a 0.5 s
        // step it is half faded.
        gc.playerData.ChangeHealth(-1f);
        FrameDriver.Step(0.5f);
        Assert.Equal(1f, img.color.r);
        Assert.Equal(0.5f, img.color.a, 2);
        // Two more 0.5 s steps leave the fader fully transparent black.
        FrameDriver.Step(2, 0.5f);
        Assert.Equal(new Color(0, 0, 0, 0), img.color);

        // Hint keeps the component's defaults and is created active. Popup is created inactive so
        // that destroy, unscaled time and a 0.5 s timer are all set before it is enabled.
        var hide = GameScene.Obj("Hint", null).AddComponent<HideByTimer>();
        var gone = GameScene.Obj("Popup", null, false);
        var gt = gone.AddComponent<HideByTimer>();
        gt.isDestroy = true; gt.isUnscaledDeltaTime = true; gt.timer = 0.5f;
        gone.SetActive(true);
        // With time stopped, six 0.1 s steps give 0.6 s of unscaled time. That passes Popup's 0.5
        // s, so Popup is destroyed, while Hint, which runs on scaled time, does not advance.
        Time.timeScale = 0f;
        FrameDriver.Step(6, 0.1f);
        Assert.True(hide.gameObject.activeSelf);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(gone == null);
        Time.timeScale = 1f;
        // Back at normal speed, 1.2 s of game time is enough for Hint's default timer. Because
        // isDestroy is off, Hint is only deactivated.
        FrameDriver.Step(6, 0.2f);
        Assert.False(hide.gameObject.activeSelf);
        // Enabling Hint again restarts its timer, so it hides once more after another 1.2 s.
        hide.gameObject.SetActive(true);
        FrameDriver.Step(6, 0.2f);
        Assert.False(hide.gameObject.activeSelf);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void LoadingAnim_ShowHide_and_ScrollSizeChange_update_each_frame()
    {
        // The object is created inactive so the text list is in place before the component is
        // enabled; enabling it shows the first entry at once.
        var loading = GameScene.Obj("Loading", null, false);
        var txt = loading.AddComponent<Text>();
        var anim = loading.AddComponent<LoadingAnim>();
        anim.texts = new[] { "Loading.", "Loading.." };
        loading.SetActive(true);
        Assert.Equal("Loading.", txt.text);
        // With timeScale at 0 the text still changes, so the animation runs on unscaled time. Each
        // 0.6 s step moves on one entry, and after the last entry it wraps back to the first.
        Time.timeScale = 0f;
        FrameDriver.Step(0.6f);
        Assert.Equal("Loading..", txt.text);
        FrameDriver.Step(0.6f);
        Assert.Equal("Loading.", txt.text);
        Time.timeScale = 1f;

        var menu = GameScene.Obj("Menu", null, false);
        var btn = GameScene.Obj("Btn", null, false);
        var sh = GameScene.Obj("ShowHide", null).AddComponent<ShowHide>();
        // The null entry in the menu list is passed over. The buttons in btnTree are shown only
        // while a listed menu is active and are hidden again when it closes.
        sh.menu = new GameObject[] { null, menu };
        sh.btnTree = new List<GameObject> { btn };
        FrameDriver.Step();
        Assert.False(btn.activeSelf);
        menu.SetActive(true);
        FrameDriver.Step();
        Assert.True(btn.activeSelf);
        menu.SetActive(false);
        FrameDriver.Step();
        Assert.False(btn.activeSelf);

        // The scrollbar's size is forced to 0 on the next frame.
        var bar = GameScene.Obj("Scroll", null).AddComponent<Scrollbar>();
        bar.gameObject.AddComponent<ScrollSizeChange>();
        FrameDriver.Step();
        Assert.Equal(0f, bar.size);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void SoundManager_sets_up_and_plays_sounds_by_name()
    {
        // The object is created inactive so the clips can be set before the manager starts up.
        var go = GameScene.Obj("Sounds", null, false);
        var existing = GameScene.Obj("Chop", go.transform).AddComponent<AudioSource>();
        var sm = go.AddComponent<SoundManager>();
        // The Sound type and the clips field are not public, so both are built and assigned
        // through reflection.
        var soundType = typeof(SoundManager).GetNestedType("Sound", System.Reflection.BindingFlags.NonPublic);
        var clips = System.Array.CreateInstance(soundType, 2);
        string[] names = { "Chop", "Enchant" };
        for (int i = 0; i < 2; i++)
        {
            var s = System.Activator.CreateInstance(soundType);
            soundType.GetField("name").SetValue(s, names[i]);
            // Volume is given as 50 and read back from the AudioSource as 0.5, a percentage scaled
            // to the 0–1 range.
            soundType.GetField("volume").SetValue(s, 50f);
            // Only the second sound, Enchant, loops.
            soundType.GetField("loop").SetValue(s, i == 1);
            clips.SetValue(s, i);
        }
        typeof(SoundManager).GetField("clips", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(sm, clips);
        go.SetActive(true);
        FrameDriver.Step();

        // There are two children: the existing Chop child is reused and given its settings, and
        // only an Enchant source is created.
        Assert.Equal(2, go.transform.childCount);
        Assert.Equal(0.5f, existing.volume);
        var enchant = go.transform.Find("Enchant").GetComponent<AudioSource>();
        Assert.True(enchant.loop);
        SoundManager.Instance.PlaySound("Enchant");
        Assert.True(enchant.isPlaying);
        // Passing false stops a sound that is playing.
        SoundManager.Instance.PlaySound("Enchant", false);
        Assert.False(enchant.isPlaying);
        // PlaySoundAt finds the named source and plays it.
        SoundManager.Instance.PlaySoundAt("Chop", go.transform);
        Assert.True(existing.isPlaying);
        SoundManager.Instance.SetVolume("Chop", 0.2f);
        Assert.Equal(0.2f, existing.volume);
        // Names with no matching sound are ignored by all three calls without logging an error.
        SoundManager.Instance.PlaySound("Missing");
        SoundManager.Instance.PlaySoundAt("Missing", go.transform);
        SoundManager.Instance.SetVolume("Missing", 1f);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void ButtonTrigger_shows_button_while_player_inside()
    {
        var gc = StartGame();
        // The button starts inactive under the playing panel and is found by name when the zone
        // starts. Its single EventTrigger entry is where the zone's action gets hooked in.
        var btnGo = GameScene.Obj("ButtonUse", gc.plaingpanel.transform, false);
        btnGo.AddComponent<EventTrigger>().triggers.Add(new EventTrigger.Entry());
        var zone = GameScene.Obj("Zone", null, false);
        var bt = zone.AddComponent<ButtonTrigger>();
        bt.orYouCanFindByName = "ButtonUse";
        bt.enterTrigger = new UnityEngine.Events.UnityEvent();
        bt.exitTrigger = new UnityEngine.Events.UnityEvent();
        bt.action = new UnityEngine.Events.UnityEvent();
        int pressed = 0;
        bt.action.AddListener(() => pressed++);
        zone.SetActive(true);
        FrameDriver.Step();
        var button = btnGo.GetComponent<EventTrigger>();
        Assert.Same(button, bt.button);

        var player = gc.pltr.GetComponent<BoxCollider>();
        var other = GameScene.Obj("Rock", null).AddComponent<BoxCollider>();
        // A collider that does not belong to the player leaves the button hidden.
        zone.SendMessage("OnTriggerEnter", other);
        Assert.False(btnGo.activeSelf);
        // The player enters twice, so the zone counts two overlaps.
        zone.SendMessage("OnTriggerEnter", player);
        zone.SendMessage("OnTriggerEnter", player);
        Assert.True(btnGo.activeSelf);
        // Invoking the trigger entry's callback runs the action while the player is inside.
        button.triggers[0].callback.Invoke(null);
        Assert.Equal(1, pressed);
        // One exit still leaves one overlap counted, so the button stays; the second exit hides
        // it.
        zone.SendMessage("OnTriggerExit", player);
        Assert.True(btnGo.activeSelf);
        zone.SendMessage("OnTriggerExit", player);
        Assert.False(btnGo.activeSelf);
        // Once the player is out, the callback no longer runs the action.
        button.triggers[0].callback.Invoke(null);
        Assert.Equal(1, pressed);

        zone.SendMessage("OnTriggerEnter", player);
        // Disabling the zone while the player is inside hides the button and resets the overlap
        // count to 0.
        zone.SetActive(false);
        Assert.False(btnGo.activeSelf);
        Assert.Equal(0, bt.inTriggers);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Intro_pages_advance_and_the_last_opens_the_tutorial()
    {
        var gc = StartGame();
        gc.SwitchIntro(false);
        var cam = GameScene.Obj("IntroCamera", null);
        var blur = cam.AddComponent<BlurOptimized>();
        cam.AddComponent<Animator>();
        var play = cam.AddComponent<PlayIntro>();
        var go = GameScene.Obj("Intro", null, false);
        var intro = go.AddComponent<IntroAndSkip>();
        var pages = new GameObject[3];
        for (int i = 0; i < 3; i++) pages[i] = GameScene.Obj("Page" + i, go.transform, false);
        intro.objectsToSkip = pages;
        intro.animator = go.AddComponent<Animator>();
        intro.playIntro = play;
        intro.gameController = gc;
        go.SetActive(true);
        // The pages start inactive, and nothing is shown until SetStart, so ten seconds of frames
        // leave the first page hidden.
        FrameDriver.Step(10, 1f);
        Assert.False(pages[0].activeSelf);

        // SetStart shows the first page. It is still there after 3 s and has been replaced by the
        // second page by 5 s.
        intro.SetStart();
        Assert.True(pages[0].activeSelf);
        FrameDriver.Step(3, 1f);
        Assert.True(pages[0].activeSelf);
        FrameDriver.Step(2, 1f);
        Assert.False(pages[0].activeSelf);
        Assert.True(pages[1].activeSelf);
        // Skipping moves straight on to the last page, and the game GUI stays hidden while the
        // intro runs.
        intro.SkipCurrentWindow();
        Assert.True(pages[2].activeSelf);
        Assert.False(gc.ScreenGameGUI.activeSelf);

        // Skipping the last page ends the intro. The PlayIntro and blur components are destroyed,
        // the intro is hidden, the GUI returns, play starts and the tutor_ preference is set to 1.
        intro.SkipCurrentWindow();
        FrameDriver.Step();
        Assert.True(play == null);
        Assert.True(blur == null);
        Assert.False(go.activeSelf || pages[2].activeInHierarchy);
        Assert.True(gc.ScreenGameGUI.activeSelf);
        Assert.Equal(GameState.Play, gc.playerData.gameState);
        Assert.Equal(1, PlayerPrefs.GetInt("tutor_", 0));

        // Once over, the intro stays over: it does not finish again and override a pause.
        FrameDriver.Step(5, 1f);
        gc.SetPause(true);
        FrameDriver.Step();
        // The pause set after the intro still holds on the next frame.
        Assert.Equal(GameState.Pause, gc.playerData.gameState);
        Assert.Empty(FrameDriver.Errors);
    }

    [Fact]
    public void Menus_load_scenes_and_links_open_for_the_company()
    {
        // The company name and the scene count are shared static values, so they are saved here
        // and restored in finally for the tests that follow. The opened-URL list is cleared so the
        // final check sees only the links this test opens.
        string company = Application.companyName;
        int count = SceneManager.sceneCountInBuildSettings;
        Application.openedUrls.Clear();
        try
        {
            var menu = GameScene.Obj("Menu", null).AddComponent<MenuManager>();
            menu.LoadLevel("Island");
            // LoadLevel loads the scene by name, which becomes the last entry of loadedScenes.
            Assert.Equal("Island", SceneManager.loadedScenes[SceneManager.loadedScenes.Count - 1]);
            menu.OpenGameURL("http://localhost/game");
            FrameDriver.Step();
            // With three scenes in the build and scene 1 loaded, each NextScene loads the next
            // index and wraps to 0 after the last: 1 → 2 → 0.
            SceneManager.sceneCountInBuildSettings = 3;
            SceneManager.LoadScene(1);
            FrameDriver.Step();
            GameScene.Obj("Swap", null).AddComponent<SceneSwaper>().NextScene();
            FrameDriver.Step();
            GameScene.Obj("Swap", null).AddComponent<SceneSwaper>().NextScene();
            Assert.Equal("2", SceneManager.loadedScenes[SceneManager.loadedScenes.Count - 2]);
            Assert.Equal("0", SceneManager.loadedScenes[SceneManager.loadedScenes.Count - 1]);
            FrameDriver.Step();

            var ui = GameScene.Obj("UI", null);
            var url = ui.AddComponent<BtnUrl>();
            var rate = ui.AddComponent<RateAs>();
            rate.starsOn = new GameObject[5];
            rate.starsOff = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                rate.starsOn[i] = GameScene.Obj("On" + i, null, false);
                rate.starsOff[i] = GameScene.Obj("Off" + i, null);
            }
            // The padded company name still matches, since its more-games link is the developer
            // page carrying that name.
            Application.companyName = " LANRIDOR ";
            // The second to sixth expected entries come from this block. In order: the store page,
            // the privacy policy, the more-games page, the feedback mail for 3 stars, and the
            // store again for 5 stars.
            url.OpenGameURL();
            url.OpenPrivacyPolicyUrl();
            url.isMoreGames = true;
            url.OpenGameURL();
            // Rating 3 turns on the first three stars and shows the off-stars for the other two.
            rate.RateAsButton(3);
            Assert.True(rate.starsOn[2].activeSelf && !rate.starsOn[3].activeSelf);
            Assert.True(!rate.starsOff[2].activeSelf && rate.starsOff[3].activeSelf);
            rate.RateAsButton(5);
            // For an unknown company name the game link opens nothing, and the 1-star rating opens
            // a mail with no address.
            Application.companyName = "Nobody";
            url.OpenGameURL();
            rate.RateAsButton(1);
            // For this name the privacy link opens nothing. The more-games link, the game link,
            // the 2-star rating and the channel button give the last four entries.
            Application.companyName = "ValnoNix";
            url.OpenPrivacyPolicyUrl();
            url.OpenGameURL();
            url.isMoreGames = false;
            url.OpenGameURL();
            rate.RateAsButton(2);
            ui.AddComponent<ButtonYouTube>().OpenUrlYouTube();
            // Deactivating the rating object resets the stars to off, as the first star shows.
            ui.SetActive(false);
            Assert.False(rate.starsOn[0].activeSelf);
            Assert.True(rate.starsOff[0].activeSelf);

            string store = "market://details?id=" + Application.bundleIdentifier;
            string amazon = "http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier;
            Assert.Equal(new[] {
                "http://localhost/game",
                store, GBNHZinit.GetPrivacyPolicyUrl(),
                "https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc",
                "mailto:feedback08@mail.example?subject=" + Application.productName + "&body=I rate this game at 3",
                store,
                "mailto:?subject=" + Application.productName + "&body=I rate this game at 1",
                "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Amazing%203D%20Games&node=2350149011",
                amazon, amazon,
                "https://www.youtube.com/channel/UCEzPv5QrIUbaIru7z2ddOsA?sub_confirmation=1",
            }, Application.openedUrls);
            Assert.Empty(FrameDriver.Errors);
        }
        finally
        {
            Application.companyName = company;
            SceneManager.sceneCountInBuildSettings = count;
        }
    }
}
