namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// The role a node of a unit model plays once rigged.
    /// </summary>
    public enum eModelPartType
    {
        NONE,
        HULL,
        TURRET,
        GUN,
        WHEEL,
        MAIN_ROTOR,
        TAIL_ROTOR,
        CREW
    }
}
