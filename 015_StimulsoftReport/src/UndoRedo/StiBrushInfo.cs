/*
 * Translates between live brushes and plain brush snapshots in both directions. ConvertTo tests
 * the brush against the solid, gradient, hatch, glare, glass and empty brush types in turn, and
 * copies that type's settings into a new matching info object. ConvertFrom does the reverse,
 * building a new brush from an info object. StiBorderInfo uses ConvertFrom to rebuild its shadow
 * brush. Both directions return null when no case matches.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public abstract class StiBrushInfo
    {
        #region Methods
        /// <summary>
        /// Each case uses an as-cast and returns at once, so only the first matching type is
        /// copied. The result is always a new info object, and colors, being structs, are copied by
        /// value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static StiBrushInfo ConvertTo(StiBrush brush)
        {
            StiSolidBrush solidBrush = brush as StiSolidBrush;
            if (solidBrush != null)
            {
                StiSolidBrushInfo info11 = new StiSolidBrushInfo();
                info11.Color = solidBrush.Color;
                return info11;
            }

            StiGradientBrush gradientBrush = brush as StiGradientBrush;
            if (gradientBrush != null)
            {
                StiGradientBrushInfo info21 = new StiGradientBrushInfo();
                info21.Angle = gradientBrush.Angle;
                info21.StartColor = gradientBrush.StartColor;
                info21.EndColor = gradientBrush.EndColor;
                return info21;
            }

            StiHatchBrush hatchBrush = brush as StiHatchBrush;
            if (hatchBrush != null)
            {
                StiHatchBrushInfo info31 = new StiHatchBrushInfo();
                info31.BackColor = hatchBrush.BackColor;
                info31.ForeColor = hatchBrush.ForeColor;
                info31.Style = hatchBrush.Style;
                return info31;
            }

            StiGlareBrush glareBrush = brush as StiGlareBrush;
            if (glareBrush != null)
            {
                StiGlareBrushInfo info41 = new StiGlareBrushInfo();
                info41.Angle = glareBrush.Angle;
                info41.EndColor = glareBrush.EndColor;
                info41.Focus = glareBrush.Focus;
                info41.Scale = glareBrush.Scale;
                info41.StartColor = ((Stimulsoft.Base.Drawing.StiGlareBrush)(brush)).StartColor;
                return info41;
            }

            StiGlassBrush glassBrush = brush as StiGlassBrush;
            if (glassBrush != null)
            {
                StiGlassBrushInfo info42 = new StiGlassBrushInfo();
                info42.Blend = glassBrush.Blend;
                info42.Color = glassBrush.Color;
                info42.DrawHatch = glassBrush.DrawHatch;
                return info42;
            }

            // An empty brush has no settings to copy, so it maps to the field-less
            // StiEmptyBrushInfo.
            if (brush is StiEmptyBrush)
                return new StiEmptyBrushInfo();

            // Null input, or a brush of any other type, fails every test and yields null.
            return null;
        }

        /// <summary>
        /// Builds a new brush with its default constructor and then sets each property, so the
        /// returned brush holds no reference to the info object. Each info class shown derives
        /// straight from StiBrushInfo, so no two cases can match the same object, and the order of
        /// the tests does not change the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static StiBrush ConvertFrom(StiBrushInfo brush)
        {
            StiHatchBrushInfo hatchBrushInfo = brush as StiHatchBrushInfo;
            if (hatchBrushInfo != null)
            {
                StiHatchBrush hatchBrush = new StiHatchBrush();
                hatchBrush.BackColor= hatchBrushInfo.BackColor;
                hatchBrush.ForeColor= hatchBrushInfo.ForeColor;
                hatchBrush.Style = hatchBrushInfo.Style;
                return hatchBrush;
            }

            StiGlareBrushInfo glareBrushInfo = brush as StiGlareBrushInfo;
            // After an as-cast this is-test is just a null check: it is false when brush is null
            // or is not a glare info.
            if (glareBrushInfo is StiGlareBrushInfo)
            {
                StiGlareBrush glareBrush = new StiGlareBrush();
                glareBrush.Angle = glareBrushInfo.Angle;
                glareBrush.EndColor = glareBrushInfo.EndColor;
                glareBrush.Focus = glareBrushInfo.Focus;
                glareBrush.Scale = glareBrushInfo.Scale;
                glareBrush.StartColor = glareBrushInfo.StartColor;
                return glareBrush;
            }

            // StiEmptyBrushInfo carries no fields, so a fresh StiEmptyBrush is all that is needed.
            if (brush is StiEmptyBrushInfo)
                return new StiEmptyBrush();

            StiSolidBrushInfo solidBrushInfo = brush as StiSolidBrushInfo;
            if (solidBrushInfo != null)
            {
                StiSolidBrush solidBrush = new StiSolidBrush();
                solidBrush.Color = solidBrushInfo.Color;
                return solidBrush;
            }

            StiGradientBrushInfo gradientBrushInfo = brush as StiGradientBrushInfo;
            if (gradientBrushInfo != null)
            {
                StiGradientBrush gradientBrush = new StiGradientBrush();
                gradientBrush.Angle = gradientBrushInfo.Angle;
                gradientBrush.StartColor = gradientBrushInfo.StartColor;
                gradientBrush.EndColor = gradientBrushInfo.EndColor;
                return gradientBrush;
            }

            StiGlassBrushInfo glassBrushInfo = brush as StiGlassBrushInfo;
            if (glassBrushInfo != null)
            {
                StiGlassBrush glassBrush = new StiGlassBrush();
                glassBrush.Blend = glassBrushInfo.Blend;
                glassBrush.Color = glassBrushInfo.Color;
                glassBrush.DrawHatch = glassBrushInfo.DrawHatch;
                return glassBrush;
            }
            
            // Null, or an info type not listed above, gives null, and StiBorderInfo.ConvertFrom
            // passes that on as the shadow brush.
            return null;
        }
        #endregion

        /// <summary>
        /// Runs LicenseManager.Validate once for this type, before first use. If it throws, the
        /// type fails to initialize and neither conversion can run.
        /// </summary>
        static StiBrushInfo()
        {
            LicenseManager.Validate(typeof(StiBrushInfo));
        }
    }
}
