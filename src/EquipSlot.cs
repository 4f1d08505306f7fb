/*
 * Shows an equipped item on one character slot. Equip loads the item's prefab from the 3D item
 * folder and reads its ItemSettings. It then either parents a copy under the slot or rebuilds the
 * item's skinned meshes onto the character's skeleton, and finally hides the listed renderers.
 * Unequip reverses this by destroying the item object, restoring the slot's own mesh and
 * re-enabling those renderers. The busy flag and equippedItem record what is shown, and Equip
 * relies on Awake having cached the slot's SkinnedMeshRenderer.
 */
using UnityEngine;

public class EquipSlot : MonoBehaviour
{
    public EQUIP_SLOT slotType;

    public Mesh defaultMesh;
    public Material defaultMaterial;

    /// <summary>
    /// Renderers hidden while an item is worn here and shown again on Unequip.
    /// </summary>
    public Renderer[] disabledMeshes;

    private SkinnedMeshRenderer meshRenderer;

    /// <summary>
    /// True while an item is equipped; Unequip does nothing and returns null when it is false.
    /// </summary>
    private bool busy;

    private EquipableItem equippedItem;
    private GameObject equippedItemGo;

    public EQUIP_SLOT SlotType { get { return slotType; } set { slotType = value; } }

    void Awake()
    {
        meshRenderer = GetComponent<SkinnedMeshRenderer>();
    }

    public bool Equip(EquipableItem item, TransformCatalog skeleton)
    {
        if (item.equipSlot != slotType)
            return false;

        // Resources.Load resolves the path under a Resources folder and returns null when nothing
        // loads, which ends the equip without touching the current item.
        GameObject assetGO = ItemDatabase.LoadAssetAtPath<GameObject>(ItemDatabase.GetItemAssetPath3D(item));
        if (assetGO == null)
        {
            Debug.Log("Object not found: " + ItemDatabase.GetItemAssetPath3D(item));
            return false;
        }

        ItemSettings itemSettings = assetGO.GetComponent<ItemSettings>();
        if(itemSettings == null)
        {
            Debug.Log("Item " + item.ToString() + " must have ItemSettings script configured!");
            return false;
        }

        // In both skinned cases the current item is removed only after stitching succeeds, so a
        // missing skeleton or a failed stitch leaves it in place.
        switch (itemSettings.renderType)
        {
            case ITEM_RENDER_TYPE.Default:
                // Destroy currently visible mesh
                Unequip();

                // Instantiate ItemPrefab
                equippedItemGo = Instantiate(assetGO) as GameObject;
                equippedItemGo.transform.SetParent(this.transform);
                equippedItemGo.layer = this.gameObject.layer;
                // Adjust it's position and rotation
                equippedItemGo.transform.localPosition = Vector3.zero;
                equippedItemGo.transform.localRotation = Quaternion.identity;
                break;
            // Replace hides the slot's own body mesh because the stitched item takes its place;
            // Separate below keeps that mesh visible and draws the item alongside it.
            case ITEM_RENDER_TYPE.Skinned_Replace:
                if (skeleton == null)
                {
                    Debug.LogWarning("EquipSlot: Skeleton structure is required for slot of type Skinned_Replace");
                    return false;
                }

                GameObject go_eq = StitchItem(skeleton, assetGO);
                if (go_eq == null)
                {
                    return false;
                }
                // Destroy currently visible mesh
                Unequip();

                equippedItemGo = go_eq;
                equippedItemGo.layer = this.gameObject.layer;
                meshRenderer.enabled = false;
                break;
            case ITEM_RENDER_TYPE.Skinned_Separate:
                if (skeleton == null)
                {
                    Debug.LogWarning("EquipSlot: Skeleton structure is required for slot of type Skinned_Separate");
                    return false;
                }

                GameObject go = StitchItem(skeleton, assetGO);
                if(go == null)
                {
                    return false;
                }
                // Destroy currently visible mesh
                Unequip();

                equippedItemGo = go;
                equippedItemGo.layer = this.gameObject.layer;
                break;
        }

        // Disable all other slots if necessary
        for (int i = 0; i < disabledMeshes.Length; i++)
        {
            disabledMeshes[i].enabled = false;
        }

        equippedItem = item;
        busy = true;

        return true;
    }

