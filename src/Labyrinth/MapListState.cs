namespace Labyrinth
{
    /// <summary>
    /// Group id stored in each D_VariableValue, one per column of the character-event table the
    /// variable name was read from.
    /// </summary>
    public enum D_VariableValueSetState
    {
        DispVariable1 = 1,
        DispVariable2 = 2,
        CharaEvent = 3,
    }

    /// <summary>
    /// Cap on held items, the same 6 as the item slot ceiling in MaxItemSlotUpdata.
    /// </summary>
    public enum MapItemState
    {
        MaxItem = 6,
    }

    /// <summary>
    /// A skill type has levels 1 to 5, and each level is the record one id after the previous
    /// level, as the reward screen also assumes.
    /// </summary>
    public enum MapSkillState
    {
        Sklilllevel = 1,
        MaxSkillLevel = 5,
    }

    /// <summary>
    /// Item attack and defence bonus with no item held.
    /// </summary>
    public enum PlayerPulsPlsState
    {
        NoPulsPoint = 0,
    }

    /// <summary>
    /// Value of an item's special columns (antipoison, antichaos, antifood, atkcounttoap) and of
    /// the player's matching states when no item gives them.
    /// </summary>
    public enum PlayerSpItemState
    {
        ItemDoNothing = 0,
    }

    /// <summary>
    /// NoItem is an empty item list; HealNone and FoodNone are an item's heal and food columns
    /// when the item is not a potion or food (1 marks one).
    /// </summary>
    public enum PlayerItemState
    {
        NoItem = 0,
        HealNone = 0,
        FoodNone = 0,
    }

    /// <summary>
    /// Number before a floor's first room, so rooms are numbered from 1.
    /// </summary>
    public enum MapFloorRoomState
    {
        NextFloorRoom = 0,
    }
}
