/*
 * Item worn in an equipment slot, carrying race, gender, its slot and the slots it clears; these
 * together pick its resource path.
 */
using System;
using UnityEngine;

[Serializable]
public class EquipableItem : ItemDTO
{
    public RACE race;
    public GENDER gender;
    public EQUIP_SLOT equipSlot;
    public EQUIP_SLOT[] incompatibleSlots;

    public EquipableItem() : base()
    {
        // Set new properties
        this.equipSlot = EQUIP_SLOT.None;
        // Starts empty so callers can iterate without a null check; the argument constructor
        // leaves this field null.
        this.incompatibleSlots = new EQUIP_SLOT[0];
        this.race = RACE.Human;
        this.gender = GENDER.Male;
        this.itemType = ITEM_TYPE.Equipable;
    }
    public EquipableItem(int argId, string argTitle, EQUIP_SLOT argEquipSlot, RACE race, GENDER argGender) : base(argId, argTitle, ITEM_TYPE.Equipable)
    {
        this.equipSlot = argEquipSlot;
        this.race = race;
        this.gender = argGender;
    }
    public EquipableItem(EquipableItem argOther) : base(argOther)
    {
        this.equipSlot = argOther.equipSlot;
        this.race = argOther.race;
        this.gender = argOther.gender;
        // Copies the array reference, so both items share one array.
        this.incompatibleSlots = argOther.incompatibleSlots;
    }

    public override UnityEngine.Object GetAsset()
    {
        return Resources.Load(GetAssetPath());
    }

    public override string GetAssetPath()
    {
        // The enums are cast to ints to index the CharacterUtils tables, so each value must be a
        // valid index there. The result is the race folder, gender folder and slot folder, then
        // the race and gender terms joined by an underscore to the base path.
        int race = (int)this.race;
        int gender = (int)this.gender;

        string raceDir = CharacterUtils.raceToName[race];
        string genderDir = CharacterUtils.genderToName[gender];
        string raceTerm = CharacterUtils.raceTerm[race];
        string genderTerm = CharacterUtils.genderTerm[gender];
        string equipSlotDir = ItemDatabase.equipSlotToDirName[this.equipSlot];

        return string.Format("{0}/{1}/{2}/{3}{4}_{5}", raceDir, genderDir, equipSlotDir, raceTerm, genderTerm, base.GetAssetPath());
    }

    public override string ToString()
    {
        return string.Format("[EquipableItem: {0}, Race: {1}, Gender: {2}, EquipSlot: {3}", base.ToString(), race.ToString(), gender.ToString(), equipSlot.ToString());
    }
}