    /// <summary>
    /// Returns the item that was worn so callers can use it; Equip discards this value when it
    /// replaces an item.
    /// </summary>
    public EquipableItem Unequip()
    {
        if (busy == false)
            return null;

        // When there is no item object, the slot's default mesh and material are put back instead.
        if (equippedItemGo != null)
        {
            Destroy(equippedItemGo);
            equippedItemGo = null;

            // Re-Enable slot's main mesh
            if (meshRenderer != null)
                meshRenderer.enabled = true;
        }
        else
        {
            // Assign back original mesh and material
            meshRenderer.sharedMesh = defaultMesh;
            meshRenderer.sharedMaterial = defaultMaterial;
        }

        // Lets Unity free the prefab's meshes and materials once nothing references them.
        Resources.UnloadUnusedAssets();

        // Re-Enable all registered meshes
        for (int i = 0; i < disabledMeshes.Length; i++)
        {
            disabledMeshes[i].enabled = true;
        }

        EquipableItem returnValue = equippedItem;
        equippedItem = null;
        busy = false;

        return returnValue;
    }

    public EquipableItem GetItem()
    {
        return equippedItem;
    }

    /// <summary>
    /// Builds a new object under the slot with one SkinnedMeshRenderer per renderer in the item
    /// prefab; an object holds one renderer, so each after the first goes on a child object. Each
    /// renderer's bones are matched to the character's skeleton by name.
    /// </summary>
    private GameObject StitchItem(TransformCatalog skeleton, GameObject goItem)
    {
        // Get SkinnedMeshRenderer component from it
        SkinnedMeshRenderer[] meshRenderers = goItem.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        // The search includes inactive children. Without any skinned renderer there is nothing to
        // stitch, so the caller gets null.
        if (meshRenderers == null || meshRenderers.Length == 0)
        {
            Debug.LogWarning("EquipSlot: Unable to get SkinnedMeshRenderer component for item: " + goItem.name);
            return null;
        }

        // The new root copies the prefab root's local position, rotation and scale under the slot.
        GameObject prefabObject = new GameObject(goItem.name);
        prefabObject.transform.SetParent(this.transform, false);
        prefabObject.transform.localPosition = goItem.transform.localPosition;
        prefabObject.transform.localRotation = goItem.transform.localRotation;
        prefabObject.transform.localScale = goItem.transform.localScale;

        // Create bones array to assign to the prefab's skinned mesh
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            SkinnedMeshRenderer smr = meshRenderers[i];
            Transform[] t_bones = smr.bones;
            Transform[] new_bones = new Transform[t_bones.Length];
            for (int bone_index = 0; bone_index < t_bones.Length; bone_index++)
            {
                Transform boneT = null;
                // A bone name missing from the skeleton leaves null at that position, since
                // TryGetValue outputs null on a miss.
                skeleton.TryGetValue(t_bones[bone_index].name, out boneT);
                new_bones[bone_index] = boneT;
            }

            // The first renderer goes on the root; later ones, such as the second of three, each
            // get their own child named after the source renderer.
            GameObject rendererObject = prefabObject;
            if (i > 0)
            {
                rendererObject = new GameObject(smr.name);
                rendererObject.transform.SetParent(prefabObject.transform, false);
                rendererObject.layer = this.gameObject.layer;
            }

            // Create new SkinnedMeshRenderer component
            SkinnedMeshRenderer skin_renderer = rendererObject.AddComponent<SkinnedMeshRenderer>();
            skin_renderer.bones = new_bones;
            skin_renderer.sharedMesh = smr.sharedMesh;
            skin_renderer.sharedMaterials = smr.sharedMaterials;
        }

        // Return SkinnedMeshRenderer prefab
        return prefabObject;
    }
}
