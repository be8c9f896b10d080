#region Imports

using Stimulsoft.Base.Drawing;
using System.Drawing;

#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Main Event palette, laid out the same way as the other ribbon themes. Only the border and
    /// the hues differ; the footer statuses and the first two columns are shared.
    /// </summary>
    public sealed class StiMainEventRibbonTheme : StiRibbonTheme
    {
        /// <summary>
        /// The style is listed under this name, so keep it unique among the themes.
        /// </summary>
        public override string Name => "Main Event";

        /// <summary>
        /// Ten header entries, with background, text and border first. This border, 0xc8, is darker
        /// than the 0xeb used by the other themes. Tabs fill positions 3-9.
        /// </summary>
        public override Color[] HeaderColors =>
            [
                /*Background*/     StiColor.Get("#ffffff"),
                /*Text*/     	   StiColor.Get("#000000"),
                /*Border*/     	   StiColor.Get("#c8c8c8"),
                /*HTab*/     	   StiColor.Get("#424242"),
                /*HTab1*/     	   StiColor.Get("#b80e0f"),
                /*HTab2*/     	   StiColor.Get("#a6987d"),
                /*HTab3*/     	   StiColor.Get("#7f9a71"),
                /*HTab4*/     	   StiColor.Get("#64969f"),
                /*HTab5*/     	   StiColor.Get("#9b75b2"),
                /*HTab6*/     	   StiColor.Get("#80737a"),
            ];

        public override Color[] Column1Colors =>
            [
                /*Status Column 0 (diff. values)*/     StiColor.Get("#f2f2f2"),
                /*Status Column 1 (diff. values)*/     StiColor.Get("#d8d8d8"),
                /*Status Column 2 (diff. values)*/     StiColor.Get("#bfbfbf"),
                /*Status Column 3 (diff. values)*/     StiColor.Get("#a5a5a5"),
                /*Status Column 4 (diff. values)*/     StiColor.Get("#7f7f7f"),
            ];

        public override Color[] Column2Colors =>
            [
                /*Status Column 0 (50% Black)*/    StiColor.Get("#7f7f7f"),
                /*Status Column 1 (65% Black)*/     StiColor.Get("#595959"),
                /*Status Column 2 (75% Black)*/     StiColor.Get("#3f3f3f"),
                /*Status Column 3 (85% Black)*/     StiColor.Get("#262626"),
                /*Status Column 4 (95% Black)*/     StiColor.Get("#0c0c0c"),
            ];

        /// <summary>
        /// Unlike the plain grey third column in the other themes, this ramp starts near white and
        /// keeps three light steps before it drops to the two darker greys.
        /// </summary>
        public override Color[] Column3Colors =>
            [
                /*Status Column 0 (Near White)*/     StiColor.Get("#f4f4f4"),
                /*Status Column 1 (Very Near Light Gray)*/     StiColor.Get("#e9e9e9"),
                /*Status Column 2 (Near Light Gray)*/     StiColor.Get("#dedede"),
                /*Status Column 3 (Near Gray)*/     StiColor.Get("#969696"),
                /*Status Column 4 (Near Dark Gray )*/     StiColor.Get("#646464"),
            ];

        /// <summary>
        /// Columns 4-10 follow the header tabs HTab to HTab6, each as a five-tone ramp from light
        /// to dark.
        /// </summary>
        public override Color[] Column4Colors =>
            [
                /*Status Column 0-Empty(Light Gray)*/     StiColor.Get("#d9d9d9"),
                /*Status Column 1-Empty(Light Gray)*/     StiColor.Get("#b3b3b3"),
                /*Status Column 2-Empty(Light Gray)*/     StiColor.Get("#8d8d8d"),
                /*Status Column 3-Empty(Light Gray)*/     StiColor.Get("#313131"),
                /*Status Column 4-Empty(Light Gray)*/     StiColor.Get("#212121"),
            ];

        public override Color[] Column5Colors =>
            [
                /*Status Column 0-Empty(Light Red)*/     StiColor.Get("#fac5c5"),
                /*Status Column 1-Empty(Light Red)*/     StiColor.Get("#f68b8b"),
                /*Status Column 2-Empty(Light Red)*/     StiColor.Get("#f15151"),
                /*Status Column 3-Empty(Light Red)*/     StiColor.Get("#890a0b"),
                /*Status Column 4-Empty(Light Red)*/     StiColor.Get("#5c0607"),
            ];

        public override Color[] Column6Colors =>
            [
                /*Status Column 0-Empty(Light Tan)*/     StiColor.Get("#edeae4"),
                /*Status Column 1-Empty(Light Tan)*/     StiColor.Get("#dbd5cb"),
                /*Status Column 2-Empty(Light Tan)*/     StiColor.Get("#c9c1b1"),
                /*Status Column 3-Empty(Light Tan)*/     StiColor.Get("#817358"),
                /*Status Column 4-Empty(Light Tan)*/     StiColor.Get("#564d3b"),
            ];

        public override Color[] Column7Colors =>
            [
                /*Status Column 0-Empty(Light Green)*/   StiColor.Get("#e5eae2"),
                /*Status Column 1-Empty(Light Green)*/   StiColor.Get("#cbd6c6"),
                /*Status Column 2-Empty(Light Green)*/   StiColor.Get("#b2c2a9"),
                /*Status Column 3-Empty(Light Green)*/   StiColor.Get("#5e7553"),
                /*Status Column 4-Empty(Light Green)*/   StiColor.Get("#3f4e37"),
            ];

        public override Color[] Column8Colors =>
            [
                /*Status Column 0-Empty(Light Blue-Gray)*/     StiColor.Get("#e0eaeb"),
                /*Status Column 1-Empty(Light Blue-Gray)*/     StiColor.Get("#c1d5d8"),
                /*Status Column 2-Empty(Light Blue-Gray)*/     StiColor.Get("#a1c0c5"),
                /*Status Column 3-Empty(Light Blue-Gray)*/     StiColor.Get("#4a7077"),
                /*Status Column 4-Empty(Light Blue-Gray)*/     StiColor.Get("#314b4f"),
            ];

        public override Color[] Column9Colors =>
            [
                /*Status Column 0-Empty(Light Pink)*/     StiColor.Get("#ebe3ef"),
                /*Status Column 1-Empty(Light Pink)*/     StiColor.Get("#d7c7e0"),
                /*Status Column 2-Empty(Light Pink)*/     StiColor.Get("#c3acd0"),
                /*Status Column 3-Empty(Light Pink)*/     StiColor.Get("#764f8e"),
                /*Status Column 4-Empty(Light Pink)*/     StiColor.Get("#4e345e"),
            ];

        public override Color[] Column10Colors =>
            [
                /*Status Column 0-Empty(Light Brown)*/     StiColor.Get("#e5e2e4"),
                /*Status Column 1-Empty(Light Brown)*/     StiColor.Get("#ccc6c9"),
                /*Status Column 2-Empty(Light Brown)*/     StiColor.Get("#b3aaaf"),
                /*Status Column 3-Empty(Light Brown)*/     StiColor.Get("#60565b"),
                /*Status Column 4-Empty(Light Brown)*/     StiColor.Get("#40393d"),
            ];

        /// <summary>
        /// Status colours by position. Entries 1-3 are written as eight hex digits, while every
        /// other colour in these themes uses six; both forms are passed to the same StiColor.Get
        /// call.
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
