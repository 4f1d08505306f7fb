/// <summary>
/// Use this file to store your global constants, enums, interfaces, etc.
/// Feel free to organize them into smaller files if it gets too long.
/// e.g., Constants.cs, Enums.cs, Interfaces.cs
/// </summary>

public enum ITEM_TYPE
{
    /// <summary>
    /// Saved enum fields keep their integer values, so add new members only at the end.
    /// </summary>
    Basic,
    Consumable,
    Equipable,
    Crops,
    GardenItems,
    Furniture,
    Walls,
    Floors,
}

public enum ITEM_RENDER_TYPE {
    Default,
    Skinned_Replace,
    Skinned_Separate
}

public enum GENDER
{
	Male,
	Female
}

public enum RACE
{
	Wafi,
	Human
}

public enum EQUIP_SLOT
{
    None,
    Head,
    Chest_Short,
    Chest_Long,
    Arms,
    Hands,
    Legs,
    Feet,
    Head_Item
}

/// <summary>
/// What a character must expose to be saved: colours, gender and equipment.
/// </summary>
public interface ICharacterSerialize
{
    CharacterColorer Colorer { get; }
    GENDER Gender { get; }
    CharacterEquipment Equipment { get; }
}
