#region Imports

using Stimulsoft.Base.Drawing;
using System.Drawing;

#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Mesh palette in the shared positional layout: ten header colours, ten five-tone columns and
    /// ten footer status colours.
    /// </summary>
    public sealed class StiMeshRibbonTheme : StiRibbonTheme
    {
        /// <summary>
        /// The style is listed under this name, so it must stay unique among the themes.
        /// </summary>
        public override string Name => "Mesh";

        /// <summary>
        /// Built anew on every read. Positions 0-2 are background, text and border; positions 3-9
        /// are tab hues that move from a dark slate through greys and yellows to orange.
        /// </summary>
        public override Color[] HeaderColors =>
            [
                /*Background*/     StiColor.Get("#ffffff"),
                /*Text*/     	   StiColor.Get("#000000"),
                /*Border*/     	   StiColor.Get("#ebebeb"),
                /*HTab*/     	   StiColor.Get("#363d46"),
                /*HTab1*/     	   StiColor.Get("#6f6f6f"),
                /*HTab2*/     	   StiColor.Get("#bfbfa5"),
                /*HTab3*/     	   StiColor.Get("#dcd084"),
                /*HTab4*/     	   StiColor.Get("#e7bf5f"),
                /*HTab5*/     	   StiColor.Get("#e9a039"),
                /*HTab6*/     	   StiColor.Get("#cf7133"),
            ];

        /// <summary>
        /// Grey ramp that is the same in all four themes, so changes here should be mirrored in the
        /// others.
        /// </summary>
        public override Color[] Column1Colors =>
            [
                /*Status Column 0 (diff. values)*/     StiColor.Get("#f2f2f2"),
                /*Status Column 1 (diff. values)*/     StiColor.Get("#d8d8d8"),
                /*Status Column 2 (diff. values)*/     StiColor.Get("#bfbfbf"),
                /*Status Column 3 (diff. values)*/     StiColor.Get("#a5a5a5"),
                /*Status Column 4 (diff. values)*/     StiColor.Get("#7f7f7f"),
            ];

        /// <summary>
        /// Dark ramp shared with the other themes. The percent labels follow from the bytes, for
        /// example 0x3f is 63 of 255, about 25% brightness, which is the 75% black in the label.
        /// </summary>
        public override Color[] Column2Colors =>
            [
                /*Status Column 0 (50% Black)*/    StiColor.Get("#7f7f7f"),
                /*Status Column 1 (65% Black)*/     StiColor.Get("#595959"),
                /*Status Column 2 (75% Black)*/     StiColor.Get("#3f3f3f"),
                /*Status Column 3 (85% Black)*/     StiColor.Get("#262626"),
                /*Status Column 4 (95% Black)*/     StiColor.Get("#0c0c0c"),
            ];

        public override Color[] Column3Colors =>
            [
                /*Status Column 0*/     StiColor.Get("#d3d3d3"),
                /*Status Column 1*/     StiColor.Get("#b0b0b0"),
                /*Status Column 2*/     StiColor.Get("#757575"),
                /*Status Column 3*/     StiColor.Get("#3a3a3a"),
                /*Status Column 4*/     StiColor.Get("#171717"),
            ];

        /// <summary>
        /// Columns 4-10 each spread one hue over five tones with the lightest first. Indexes 3-4
        /// are the deep shades.
        /// </summary>
        public override Color[] Column4Colors =>
            [
                /*Status Column 0-Empty(Light Blue)*/     StiColor.Get("#d3d7dd"),
                /*Status Column 1-Empty(Light Blue)*/     StiColor.Get("#a7b0bb"),
                /*Status Column 2-Empty(Light Blue)*/     StiColor.Get("#7c899a"),
                /*Status Column 3-Empty(Light Blue)*/     StiColor.Get("#282d34"),
                /*Status Column 4-Empty(Light Blue)*/     StiColor.Get("#1b1e23"),
            ];

        public override Color[] Column5Colors =>
            [
                /*Status Column 0-Empty(Red)*/     StiColor.Get("#e2e2e2"),
                /*Status Column 1-Empty(Red)*/     StiColor.Get("#c5c5c5"),
                /*Status Column 2-Empty(Red)*/     StiColor.Get("#a8a8a8"),
                /*Status Column 3-Empty(Red)*/     StiColor.Get("#535353"),
                /*Status Column 4-Empty(Red)*/     StiColor.Get("#373737"),
            ];

        public override Color[] Column6Colors =>
            [
                /*Status Column 0-Empty(Yellow)*/     StiColor.Get("#f2f2ed"),
                /*Status Column 1-Empty(Yellow)*/     StiColor.Get("#e5e5db"),
                /*Status Column 2-Empty(Yellow)*/     StiColor.Get("#d8d8c9"),
                /*Status Column 3-Empty(Yellow)*/     StiColor.Get("#9a9a70"),
                /*Status Column 4-Empty(Yellow)*/     StiColor.Get("#686849"),
            ];

        public override Color[] Column7Colors =>
            [
                /*Status Column 0-Empty(Orange)*/     StiColor.Get("#f8f5e6"),
                /*Status Column 1-Empty(Orange)*/     StiColor.Get("#f1eccd"),
                /*Status Column 2-Empty(Orange)*/     StiColor.Get("#eae2b5"),
                /*Status Column 3-Empty(Orange)*/     StiColor.Get("#c8b53f"),
                /*Status Column 4-Empty(Orange)*/     StiColor.Get("#897b26"),
            ];

        public override Color[] Column8Colors =>
            [
                /*Status Column 0-Empty(Dark Orange)*/     StiColor.Get("#faf2df"),
                /*Status Column 1-Empty(Dark Orange)*/     StiColor.Get("#f5e5bf"),
                /*Status Column 2-Empty(Dark Orange)*/     StiColor.Get("#f0d89f"),
                /*Status Column 3-Empty(Dark Orange)*/     StiColor.Get("#d49f1f"),
                /*Status Column 4-Empty(Dark Orange)*/     StiColor.Get("#8d6a15"),
            ];

        public override Color[] Column9Colors =>
            [
                /*Status Column 0-Empty(Brown)*/     StiColor.Get("#faecd7"),
                /*Status Column 1-Empty(Brown)*/     StiColor.Get("#f6d9af"),
                /*Status Column 2-Empty(Brown)*/     StiColor.Get("#f1c688"),
                /*Status Column 3-Empty(Brown)*/     StiColor.Get("#c37b15"),
                /*Status Column 4-Empty(Brown)*/     StiColor.Get("#82520e"),
            ];

        public override Color[] Column10Colors =>
            [
                /*Status Column 0-Empty(Red-Brown)*/     StiColor.Get("#f5e2d6"),
                /*Status Column 1-Empty(Red-Brown)*/     StiColor.Get("#ebc6ad"),
                /*Status Column 2-Empty(Red-Brown)*/     StiColor.Get("#e2a984"),
                /*Status Column 3-Empty(Red-Brown)*/     StiColor.Get("#9c5424"),
                /*Status Column 4-Empty(Red-Brown)*/     StiColor.Get("#683818"),
            ];

        /// <summary>
        /// Footer status colours, kept at the same indexes and values as in the Main Event theme,
        /// including the eight-digit entries at positions 1-3.
        /// </summary>
        public override Color[] FooterColors =>
            [
                /*Match*/     StiColor.Get("#c00000"),
                /*No Match*/  StiColor.Get("#ffff0000"),
                /*Thic.Yellow*/  StiColor.Get("#ffffc000"),
                /*Thic.Grane*/    StiColor.Get("#ffffff00"),
                /*Green.50*/    StiColor.Get("#92d050"),
                /*Green*/       StiColor.Get("#00b050"),
                /*Cyan.50*/     StiColor.Get("#00b0f0"),
                /*Cyan*/        StiColor.Get("#0070c0"),
                /*Blue*/        StiColor.Get("#002060"),
                /*Viol.Blue*/   StiColor.Get("#7030a0"),
            ];
    }
}
