/*
 * Tests the HUD and menu behaviours of the disco scene: localisation and fonts, the sound toggle,
 * status labels, scroll scaling, the progress bar, punch scaling, off-screen tweens, the cutout
 * mask, global events and start-up services. Each test starts with TestScene.Load and a 1920 by
 * 1080 screen, and the off-screen and cutout numbers are worked from that size. Behaviours only
 * start and update when a test advances frames through UnityHost.RunFrame or TestScene.Frames, so
 * each assertion reads the state between two of those steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    /// <summary>
    /// Three distinct fonts, so the asserts can tell by reference which language's font was chosen.
    /// </summary>
    private readonly Font enFont = new Font { name = "en" }, deFont = new Font { name = "de" }, frFont = new Font { name = "fr" };

    public HudTests()
    {
        TestScene.Load();
        // The expected positions below assume this size; the stub applies it at once.
        Screen.SetResolution(1920, 1080, true);
    }

    private Localizer NewLocalizer()
    {
        Localizer localizer = new GameObject("Localizer").AddComponent<Localizer>();
        localizer.enFont = enFont;
        localizer.deFont = deFont;
        localizer.frFont = frFont;
        return localizer;
    }

    /// <summary>
    /// Builds a canvas with the given render mode, camera and a scale factor of 2, and puts the
    /// component on a child of it, so the component finds its canvas above it.
    /// </summary>
    private static T OnCanvas<T>(RenderMode mode, Camera worldCamera) where T : Component
    {
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        canvas.renderMode = mode;
        canvas.worldCamera = worldCamera;
        canvas.scaleFactor = 2;
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.SetParent(canvas.transform, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void LocalisedTextShowsItsKeyFormattedInTheAppFont()
    {
        // The stored language decides the app language, so each localisation test sets it before a
        // localizer exists.
        PlayerPrefs.SetInt("SystemLanguage", (int)SystemLanguage.English);
        NewLocalizer();
        LocalizedText text = new GameObject("Title").AddComponent<LocalizedText>();
        text.localizationKey = "now_playing";
        text.localizationArgs = new[] { "Mirror Ball" };

        // One frame lets the text look up its key, format the arguments into it and take the app
        // font.
        UnityHost.RunFrame(1f / 60f);

        Assert.Equal("Now playing: Mirror Ball", text.text);
        Assert.Same(enFont, text.font);
        Assert.Equal("Welcome to the disco!", Localizer.GetStringS("welcome"));
        Assert.Equal("Now playing: X", Localizer.GetStringS("now_playing", "X"));
        Assert.Same(enFont, Localizer.GetSecondaryFontS());
    }

    [Fact]
    public void LocaliserRules_MissingFileUnknownKeyAndStoredLanguage()
    {
        PlayerPrefs.SetInt("SystemLanguage", (int)SystemLanguage.English);
        Localizer localizer = NewLocalizer();
        // A German file is placed, but English is stored, so loading must still answer in English.
        Application.dataPath = TestScene.DataDir("Languages/Disco/de-DE.json", "{ \"welcome\": \"Willkommen, {0}!\" }");

        TestScene.Console(localizer.LoadData);
        Assert.Equal("Welcome to the disco!", localizer.GetString("welcome"));
        // An unknown key and a null key both give an empty string, not an error.
        Assert.Equal(string.Empty, localizer.GetString("nope"));
        Assert.Equal(string.Empty, localizer.GetString(null, "x"));

        localizer.SetAppLanguage(SystemLanguage.German);
        localizer.SetSecondaryLanguage(SystemLanguage.French);
        // Right after the switch this instance still gives the English font.
        Assert.Same(enFont, localizer.GetAppFont());
        UnityEngine.Object.Destroy(localizer.gameObject);
        // The new localizer answers the static calls in German, with the German and French fonts,
        // so the chosen languages outlive the destroyed instance.
        localizer = NewLocalizer();
        localizer.zhFont = new Font();
        Assert.Same(localizer.zhFont, localizer.GetFontForLanguage(SystemLanguage.ChineseSimplified));
        Assert.Same(localizer.zhFont, localizer.GetFontForLanguage(SystemLanguage.ChineseTraditional));

        Assert.Equal("Willkommen, Tina!", Localizer.GetStringS("welcome", "Tina"));
        Assert.Same(deFont, Localizer.GetAppFontS());
        Assert.Same(frFont, Localizer.GetSecondaryFontS());
    }

    private static DiscoSoundToggle NewToggle()
    {
        // The object starts inactive so the sprites and image are set before the toggle's start-up
        // code runs on SetActive(true).
        GameObject go = new GameObject("SoundToggle", typeof(Image));
        go.SetActive(false);
        DiscoSoundToggle toggle = go.AddComponent<DiscoSoundToggle>();
        toggle.imageOn = new Sprite { name = "on" };
        toggle.imageOff = new Sprite { name = "off" };
        toggle.songButtonImage = go.GetComponent<Image>();
        go.SetActive(true);
        return toggle;
    }

    [Fact]
    public void SoundToggleAppliesFlipsAndStoresTheScenesState()
    {
        // Muted beforehand, yet the first toggle is expected to turn sound on.
        AudioListener.volume = 0;
        DiscoSoundToggle toggle = NewToggle();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("on", toggle.songButtonImage.sprite.name);

        toggle.OnToggle();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("off", toggle.songButtonImage.sprite.name);

        // The volume is set back by hand; a new toggle must apply the muted state the scene stored
        // and ignore the listener's current value.
        AudioListener.volume = 1;
        DiscoSoundToggle next = NewToggle();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("off", next.songButtonImage.sprite.name);
    }

    [Fact]
    public void MultiplierLabelShowsPulsesAndFades()
    {
        DiscoStatusLabel label = new GameObject("StatusLabel", typeof(Image)).AddComponent<DiscoStatusLabel>();
        label.multiplierStatuses = new[] { new Sprite { name = "x2" }, new Sprite { name = "x3" } };
        CanvasRenderer renderer = label.GetComponent<Image>().canvasRenderer;

        // Index 1 picks the second sprite, "x3".
        label.ChangeLabel(1);
        Assert.Equal("x3", label.GetComponent<Image>().sprite.name);
        Assert.Equal(1, renderer.GetAlpha());
        // The label is expected to grow from smaller than 1 back to full size while staying
        // opaque, and then to fade to zero alpha.
        TestScene.Frames(0.7f);
        Assert.Equal(0.7f, label.transform.localScale.x, 1);
        TestScene.Frames(0.8f);
        Assert.Equal(1f, label.transform.localScale.x, 1);
        Assert.Equal(1, renderer.GetAlpha());
        TestScene.Frames(1.6f);
        Assert.Equal(1f, label.transform.localScale.x, 3);
        Assert.Equal(0, renderer.GetAlpha());

        // Hiding a label that has already faded keeps its alpha at 0.
        label.ChangeLabel(0);
        label.HideLabel();
        Assert.Equal(0, renderer.GetAlpha());
    }

    [Fact]
    public void InspirationLabelRisesFadesAndGoes()
    {
        Transform anchor = new GameObject("Anchor").transform;
        anchor.position = new Vector3(2, 1, 0);
        DiscoStatusInspirationLabel label = new GameObject("Inspiration", typeof(SpriteRenderer)).AddComponent<DiscoStatusInspirationLabel>();
        label.position = anchor;
        label.index = 1;
        label.statusLabelSprites = new[] { new Sprite { name = "Great" }, new Sprite { name = "Perfect" } };
        SpriteRenderer sprite = label.GetComponent<SpriteRenderer>();

        // Index 1 shows "Perfect"; the label starts at the anchor's height of 1 and is expected to
        // rise and fade as it goes.
        TestScene.Frames(0.25f);
        Assert.Equal("Perfect", sprite.sprite.name);
        Assert.InRange(label.transform.position.y, 1.5f, 2f);
        Assert.InRange(sprite.color.a, 0.5f, 0.6f);
        TestScene.Frames(0.5f);
        // After the rest of its time the label has destroyed itself, so the Unity-null check is
        // false.
        Assert.False(label);
    }

    [Fact]
    public void ScrollElementsScaleByTheirDistanceToTheGrandparent()
    {
        Transform content = new GameObject("Content").transform;
        // Content sits under SongList at the origin, so SongList is each element's grandparent,
        // the point distances are measured from.
        content.SetParent(new GameObject("SongList").transform, false);
        ScrollElementsScale centred = new GameObject("Centred").AddComponent<ScrollElementsScale>();
        ScrollElementsScale near = new GameObject("Near").AddComponent<ScrollElementsScale>();
        ScrollElementsScale far = new GameObject("Far").AddComponent<ScrollElementsScale>();
        centred.transform.SetParent(content, false);
        near.transform.SetParent(content, false);
        far.transform.SetParent(content, false);
        near.transform.position = new Vector3(0.9f, 0, 0);
        far.transform.position = new Vector3(-500, 0, 0);

        TestScene.Frames(1f / 60f);

        // The scale falls from 1.3 at the grandparent to 1.1 at distance 0.9 and to 1 far away.
        Assert.Equal(1.3f, centred.transform.localScale.x, 4);
        Assert.Equal(1.1f, near.transform.localScale.x, 4);
        Assert.Equal(1f, far.transform.localScale.x, 3);
    }

    [Fact]
    public void ProgressBarEasesToTheAmountAfterItsDelay()
    {
        ProgressBar bar = new GameObject("Bar").AddComponent<ProgressBar>();
        Image image = bar.GetComponent<Image>();
        image.fillMethod = Image.FillMethod.Horizontal;
        image.fillAmount = 0.2f;
        image.rectTransform.sizeDelta = new Vector2(200, 20);
        bar.delay = 0.5f;
        bar.easeType = EASE_TYPE.Linear;
        // One frame runs the bar's start-up before Fill is called.
        UnityHost.RunFrame(1f / 60f);

        bar.Fill(0.8f);
        // Still inside the 0.5 second delay, so the fill has not moved.
        TestScene.Frames(0.45f);
        Assert.Equal(0.2f, image.fillAmount, 4);
        TestScene.Frames(0.2f);
        Assert.InRange(image.fillAmount, 0.3f, 0.7f);
        TestScene.Frames(0.2f);
        Assert.Equal(0.8f, image.fillAmount, 4);
        // The bar is 200 wide at the origin and fills from the left: -100 + 0.8 × 200 = 60.
        Assert.Equal(new Vector3(60, 0, 0), bar.GetFillWorldPosition());

        bar.ResetBar();
        Assert.Equal(0, image.fillAmount);
    }

    [Fact]
    public void FillPositionRules_OriginVerticalAndRadial()
    {
        ProgressBar bar = new GameObject("Bar").AddComponent<ProgressBar>();
        bar.transform.position = new Vector3(10, 20, 0);
        Image image = bar.GetComponent<Image>();
        image.rectTransform.sizeDelta = new Vector2(200, 100);
        image.fillAmount = 0.25f;
        UnityHost.RunFrame(1f / 60f);

        image.fillMethod = Image.FillMethod.Horizontal;
        image.fillOrigin = (int)Image.OriginHorizontal.Right;
        // From the right edge 110, a quarter of 200 back is 60; filling from the bottom, -30 +
        // 0.25 × 100 = -5; a radial fill gives the centre.
        Assert.Equal(new Vector3(60, 20, 0), bar.GetFillWorldPosition());
        image.fillMethod = Image.FillMethod.Vertical;
        image.fillOrigin = 0;
        Assert.Equal(new Vector3(10, -5, 0), bar.GetFillWorldPosition());
        image.fillMethod = Image.FillMethod.Radial360;
        Assert.Equal(new Vector3(10, 20, 0), bar.GetFillWorldPosition());
    }

    [Fact]
    public void PunchScaleLoopsCompletesOnDisableAndRestartsOnEnable()
    {
        PunchScale punch = new GameObject("Star").AddComponent<PunchScale>();
        punch.scale = new Vector3(2, 2, 2);

        // Mid-punch the scale is away from 1; disabling must snap it back to 1 and hold it there
        // until the component is enabled again, which restarts the punch.
        TestScene.Frames(0.1f);
        Assert.NotEqual(1f, punch.transform.localScale.x, 2);
        punch.enabled = false;
        Assert.Equal(1f, punch.transform.localScale.x, 4);
        TestScene.Frames(0.1f);
        Assert.Equal(1f, punch.transform.localScale.x, 4);
        punch.enabled = true;
        TestScene.Frames(0.6f);
        Assert.NotEqual(1f, punch.transform.localScale.x, 2);

        // After the component is destroyed the scale stays wherever it was left.
        UnityEngine.Object.Destroy(punch);
        Vector3 left = punch.transform.localScale;
        TestScene.Frames(0.1f);
        Assert.Equal(left, punch.transform.localScale);
    }

    [Fact]
    public void PunchScaleDestroyedBeforeStart()
    {
        GameObject star = new GameObject("Star");
        star.AddComponent<PunchScale>();
        // Destroying the object before any frame, so before the punch's Start has run, must not
        // fail.
        UnityEngine.Object.Destroy(star);
        Assert.False(star);
    }

    [Fact]
    public void OffScreenMovesGoToAndComeFromPastTheEdge()
    {
        GameObject panel = new GameObject("Panel");
        panel.transform.position = new Vector3(500, 300, 0);

        // The target is the right edge, 1920, plus the margin of 50: (1970, 300). Halfway through
        // a linear half-second the x lies between start and end.
        Tweenings.MoveToOutScreen(null, 50, panel, Tweenings.POSITION.Right, false, 0.5f, iTween.EaseType.linear);
        TestScene.Frames(0.25f);
        Assert.InRange(panel.transform.position.x, 900, 1700);
        TestScene.Frames(0.3f);
        Assert.Equal(new Vector3(1970, 300, 0), panel.transform.position);

        // MoveFrom first jumps the panel 50 below the bottom edge, then brings it back to where it
        // was.
        Tweenings.MoveFromOutScreen(null, 50, panel, Tweenings.POSITION.Bottom, false, 0.5f, iTween.EaseType.easeOutQuad);
        Assert.Equal(new Vector3(1970, -50, 0), panel.transform.position);
        TestScene.Frames(0.55f);
        Assert.Equal(new Vector3(1970, 300, 0), panel.transform.position);
    }

    [Fact]
    public void WorldSpaceOffScreenPositionKeepsTheTargetsDepth()
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(0, 540, 5);

        Vector3 pos = Tweenings.CalculateDirectedPosition(null, 1, target, Tweenings.POSITION.Left, true);

        // The left edge at the target's depth, 960 / 108 world units from the centre, minus the
        // offset of 1. The depth expected is the camera's z plus its distance to the target.
        Assert.Equal(-960f / 108f - 1, pos.x, 4);
        Assert.Equal(0, pos.y, 4);
        Assert.Equal(-10 + Vector3.Distance(camera.transform.position, target.transform.position), pos.z, 3);
    }

    [Fact]
    public void CutoutMarksTheTargetOnAnOverlayCanvas()
    {
        UICutoutImage cutout = OnCanvas<UICutoutImage>(RenderMode.ScreenSpaceOverlay, null);
        RectTransform target = new GameObject("Button", typeof(RectTransform)).GetComponent<RectTransform>();
        target.position = new Vector3(300, 200, 0);
        target.sizeDelta = new Vector2(192, 54);
        cutout.target = target;
        cutout.useTargetDimensions = true;

        UnityHost.RunFrame(1f / 60f);

        Material material = cutout.GetComponent<Image>().material;
        Assert.True(material.IsKeywordEnabled("CIRCULAR"));
        // On an overlay canvas world positions are screen pixels, so the screen position is the
        // target's own (300, 200).
        Assert.Equal(new Vector4(300, 200, 0, 0), material.GetVector("_ObjectScreenPos"));
        Assert.Equal(0.1f, material.GetFloat("_X"), 4);
        // The cutout shape is left at its default, which the keyword shows to be circular.
        Assert.Equal(0.5f, material.GetFloat("_FracX"));
    }

    [Fact]
    public void CutoutRules_CameraAndWorldSpaceCanvases()
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        RectTransform target = new GameObject("Button", typeof(RectTransform)).GetComponent<RectTransform>();
        target.position = new Vector3(1, 2, 0);
        target.sizeDelta = new Vector2(96, 54);

        UICutoutImage onCamera = OnCanvas<UICutoutImage>(RenderMode.ScreenSpaceCamera, camera);
        onCamera.cutoutShape = UICutoutImage.CutoutShape.Rectangular;
        onCamera.target = target;
        onCamera.useTargetDimensions = true;
        UICutoutImage inWorld = OnCanvas<UICutoutImage>(RenderMode.WorldSpace, null);
        inWorld.target = target;
        UnityHost.RunFrame(1f / 60f);

        Material material = onCamera.GetComponent<Image>().material;
        // The shape set to Rectangular must turn CIRCULAR off as well as turning RECTANGULAR on.
        Assert.True(material.IsKeywordEnabled("RECTANGULAR") && !material.IsKeywordEnabled("CIRCULAR"));
        // The expected point is the screen centre plus the target's offset at 108 pixels per unit:
        // 960 + 1 × 108, 540 + 2 × 108.
        Assert.Equal(new Vector4(1068, 756, 0, 0), material.GetVector("_ObjectScreenPos"));
        Assert.Equal(0.11f, material.GetFloat("_X"), 4);
        Assert.Equal(0.11f, material.GetFloat("_Y"), 4);
        material = inWorld.GetComponent<Image>().material;
        Assert.True(material.IsKeywordEnabled("CIRCULAR"));
        // A world-space canvas with no render camera leaves the screen position at zero.
        Assert.Equal(new Vector4(0, 0, 0, 0), material.GetVector("_ObjectScreenPos"));

        // Once given the camera and shown, it gives the same point as the camera canvas.
        inWorld.renderCamera = camera;
        inWorld.Show();
        Assert.Equal(new Vector4(1068, 756, 0, 0), material.GetVector("_ObjectScreenPos"));
    }

    [Fact]
    public void EventsReachTheirSubscribers()
    {
        GlobalEventManager events = new GameObject("GlobalEventManager").AddComponent<GlobalEventManager>();
        string heard = string.Empty;
        GlobalEventManager.PersonalizeButtonClickCallback personalise = on => heard += "personalise " + on + ";";
        GlobalEventManager.InventoryTabChangeCallback tab = type => heard += "tab " + type + ";";
        GlobalEventManager.StartConversationCallback start = who => heard += "start " + who.name + ";";
        GlobalEventManager.EndConversationCallback end = who => heard += "end " + who.name + ";";
        GlobalEventManager.PersonalizeButtonClickEvent += personalise;
        GlobalEventManager.InventoryTabChangeEvent += tab;
        GlobalEventManager.StartConversationEvent += start;
        GlobalEventManager.EndConversationEvent += end;
        // The events are static, so the handlers are removed in finally, which keeps an invoke
        // that throws from leaving them subscribed for later tests.
        try
        {
            // Instance answers the component created above.
            GlobalEventManager.Instance.InvokePersonalizeButtonClickEvent(true);
            events.InvokeInventoryTabChangeEvent(ITEM_TYPE.Furniture);
            events.InvokeConversationEvent(events.gameObject, true);
            events.InvokeConversationEvent(events.gameObject, false);
        }
        finally
        {
            GlobalEventManager.PersonalizeButtonClickEvent -= personalise;
            GlobalEventManager.InventoryTabChangeEvent -= tab;
            GlobalEventManager.StartConversationEvent -= start;
            GlobalEventManager.EndConversationEvent -= end;
        }
        Assert.Equal("personalise True;tab Furniture;start GlobalEventManager;end GlobalEventManager;", heard);
    }

    [Fact]
    public void PushAndAdStartUpAtStart()
    {
        new GameObject("PushNotifications").AddComponent<PushNotifications>();
        ShowAdAtStart ad = new GameObject("ShowAdAtStart").AddComponent<ShowAdAtStart>();

        // One frame starts both behaviours; the log shows the push start-up and a failed
        // interstitial cache for the main menu location.
        string log = TestScene.Console(() => UnityHost.RunFrame(1f / 60f));
        Assert.Contains("OneSignal started for app YOUR_ONESIGNAL_APP_ID", log);
        Assert.Contains("Failed to cache interstitial for: Main Menu because: NoAdFound", log);

        // With the ad behaviour destroyed, showing an interstitial is expected to log nothing.
        UnityEngine.Object.Destroy(ad);
        Assert.Empty(TestScene.Console(() => ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu)));
    }
}
