/*
 * Item type whose constructors fix the type to Consumable and whose asset path is just its asset
 * name.
 */
using System;

[Serializable]
public class ConsumableItem : ItemDTO
{
    public ConsumableItem() : base()
    {
        // Set new properties
        this.itemType = ITEM_TYPE.Consumable;
    }
    public ConsumableItem(int argId, string argTitle) : base(argId, argTitle, ITEM_TYPE.Consumable)
    {

    }
    public ConsumableItem(ConsumableItem argOther) : base(argOther)
    {

    }

    public override string GetAssetPath()
    {
        return string.Format("{0}", this.assetName);
    }
}
