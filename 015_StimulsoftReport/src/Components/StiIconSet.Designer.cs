namespace Stimulsoft.Report.Components
{
    public enum StiIconSet
    {
        None = 0,

        Full = 1,

        ArrowsColored3 = 2,
        ArrowsColored4 = 3,
        ArrowsColored5 = 4,

        ArrowsGray3 = 5,
        ArrowsGray4 = 6,
        ArrowsGray5 = 7,

        Flags3 = 8,
        
        Latin4 = 9,

        Quarters5 = 10,
        QuartersGreen5 = 11,
        QuartersRed5 = 12,

        Ratings3 = 13,
        Ratings4 = 14,
        Ratings5 = 15,

        RedToBlack4 = 16,
        
        Signs3 = 17,
        
        Squares5 = 18,

        Stars3 = 19,
        Stars5 = 20,
        
        SymbolsCircled3 = 21,
        SymbolsUncircled3 = 22,

        TrafficLights4 = 23,
        TrafficLightsRimmed3 = 24,
        TrafficLightsUnrimmed3 = 25,

        Triangles3 = 26,

        QuartersGreenRed5 = 27
    }
}
