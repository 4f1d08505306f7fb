/*
 * Tests the colour database, equipping items on a rigged character, item identity and asset paths,
 * and two dance-scene behaviours. xUnit builds a new instance for every test, so the constructor
 * builds a fresh character and Dispose undoes the static state before the next test. The character
 * is a Hips, Spine, Chest, Head bone chain with an equip slot per item type, each slot holding its
 * own SkinnedMeshRenderer, plus an EquipmentManager wired to a CharacterEquipment. Items are made
 * through EquipableItemData with race Wafi and gender Female, which fixes their prefab folder.
 * Tests that need a special prefab point Application.dataPath at a folder written by
 * TestScene.DataDir.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterTests : IDisposable
{
    /// <summary>
    /// One entry per EquipmentChangedEvent, in the order raised; tests count the entries to check
    /// how often the event fired, not just which slots it named.
    /// </summary>
    private readonly List<EQUIP_SLOT[]> changes = new List<EQUIP_SLOT[]>();
    private GameObject character;
    private EquipSlot head, top, legs, dress;
    private EquipmentManager manager;

    // The character as the example joins it: bones, a slot for each item, the equipment components.
    public CharacterTests()
    {
        // Runs first, before this test creates any object.
        TestScene.Load();
        character = new GameObject("WafiCharacter");
        // The stitching asserts find these bones by name and by position: the root's first child
        // is Hips, and that child's first child is Spine.
        Transform hips = Child("Hips", character.transform), spine = Child("Spine", hips), chest = Child("Chest", spine);
        head = Slot("HeadSlot", Child("Head", chest), EQUIP_SLOT.Head);
        top = Slot("TopSlot", chest, EQUIP_SLOT.Chest_Short);
        legs = Slot("LegsSlot", hips, EQUIP_SLOT.Legs);
        // The top and the dress hang on the same Chest bone, so two chest slots coexist under one
        // bone.
        dress = Slot("DressSlot", chest, EQUIP_SLOT.Chest_Long);
        // Equipping the dress is expected to hide the legs mesh, and unequipping it to show it
        // again.
        dress.disabledMeshes = new Renderer[] { Mesh(legs) };
        manager = character.AddComponent<EquipmentManager>();
        manager.equipment = character.AddComponent<CharacterEquipment>();
        // The event is static, so it has to be removed in Dispose or handlers from finished tests
        // would keep filling their lists.
        EquipmentManager.EquipmentChangedEvent += OnChanged;
    }

    public void Dispose()
    {
        EquipmentManager.EquipmentChangedEvent -= OnChanged;
        // A second ColorDatabase is refused while one exists (see the first colour test), so the
        // singleton must go before the next test builds one.
        if (ColorDatabase.Instance)
            UnityEngine.Object.Destroy(ColorDatabase.Instance.gameObject);
    }

    private void OnChanged(params EQUIP_SLOT[] slots) { changes.Add(slots); }

    private static Transform Child(string name, Transform parent)
    {
        Transform t = new GameObject(name).transform;
        // With worldPositionStays false the local position stays as set instead of being adjusted
        // to keep the world pose.
        t.SetParent(parent, false);
        return t;
    }

    private static EquipSlot Slot(string name, Transform bone, EQUIP_SLOT slotType)
    {
        // The slot's own renderer is what Mesh() reads; tests expect it off while a
        // Skinned_Replace item is worn and on again after.
        EquipSlot slot = new GameObject(name, typeof(SkinnedMeshRenderer)).AddComponent<EquipSlot>();
        slot.transform.SetParent(bone, false);
        slot.SlotType = slotType;
        return slot;
    }

    private static SkinnedMeshRenderer Mesh(EquipSlot slot) { return slot.GetComponent<SkinnedMeshRenderer>(); }

    /// <summary>
    /// Items go through the data component's GetItem, so Wafi and Female decide the path: Item(4,
    /// "Missing", Head) is looked up at Items_3d/Wafi/Female/Head/WF_Missing.
    /// </summary>
    private static EquipableItem Item(int id, string assetName, EQUIP_SLOT slot, params EQUIP_SLOT[] incompatible)
    {
        EquipableItemData data = new GameObject(assetName).AddComponent<EquipableItemData>();
        data.id = id;
        data.assetName = assetName;
        data.equipSlot = slot;
        data.incompatibleSlots = incompatible;
        data.race = RACE.Wafi;
        data.gender = GENDER.Female;
        return data.GetItem();
    }

    private static ColorDatabase Colors(string xml)
    {
        ColorDatabase colors = new GameObject("ColorDatabase").AddComponent<ColorDatabase>();
        // A null argument reads the Colors text asset through Resources; any other text is parsed
        // as given. LoadData is called directly, with no frame run.
        colors.colorDataXml = xml == null ? Resources.Load("Colors", typeof(TextAsset)) as TextAsset : new TextAsset(xml);
        colors.LoadData();
        return colors;
    }

    [Fact]
    public void ColoursLoadByGenderAndAnswerByIndexNameAndAtRandom()
    {
        ColorDatabase colors = Colors(null);

        // Colours are split into lists by their gender attribute, keeping the order they have in
        // the file.
        Assert.Equal(new[] { "Ocean", "Forest" }, colors.maleColors.Select(c => c.name));
        Assert.Equal(new[] { "Rose", "Lilac" }, colors.femaleColors.Select(c => c.name));
        Assert.Equal("Forest", colors.GetColor(1, GENDER.Male).name);
        Assert.Equal(Utils.HexToColor("#7A1F3D"), colors.GetColor("Rose", GENDER.Female).secondaryColor);
        Assert.Contains(colors.GetRandom(GENDER.Female), colors.femaleColors);

        // The second database is expected to be gone at once, so it tests false, while Instance
        // still answers the first.
        ColorDatabase second = new GameObject("ColorDatabase2").AddComponent<ColorDatabase>();
        Assert.False(second);
        Assert.Same(colors, ColorDatabase.Instance);
    }

    [Fact]
    public void ColourFallbacks()
    {
        // One male colour and no female ones, to reach every fallback.
        ColorDatabase colors = Colors("<Colors><TintColor name=\"Ocean\" gender=\"Male\"><Main>1F6FB2</Main><Secondary>0B2E4F</Secondary></TintColor></Colors>");

        // With an empty female list the random pick gives the default female tint instead of
        // failing.
        Assert.Same(TintColor.DefaultFemaleTint, colors.GetRandom(GENDER.Female));
        Assert.Equal("Ocean", colors.GetRandom(GENDER.Male).name);
        // The male list holds only index 0, so index 1 is past the end; that, a negative index and
        // a name missing from the asked gender's list all give Magenta.
        Assert.Same(TintColor.Magenta, colors.GetColor(1, GENDER.Male));
        Assert.Same(TintColor.Magenta, colors.GetColor(-1, GENDER.Male));
        Assert.Same(TintColor.Magenta, colors.GetColor("Ocean", GENDER.Female));
    }

    [Fact]
    public void EquipmentAttachesEachRenderType()
    {
        Assert.True(manager.Equip(Item(1, "Cap", EQUIP_SLOT.Head)));
        Assert.True(manager.Equip(Item(2, "Top", EQUIP_SLOT.Chest_Short)));
        Assert.True(manager.Equip(Item(3, "Dress", EQUIP_SLOT.Chest_Long)));

        // The head item is instantiated under its slot with the WF_ prefix (Wafi Female) and the
        // "(Clone)" suffix of instantiation.
        Assert.Equal("WF_Cap(Clone)", head.transform.GetChild(0).name);
        Assert.NotNull(head.transform.GetChild(0).gameObject.GetComponent<ItemSettings>());

        // The top is stitched: its new renderer is bound to the character's own Spine and Chest
        // transforms, the same objects rather than copies, and the slot's mesh is switched off.
        SkinnedMeshRenderer stitchedTop = top.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>();
        Assert.Equal(new[] { "Spine", "Chest" }, stitchedTop.bones.Select(b => b.name));
        Assert.Same(character.transform.GetChild(0).GetChild(0), stitchedTop.bones[0]);
        Assert.Equal("WF_Top", stitchedTop.sharedMesh.name);
        Assert.False(Mesh(top).enabled);

        // The dress's first bone is the character's Hips; its slot mesh stays on, while the legs
        // mesh listed in disabledMeshes goes off.
        SkinnedMeshRenderer stitchedDress = dress.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>();
        Assert.Same(character.transform.GetChild(0), stitchedDress.bones[0]);
        Assert.True(Mesh(dress).enabled);
        Assert.False(Mesh(legs).enabled);

        // One event for each Equip call, each naming only that slot.
        Assert.Equal(new[] { "Head", "Chest_Short", "Chest_Long" }, changes.Select(c => string.Join(",", c)));
        Assert.Equal("Dress", dress.GetItem().AssetName);
    }

    [Fact]
    public void IncompatibleSlotsAreEmptiedFirst()
    {
        // The dress lists Chest_Short as incompatible, so the top has to come off first: no item,
        // no child, its mesh back on, and the one event names the new slot, then the emptied one.
        manager.Equip(Item(2, "Top", EQUIP_SLOT.Chest_Short));
        Assert.True(manager.Equip(Item(3, "Dress", EQUIP_SLOT.Chest_Long, EQUIP_SLOT.Chest_Short)));

        Assert.Null(top.GetItem());
        Assert.Equal(0, top.transform.childCount);
        Assert.True(Mesh(top).enabled);
        Assert.Equal(new[] { EQUIP_SLOT.Chest_Long, EQUIP_SLOT.Chest_Short }, changes.Last());
    }

    [Fact]
    public void SkinnedItemsStitchEveryRenderer()
    {
        // A one-prefab folder whose root is Skinned_Separate, with two skinned children bound to
        // different bones.
        Application.dataPath = TestScene.DataDir("Items_3d/Wafi/Female/Chest/WF_Suit.prefab", "{ \"name\": \"WF_Suit\", \"components\": { \"ItemSettings\": { \"renderType\": \"Skinned_Separate\" } }, \"children\": ["
            + "{ \"name\": \"Jacket\", \"components\": { \"SkinnedMeshRenderer\": { \"bones\": [\"Chest\"] } } },"
            + "{ \"name\": \"Trousers\", \"components\": { \"SkinnedMeshRenderer\": { \"bones\": [\"Hips\"] } } } ] }");

        Assert.True(manager.Equip(Item(7, "Suit", EQUIP_SLOT.Chest_Long)));

        // Passing true includes inactive children. Each child renderer is stitched on its own, and
        // the second is bound to the character's Hips.
        SkinnedMeshRenderer[] stitched = dress.transform.GetChild(0).gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        Assert.Equal(new[] { "Chest", "Hips" }, stitched.Select(r => r.bones[0].name));
        Assert.Same(character.transform.GetChild(0), stitched[1].bones[0]);
    }

    [Fact]
    public void RefusedItemsLeaveTheSlotAsItWas()
    {
        // Every refusal below must leave the cap worn, its single child in place and the event
        // count at the one from this Equip.
        manager.Equip(Item(1, "Cap", EQUIP_SLOT.Head));
        TransformCatalog skeleton = new TransformCatalog(character.transform);

        // A Chest_Short item equipped directly on the head slot is refused.
        Assert.False(head.Equip(Item(2, "Top", EQUIP_SLOT.Chest_Short), skeleton));
        string log = TestScene.Console(() => Assert.False(manager.Equip(Item(4, "Missing", EQUIP_SLOT.Head))));
        Assert.Contains("Object not found: Items_3d/Wafi/Female/Head/WF_Missing", log);
        // The character has no Feet slot, so the manager has nowhere to put the boots.
        Assert.False(manager.Equip(Item(5, "Boots", EQUIP_SLOT.Feet)));
        // A null bone catalogue is refused, and the log names Skinned_Replace as the slot type
        // that needs one.
        log = TestScene.Console(() => Assert.False(top.Equip(Item(2, "Top", EQUIP_SLOT.Chest_Short), null)));
        Assert.Contains("required for slot of type Skinned_Replace", log);

        // A prefab without ItemSettings is found but refused.
        Application.dataPath = TestScene.DataDir("Items_3d/Wafi/Female/Head/WF_Plain.prefab", "{ \"name\": \"WF_Plain\" }");
        log = TestScene.Console(() => Assert.False(manager.Equip(Item(6, "Plain", EQUIP_SLOT.Head))));
        Assert.Contains("must have ItemSettings", log);

        Assert.Equal(1, head.GetItem().id);
        Assert.Equal(1, head.transform.childCount);
        Assert.Single(changes);
    }

    [Fact]
    public void SetEquipmentRaisesTheEventOnlyWhenEveryItemWentOn()
    {
        // One event for the whole batch, listing each item's slot and then the incompatible slot
        // the top empties (Chest_Long).
        manager.SetEquipment(new[] { Item(1, "Cap", EQUIP_SLOT.Head), Item(2, "Top", EQUIP_SLOT.Chest_Short, EQUIP_SLOT.Chest_Long) });
        Assert.Equal(new[] { EQUIP_SLOT.Head, EQUIP_SLOT.Chest_Short, EQUIP_SLOT.Chest_Long }, changes.Single());

        // The missing head prefab makes the batch raise no event, yet the dress put on before it
        // stays worn.
        TestScene.Console(() => manager.SetEquipment(new[] { Item(3, "Dress", EQUIP_SLOT.Chest_Long), Item(4, "Missing", EQUIP_SLOT.Head) }));
        Assert.Single(changes);
        Assert.Equal(3, dress.GetItem().id);
    }

    [Fact]
    public void UnequipRestoresTheSlotAndTheDisabledMeshes()
    {
        manager.Equip(Item(2, "Top", EQUIP_SLOT.Chest_Short));
        manager.Equip(Item(3, "Dress", EQUIP_SLOT.Chest_Long));

        // Unequip returns the removed item, puts each slot's mesh back on and deletes the
        // instance; a slot that is already empty gives null.
        Assert.Equal(2, top.Unequip().id);
        Assert.Equal(3, dress.Unequip().id);

        Assert.True(Mesh(top).enabled);
        Assert.True(Mesh(legs).enabled);
        Assert.Equal(0, top.transform.childCount + dress.transform.childCount);
        Assert.Null(top.GetItem());
        Assert.Null(dress.Unequip());
    }

    [Fact]
    public void ItemsAreEqualAndHashAlikeByTheirId()
    {
        // Same id with different names, races and genders: equality, hash codes, set membership
        // and dictionary lookups all treat the two as one item.
        EquipableItem a = new EquipableItem(7, "Red cap", EQUIP_SLOT.Head, RACE.Wafi, GENDER.Male);
        EquipableItem b = new EquipableItem(7, "Blue cap", EQUIP_SLOT.Head, RACE.Human, GENDER.Female);

        Assert.True(a == b);
        Assert.Equal(a.GetHashCode(), b.GetHashCode());
        Assert.Single(new HashSet<BaseDTO> { a, b });
        Assert.Equal("found", new Dictionary<BaseDTO, string> { { a, "found" } }[b]);
        Assert.True(a != new EquipableItem(8, "Red cap", EQUIP_SLOT.Head, RACE.Wafi, GENDER.Male));
        // Comparing with null through the operators gives an answer rather than throwing, in both
        // orders.
        Assert.False(a == null);
        Assert.True((BaseDTO)null == null);
    }

    [Fact]
    public void AssetPaths()
    {
        EquipableItem item = Item(2, "Top", EQUIP_SLOT.Chest_Long);
        Assert.Equal("Wafi/Female/Chest/WF_Top", item.GetAssetPath());
        Assert.Equal("Items_3d/Wafi/Female/Chest/WF_Top", ItemDatabase.GetItemAssetPath3D(item));
        // Human Male gives the HM_ prefix and the 2D root Items_2d.
        Assert.Equal("Items_2d/Human/Male/Head/HM_Hat", ItemDatabase.GetItemAssetPath2D(new EquipableItem(1, "", EQUIP_SLOT.Head, RACE.Human, GENDER.Male) { AssetName = "Hat" }));
        // A consumable's path is only its asset name, with no race or gender folders; an asset
        // that does not exist gives null.
        Assert.Equal("Potion", new ConsumableItem(3, "Potion") { AssetName = "Potion" }.GetAssetPath());
        Assert.Null(new ConsumableItem { AssetName = "Nothing" }.GetAsset());
    }

    [Fact]
    public void DancerPickKeepsOneModelForTheControllerAndCamera()
    {
        DiscoGameController controller = new GameObject("DiscoGameController").AddComponent<DiscoGameController>();
        DiscoInGameCamera inGameCamera = new GameObject("InGameCamera").AddComponent<DiscoInGameCamera>();
        DiscoWafiGenderPick pick = new GameObject("Dancers").AddComponent<DiscoWafiGenderPick>();
        pick.wafiFemale = new GameObject("WafiFemale", typeof(Animator));
        pick.wafiMale = new GameObject("WafiMale", typeof(Animator));
        pick.inGameCamera = inGameCamera;

        // One frame lets the pick run; afterwards exactly one dancer survives, which the xor of
        // their Unity-null checks tests.
        UnityHost.RunFrame(1f / 60f);

        GameObject kept = pick.wafiFemale ? pick.wafiFemale : pick.wafiMale;
        Assert.True(pick.wafiFemale ^ pick.wafiMale);
        // The controller's animator and the camera target both come from the kept dancer,
        // whichever gender it is.
        Assert.Same(kept.GetComponent<Animator>(), controller.wafiFemaleDanceAnimator);
        Assert.Same(kept.transform, inGameCamera.target);
    }

    [Fact]
    public void IdlePickIsSixAtMultiplierTwoAndNeverSixBelow()
    {
        DiscoGameController controller = new GameObject("DiscoGameController").AddComponent<DiscoGameController>();
        Animator animator = new GameObject("WafiFemale").AddComponent<Animator>();
        RandomAnimationPicker picker = ScriptableObject.CreateInstance<RandomAnimationPicker>();
        animator.behaviours = new StateMachineBehaviour[] { picker };
        int randomIdle = Animator.StringToHash("RandomIdle");

        // At multiplier 2, entering Idle is expected to set RandomIdle to 6 every time.
        controller.multiplier = 2;
        animator.EnterStateMachine("Idle");
        Assert.Equal(6, animator.GetInteger(randomIdle));

        // At multiplier 1 the draws must cover 0 to 7 except 6. If all seven came up alike, one
        // would be missed in 300 draws with chance (6/7)^300, about 1e-20.
        controller.multiplier = 1;
        picker.randomMax = 8;
        HashSet<int> picked = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            animator.EnterStateMachine("Idle");
            picked.Add(animator.GetInteger(randomIdle));
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 7 }, picked.OrderBy(i => i));
    }
}
