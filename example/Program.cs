// The start: does the engine's part for the game's scene "Disco". It creates the objects with the
// project's components and the values an inspector would give them, makes the calls the game's
// menus make, runs frames through UnityHost.RunFrame and prints what each job produces.
// Arguments: [DATA_DIR [LEVEL [SONG]]], DATA_DIR being a folder that holds Resources/.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each RunFrame call advances time by 1/60 s, so the 216 frames of the loop below cover 3.6 s
    /// of game time, about 3.62 s with the first frame.
    /// </summary>
    const float FrameLength = 1f / 60f;

    public static void Main(string[] args)
    {
        // DATA_DIR becomes Application.dataPath, and the Resources.Load calls below look for
        // Songs, NotesData and Colors in its Resources folder; without the argument the default
        // dataPath stays.
        if (args.Length > 0)
            Application.dataPath = Path.GetFullPath(args[0]);
        Screen.SetResolution(1920, 1080, true);
        SceneManager.LoadScene("Disco");
        // Taken before any component exists, so that the check on converted_notes after the first
        // frame can tell a file written during this run from an older one.
        DateTime startedAt = DateTime.UtcNow;

        // Songs, notes and the notes converter
        DiscoGameController controller = new GameObject("DiscoGameController").AddComponent<DiscoGameController>();
        // LEVEL defaults to Easy and SONG to 1; a SONG that is not a whole number makes int.Parse
        // throw before any songs are loaded.
        controller.levelDiff = args.Length > 1 ? args[1] : "Easy";
        controller.songIndex = args.Length > 2 ? int.Parse(args[2]) : 1;
        controller.multiplier = 1;
        SongsDatabase songs = new GameObject("SongsDatabase").AddComponent<SongsDatabase>();
        // The as casts give null when the file is missing or does not load as a TextAsset;
        // songsAssetXml is assigned either way.
        songs.songsAssetXml = Resources.Load("Songs", typeof(TextAsset)) as TextAsset;
        DiscoSongNotesDatabase notes = new GameObject("DiscoSongNotesDatabase").AddComponent<DiscoSongNotesDatabase>();
        TextAsset notesData = Resources.Load("NotesData", typeof(TextAsset)) as TextAsset;
        // The DiscoTransform object exists only when Resources holds NotesData; without that file
        // no such object is made at all.
        if (notesData != null)
            new GameObject("DiscoTransform").AddComponent<DiscoTransform>().notesAssetXml = notesData;
        songs.Load(controller.levelDiff);
        string songName = string.Empty;
        // Each song is a string dictionary, so a song lacking a name, index or starsRequired entry
        // makes the indexer throw KeyNotFoundException.
        foreach (Dictionary<string, string> song in songs.songsList)
        {
            Console.WriteLine("Song: " + song["name"] + ", index " + song["index"] + ", stars required " + song["starsRequired"]);
            // The match is on text, so an index stored as "01" would not match songIndex 1; when
            // no song matches, songName keeps its initial value, and that is what notes.Load and
            // the NowPlaying text receive.
            if (song["index"] == controller.songIndex.ToString())
                songName = song["name"];
        }
        notes.Load(songName);
        // Difficulty and index are written together, giving for example "Notes of Easy1 (...)".
        Console.WriteLine("Notes of " + controller.levelDiff + controller.songIndex + " (" + songName + "): " + notes.notesList.Count);
        foreach (Dictionary<string, string> note in notes.notesList)
            Console.WriteLine("Note " + note["noteIndex"] + ": type " + note["type"] + ", time " + note["time"] + ", duration " + note["duration"] + ", runway " + note["runway"]);

        // Colours, the dancer pick and the equipment
        ColorDatabase colors = new GameObject("ColorDatabase").AddComponent<ColorDatabase>();
        colors.colorDataXml = Resources.Load("Colors", typeof(TextAsset)) as TextAsset;
        colors.LoadData();
        // The camera object carries a Camera from creation; DiscoInGameCamera is added beside it
        // and handed to the dancer pick.
        GameObject cameraObject = new GameObject("InGameCamera", typeof(Camera));
        cameraObject.transform.position = new Vector3(0, 0, -10);
        DiscoInGameCamera inGameCamera = cameraObject.AddComponent<DiscoInGameCamera>();
        DiscoWafiGenderPick pick = new GameObject("Dancers").AddComponent<DiscoWafiGenderPick>();
        // Both dancers are children of the pick's object, and each has its own Animator.
        pick.wafiFemale = Child(new GameObject("WafiFemale", typeof(Animator)), pick.transform);
        pick.wafiMale = Child(new GameObject("WafiMale", typeof(Animator)), pick.transform);
        pick.inGameCamera = inGameCamera;

        // A bone chain Hips, Spine, Chest, Head hangs under the root; the slots below are parented
        // to these bones, so all four lie under the root.
        GameObject character = new GameObject("WafiCharacter");
        Transform hips = Child(new GameObject("Hips"), character.transform).transform;
        Transform spine = Child(new GameObject("Spine"), hips).transform;
        Transform chest = Child(new GameObject("Chest"), spine).transform;
        Transform head = Child(new GameObject("Head"), chest).transform;
        // Two slots share the Chest bone, for Chest_Short and Chest_Long, each on its own child
        // object.
        EquipSlot[] slots =
        {
            Slot("HeadSlot", head, EQUIP_SLOT.Head),
            Slot("TopSlot", chest, EQUIP_SLOT.Chest_Short),
            Slot("LegsSlot", hips, EQUIP_SLOT.Legs),
            Slot("DressSlot", chest, EQUIP_SLOT.Chest_Long),
        };
        // The dress slot lists the legs slot's renderer as a mesh to disable; the Slot printout
        // after equipping shows whether that renderer ended up shown or hidden.
        slots[3].disabledMeshes = new Renderer[] { slots[2].GetComponent<SkinnedMeshRenderer>() };
        // CharacterEquipment.GetSlot searches the children of its own object, inactive ones too,
        // and takes the first slot of the asked type, so it has to sit on the root that holds all
        // four slots.
        EquipmentManager manager = character.AddComponent<EquipmentManager>();
        manager.equipment = character.AddComponent<CharacterEquipment>();
        GameObject wardrobe = new GameObject("Wardrobe");
        // The Dress names Chest_Short, the slot the Top fills, as one it cannot share; items are
        // equipped in this order, so the Top is already on when the Dress comes.
        EquipableItemData[] wardrobeItems =
        {
            Item(wardrobe, 1, "Cap", EQUIP_SLOT.Head),
            Item(wardrobe, 2, "Top", EQUIP_SLOT.Chest_Short),
            Item(wardrobe, 3, "Dress", EQUIP_SLOT.Chest_Long, EQUIP_SLOT.Chest_Short),
        };

        // HUD, sound, events, ads and push
        Localizer localizer = new GameObject("Localizer").AddComponent<Localizer>();
        localizer.enFont = new Font { name = "Arial" };
        // Chained assignment hands one Font object to several fields: bgFont and ruFont share one,
        // zhFont, krFont and jpFont another, and itFont, frFont and deFont a third.
        localizer.bgFont = localizer.ruFont = new Font { name = "Roboto Cyrillic" };
        localizer.zhFont = localizer.krFont = localizer.jpFont = new Font { name = "Noto Sans CJK" };
        localizer.itFont = localizer.frFont = localizer.deFont = new Font { name = "Roboto" };
        GameObject canvasObject = new GameObject("Canvas", typeof(Canvas));
        LocalizedText welcome = Child(new GameObject("Welcome"), canvasObject.transform).AddComponent<LocalizedText>();
        welcome.localizationKey = "welcome";
        LocalizedText nowPlaying = Child(new GameObject("NowPlaying"), canvasObject.transform).AddComponent<LocalizedText>();
        nowPlaying.localizationKey = "now_playing";
        nowPlaying.localizationArgs = new string[] { songName };
        nowPlaying.rectTransform.sizeDelta = new Vector2(400, 60);
        // The position is set after parenting, so it is the text's world position wherever the
        // canvas sits; the cutout below targets this transform.
        nowPlaying.transform.position = new Vector3(960, 900, 0);
        ProgressBar bar = Child(new GameObject("ProgressBar"), canvasObject.transform).AddComponent<ProgressBar>();
        Image barImage = bar.GetComponent<Image>();
        barImage.fillMethod = Image.FillMethod.Horizontal;
        // The fill starts empty; Fill(0.75f) is called before the loop, and the loop's 216 frames
        // span 3.6 s, well past the 0.5 s animationDuration set below.
        barImage.fillAmount = 0;
        barImage.rectTransform.sizeDelta = new Vector2(400, 40);
        bar.transform.position = new Vector3(960, 100, 0);
        bar.easeType = EASE_TYPE.EaseOutQuad;
        bar.animationDuration = 0.5f;
        DiscoStatusLabel statusLabel = Child(new GameObject("StatusLabel", typeof(Image)), canvasObject.transform).AddComponent<DiscoStatusLabel>();
        // The sprites carry only names, which the Status label printout reads back through the
        // Image's sprite.
        statusLabel.multiplierStatuses = new Sprite[] { new Sprite { name = "x2" }, new Sprite { name = "x3" }, new Sprite { name = "x4" } };
        GameObject toggleObject = Child(new GameObject("SoundToggle", typeof(Image)), canvasObject.transform);
        // The object is inactive when DiscoSoundToggle is added, so the component's Awake and
        // OnEnable wait until SetActive(true) below, by which time both sprites and
        // songButtonImage are set.
        toggleObject.SetActive(false);
        DiscoSoundToggle soundToggle = toggleObject.AddComponent<DiscoSoundToggle>();
        soundToggle.imageOn = new Sprite { name = "sound_on" };
        soundToggle.imageOff = new Sprite { name = "sound_off" };
        // This is the Image created with the toggle object, the same one whose sprite the Sound
        // printout reads.
        soundToggle.songButtonImage = toggleObject.GetComponent<Image>();
        toggleObject.SetActive(true);
        UICutoutImage cutout = Child(new GameObject("TutorialCutout"), canvasObject.transform).AddComponent<UICutoutImage>();
        cutout.target = nowPlaying.transform;
        // The Material stub gives 0 for any vector or float that was never set, so the cutout
        // values printed last stay zero unless something sets them during the frames.
        cutout.useTargetDimensions = true;
        PunchScale punch = new GameObject("StarIcon").AddComponent<PunchScale>();
        // The StarIcon's localScale is read back after the frames have run.
        punch.scale = new Vector3(1.3f, 1.3f, 1.3f);
        GameObject songList = new GameObject("SongList");
        GameObject content = Child(new GameObject("Content"), songList.transform);
        ScrollElementsScale centred = Child(new GameObject("SongButton1"), content.transform).AddComponent<ScrollElementsScale>();
        ScrollElementsScale aside = Child(new GameObject("SongButton2"), content.transform).AddComponent<ScrollElementsScale>();
        // Only the second button is moved, 0.9 along x, so the two printed scales compare an
        // element at the content's origin with one beside it.
        aside.transform.position = new Vector3(0.9f, 0, 0);
        GameObject anchor = new GameObject("InspirationAnchor");
        anchor.transform.position = new Vector3(0, 1, 0);
        DiscoStatusInspirationLabel inspiration = new GameObject("Inspiration", typeof(SpriteRenderer)).AddComponent<DiscoStatusInspirationLabel>();
        // The label is given the anchor's transform, one unit up, rather than a position value.
        inspiration.position = anchor.transform;
        inspiration.statusLabelSprites = new Sprite[] { new Sprite { name = "Perfect" }, new Sprite { name = "Great" } };
        GameObject panel = new GameObject("PausePanel");
        GlobalEventManager events = new GameObject("GlobalEventManager").AddComponent<GlobalEventManager>();
        // Handlers go on the static events before the Invoke calls below, so each invoke prints a
        // line; the conversation handlers print the name of the object passed, here the character.
        GlobalEventManager.PersonalizeButtonClickEvent += on => Console.WriteLine("Event: personalise " + on);
        GlobalEventManager.InventoryTabChangeEvent += tab => Console.WriteLine("Event: inventory tab " + tab);
        GlobalEventManager.StartConversationEvent += who => Console.WriteLine("Event: conversation starts with " + who.name);
        GlobalEventManager.EndConversationEvent += who => Console.WriteLine("Event: conversation ends with " + who.name);
        new GameObject("PushNotifications").AddComponent<PushNotifications>();
        new GameObject("ShowAdAtStart").AddComponent<ShowAdAtStart>();

        // This frame runs before anything is read back; Program never assigns
        // controller.wafiFemaleDanceAnimator or inGameCamera.target itself, yet it reads both
        // after this frame.
        UnityHost.RunFrame(FrameLength);

        // What the menus and the level do once the scene has started
        if (File.Exists("converted_notes") && File.GetLastWriteTimeUtc("converted_notes") >= startedAt.AddSeconds(-1))
            Console.WriteLine("Converted notes written to " + Path.GetFullPath("converted_notes"));

        Console.WriteLine("Random male tint: " + Describe(colors.GetRandom(GENDER.Male)));
        Console.WriteLine("Random female tint: " + Describe(colors.GetRandom(GENDER.Female)));
        // If the first frame left the animator or the camera target unset, reading .name here
        // throws NullReferenceException.
        Console.WriteLine("Dancer kept: " + controller.wafiFemaleDanceAnimator.name + ", camera on " + inGameCamera.target.name);
        RandomAnimationPicker idlePicker = ScriptableObject.CreateInstance<RandomAnimationPicker>();
        // This replaces any behaviours the animator had with the picker alone before Idle is
        // entered; RandomIdle is then read back through its name hash.
        controller.wafiFemaleDanceAnimator.behaviours = new StateMachineBehaviour[] { idlePicker };
        controller.wafiFemaleDanceAnimator.EnterStateMachine("Idle");
        Console.WriteLine("RandomIdle at multiplier " + controller.multiplier + ": " + controller.wafiFemaleDanceAnimator.GetInteger(Animator.StringToHash("RandomIdle")));

        // The handler is subscribed before the three Equip calls, so every change they report is
        // printed.
        EquipmentManager.EquipmentChangedEvent += changed => Console.WriteLine("EquipmentChangedEvent: " + string.Join(", ", changed));
        foreach (EquipableItemData data in wardrobeItems)
            Console.WriteLine("Equip " + data.assetName + ": " + manager.Equip(data.GetItem()));
        foreach (EquipSlot slot in slots)
        {
            EquipableItem item = slot.GetItem();
            // Slot created every slot with a SkinnedMeshRenderer, and its enabled flag shows
            // whether equipping hid the slot's own mesh.
            Console.WriteLine("Slot " + slot.SlotType + ": " + (item == null ? "empty" : item.AssetName) + ", own mesh " + (slot.GetComponent<SkinnedMeshRenderer>().enabled ? "shown" : "hidden"));
        }

        bar.Fill(0.75f);
        statusLabel.ChangeLabel(1);
        soundToggle.OnToggle();
        Tweenings.MoveToOutScreen(null, 1, panel, Tweenings.POSITION.Left, true, 0.5f, iTween.EaseType.easeOutQuad);
        events.InvokePersonalizeButtonClickEvent(true);
        events.InvokeInventoryTabChangeEvent(ITEM_TYPE.Equipable);
        events.InvokeConversationEvent(character, true);
        events.InvokeConversationEvent(character, false);

        int inspirationFrames = 0;
        for (int frame = 0; frame < 216; frame++)
        {
            UnityHost.RunFrame(FrameLength);
            // A destroyed Unity object tests false, so the count stops at the last frame the label
            // survived: if it is destroyed during the 90th frame of the loop, inspirationFrames
            // ends at 89.
            if (inspiration)
                inspirationFrames++;
        }

        Console.WriteLine("Text: " + welcome.text + " | " + nowPlaying.text + " (font " + nowPlaying.font.name + ")");
        Console.WriteLine("Progress bar fill: " + barImage.fillAmount + ", edge at " + bar.GetFillWorldPosition());
        Image labelImage = statusLabel.GetComponent<Image>();
        Console.WriteLine("Status label: " + labelImage.sprite.name + ", scale " + statusLabel.transform.localScale + ", alpha " + labelImage.canvasRenderer.GetAlpha());
        Console.WriteLine("Sound: volume " + AudioListener.volume + ", button " + soundToggle.songButtonImage.sprite.name);
        Console.WriteLine("Punch scale: " + punch.transform.localScale);
        // The frame count leaves out the frame run before the loop.
        Console.WriteLine("Inspiration label: " + (inspiration ? "still shown" : "faded and destroyed after " + inspirationFrames + " frames"));
        Console.WriteLine("Scroll scale: centred " + centred.transform.localScale.x + ", aside " + aside.transform.localScale.x);
        Console.WriteLine("Pause panel moved off screen to " + panel.transform.position);
        Console.WriteLine("Cutout at " + cutout.GetComponent<Image>().material.GetVector("_ObjectScreenPos") + ", radius " + cutout.GetComponent<Image>().material.GetFloat("_X"));
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the child's local values, so a new object sits
    /// at its parent's origin; callers set positions only after calling this.
    /// </summary>
    static GameObject Child(GameObject child, Transform parent)
    {
        child.transform.SetParent(parent, false);
        return child;
    }

    static EquipSlot Slot(string name, Transform bone, EQUIP_SLOT slotType)
    {
        // Each slot gets its own SkinnedMeshRenderer, which the dress slot's disabledMeshes and
        // the Slot printout both rely on.
        EquipSlot slot = Child(new GameObject(name, typeof(SkinnedMeshRenderer)), bone).AddComponent<EquipSlot>();
        slot.SlotType = slotType;
        return slot;
    }

    /// <summary>
    /// Every item is made for a female Wafi; when no incompatible slots are passed, params gives an
    /// empty array.
    /// </summary>
    static EquipableItemData Item(GameObject wardrobe, int id, string assetName, EQUIP_SLOT slot, params EQUIP_SLOT[] incompatibleSlots)
    {
        EquipableItemData data = Child(new GameObject(assetName), wardrobe.transform).AddComponent<EquipableItemData>();
        data.id = id;
        data.assetName = assetName;
        data.equipSlot = slot;
        data.incompatibleSlots = incompatibleSlots;
        data.race = RACE.Wafi;
        data.gender = GENDER.Female;
        return data;
    }

    static string Describe(TintColor tint)
    {
        return tint.name + " " + tint.mainColor + " / " + tint.secondaryColor;
    }
}
