namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// Identifies the maps that a map component shows and that the designers offer for selection.
    /// </summary>
    public enum StiMapID
    {
        World,
        NorthAmerica,
        SouthAmerica,
        Europe,
        Asia,
        Oceania,
        AustraliaOceania,
        UnitedStates,
        UsaAlaska,
        UsaCanada,
        Germany,
        France,
        Italy,
        Spain,
        Belgium,
        Croatia,
        Turkey,
        GreatBritain,
        UnitedKingdom,
        NetherlandsEurope,
        Moscow
    }
}
