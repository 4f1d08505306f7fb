/*
 * A serialisable item record on BaseDTO with an item type and an asset name; the copy constructor
 * takes both from another item.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemDTO : BaseDTO
{
    public ITEM_TYPE itemType;
    public string assetName;

    public string AssetName { get { return assetName; } set { assetName = value; } }

    public ItemDTO() : base()
    {
        this.itemType = ITEM_TYPE.Basic;
        this.assetName = string.Empty;
    }
    public ItemDTO(int argId, string argTitle, ITEM_TYPE argItemType) : base(argId, argTitle)
    {
        this.itemType = argItemType;
        this.assetName = string.Empty;
    }
    public ItemDTO(ItemDTO argOther) : base(argOther)
    {
        this.itemType = argOther.itemType;
        this.assetName = argOther.assetName;
    }

    public virtual UnityEngine.Object GetAsset()
    {
        // Goes through the virtual GetAssetPath, so a subclass that overrides only the path
        // changes what is loaded.
        return Resources.Load(GetAssetPath());
    }

    /// <summary>
    /// The Resources path of the item's asset: its asset name.
    /// </summary>
    public virtual string GetAssetPath()
    {
        return this.assetName;
    }
}
