#region Imports

using Stimulsoft.Base.Drawing;
using System.Drawing;

#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Ion palette with the same positional layout as the other ribbon themes: ten header colours,
    /// ten five-tone columns and ten footer status colours.
    /// </summary>
    public sealed class StiIonRibbonTheme : StiRibbonTheme
    {
        /// <summary>
        /// The style is offered under this name, so it must stay unique among the themes.
        /// </summary>
        public override string Name => "Ion";

        /// <summary>
        /// Each access returns a freshly built array. Positions 0-2 are background, text and
        /// border; HTab to HTab6 fill positions 3-9, so removing a line shifts every tab colour
        /// after it.
        /// </summary>
        public override Color[] HeaderColors =>
            [
                /*Background*/     StiColor.Get("#ffffff"),
                /*Text*/     	   StiColor.Get("#000000"),
                /*Border*/     	   StiColor.Get("#ebebeb"),
                /*HTab*/     	   StiColor.Get("#1e5155"),
                /*HTab1*/     	   StiColor.Get("#b01513"),
                /*HTab2*/     	   StiColor.Get("#ea6312"),
                /*HTab3*/     	   StiColor.Get("#e6b729"),
                /*HTab4*/     	   StiColor.Get("#6aac90"),
                /*HTab5*/     	   StiColor.Get("#54849a"),
                /*HTab6*/     	   StiColor.Get("#9e5e9b"),

            ];

        /// <summary>
        /// Shared grey ramp, lightest first. The five comment labels match the indexes 0-4 that a
        /// caller reads.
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
        /// The percent labels follow from the hex bytes. For example, 0x59 is 89 of 255, about 35%
        /// brightness, which is the 65% black given in the label.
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
        /// From here on each column holds two tints, a mid tone and two deep shades of one hue.
        /// Indexes 0-2 are light and 3-4 are dark, so the step between index 2 and index 3 is much
        /// larger than the others.
        /// </summary>
        public override Color[] Column4Colors =>
            [
                /*Status Column 0-Empty(Light Blue)*/     StiColor.Get("#c4e7ea"),
                /*Status Column 1-Empty(Light Blue)*/     StiColor.Get("#8ad0d5"),
                /*Status Column 2-Empty(Light Blue)*/     StiColor.Get("#4fb8c1"),
                /*Status Column 3-Empty(Light Blue)*/     StiColor.Get("#163c3f"),
                /*Status Column 4-Empty(Light Blue)*/     StiColor.Get("#0e282a"),

            ];

        public override Color[] Column5Colors =>
            [
                /*Status Column 0-Empty(Light Red)*/     StiColor.Get("#f8c6c6"),
                /*Status Column 1-Empty(Light Red)*/     StiColor.Get("#f28e8d"),
                /*Status Column 2-Empty(Light Red)*/     StiColor.Get("#ec5654"),
                /*Status Column 3-Empty(Light Red)*/     StiColor.Get("#840f0e"),
                /*Status Column 4-Empty(Light Red)*/     StiColor.Get("#580a09"),
            ];

        public override Color[] Column6Colors =>
            [
                /*Status Column 0-Empty(Orange)*/     StiColor.Get("#fbdfcf"),
                /*Status Column 1-Empty(Orange)*/     StiColor.Get("#f7c09f"),
                /*Status Column 2-Empty(Orange)*/     StiColor.Get("#f3a16f"),
                /*Status Column 3-Empty(Orange)*/     StiColor.Get("#af4a0d"),
                /*Status Column 4-Empty(Orange)*/     StiColor.Get("#753108"),
            ];

        public override Color[] Column7Colors =>
            [
                /*Status Column 0-Empty(Yellow)*/   StiColor.Get("#f9f0d4"),
                /*Status Column 1-Empty(Yellow)*/   StiColor.Get("#f4e2a9"),
                /*Status Column 2-Empty(Yellow)*/   StiColor.Get("#f0d37e"),
                /*Status Column 3-Empty(Yellow)*/   StiColor.Get("#b58e15"),
                /*Status Column 4-Empty(Yellow)*/   StiColor.Get("#795e0e"),
            ];

        public override Color[] Column8Colors =>
            [
                /*Status Column 0-Empty(Light Green)*/     StiColor.Get("#e1eee8"),
                /*Status Column 1-Empty(Light Green)*/     StiColor.Get("#c3ddd2"),
                /*Status Column 2-Empty(Light Green)*/     StiColor.Get("#a5cdbc"),
                /*Status Column 3-Empty(Light Green)*/     StiColor.Get("#4a856c"),
                /*Status Column 4-Empty(Light Green)*/     StiColor.Get("#315948"),
            ];

        public override Color[] Column9Colors =>
            [
                /*Status Column 0-Empty(Light Blue)*/     StiColor.Get("#dbe6eb"),
                /*Status Column 1-Empty(Light Blue)*/     StiColor.Get("#b8ced8"),
                /*Status Column 2-Empty(Light Blue)*/     StiColor.Get("#95b6c5"),
                /*Status Column 3-Empty(Light Blue)*/     StiColor.Get("#3f6373"),
                /*Status Column 4-Empty(Light Blue)*/     StiColor.Get("#29424d"),
            ];

        public override Color[] Column10Colors =>
            [
                /*Status Column 0-Empty(Pink)*/     StiColor.Get("#ebdeeb"),
                /*Status Column 1-Empty(Pink)*/     StiColor.Get("#d8bed7"),
                /*Status Column 2-Empty(Pink)*/     StiColor.Get("#c59dc3"),
                /*Status Column 3-Empty(Pink)*/     StiColor.Get("#764674"),
                /*Status Column 4-Empty(Pink)*/     StiColor.Get("#4f2f4d"),
            ];

        /// <summary>
        /// Footer status colours. The order is the contract: index 0 is Match and index 1 is No
        /// Match, and the other themes use the same values at the same positions.
        /// </summary>
        public override Color[] FooterColors =>
            [
                /*Match*/     StiColor.Get("#c00000"),
                /*No Match*/  StiColor.Get("#ff0000"),
                /*Thic.Yellow*/  StiColor.Get("#ffc000"),
                /*Thic.Grane*/ StiColor.Get("#ffff00"),
                /*Green.50*/   StiColor.Get("#92d050"),
                /*Green*/      StiColor.Get("#00b050"),
                /*Cyan.50*/    StiColor.Get("#00b0f0"),
                /*Cyan*/       StiColor.Get("#0070c0"),
                /*Blue*/       StiColor.Get("#002060"),
                /*Viol.Blue*/  StiColor.Get("#7030a0"),
            ];
    }
}
