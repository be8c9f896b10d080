using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// A built-in map style (one a StiMapStyleIdent): its colors are those of the ident; a map takes it by its
    /// MapStyle, the dashboards' region map elements by its StyleIdent.
    /// </summary>
    public class StiMapStyleFX : StiMapStyle
    {
        #region Properties
        public StiMapStyleIdent StyleId { get; }

        /// <summary>
        /// The style of the dashboards' elements that this style stands for (Custom where none does).
        /// </summary>
        public StiElementStyleIdent StyleIdent
        {
            get
            {
                switch (StyleId)
                {
                    case StiMapStyleIdent.Style25: return StiElementStyleIdent.Blue;
                    case StiMapStyleIdent.Style26: return StiElementStyleIdent.Office2013;
                    case StiMapStyleIdent.Style27: return StiElementStyleIdent.Dark;
                    case StiMapStyleIdent.Style28: return StiElementStyleIdent.Black;
                    case StiMapStyleIdent.Style29: return StiElementStyleIdent.AliceBlue;
                    case StiMapStyleIdent.Style30: return StiElementStyleIdent.DarkTurquoise;
                    case StiMapStyleIdent.Style31: return StiElementStyleIdent.DarkTransparent;
                    case StiMapStyleIdent.Style32: return StiElementStyleIdent.VividWithShadows;
                    case StiMapStyleIdent.Style33: return StiElementStyleIdent.Office2013DarkBlue;
                    default: return StiElementStyleIdent.Custom;
                }
            }
        }

        /// <summary>
        /// Whether the dashboards' region map elements offer this style.
        /// </summary>
        public bool AllowDashboard => StyleIdent != StiElementStyleIdent.Custom;

        public string LocalizeName => StiLocalization.Get("Chart", StyleId.ToString());

        public bool ServiceEnabled { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Gives the map this style: its MapStyle, and no style of the report by name.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var map = component as StiMap;
            if (map == null) return;

            map.ComponentStyle = null;
            map.CustomStyleName = null;
            map.MapStyle = StyleId;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? LocalizeName : Name;
        }
        #endregion

        #region this
        public StiMapStyleFX() : this(StiMapStyleIdent.Style25)
        {
        }

        public StiMapStyleFX(StiMapStyleIdent styleId)
        {
            this.StyleId = styleId;

            switch (StyleIdent)
            {
                case StiElementStyleIdent.Dark:
                case StiElementStyleIdent.Black:
                case StiElementStyleIdent.DarkTurquoise:
                case StiElementStyleIdent.DarkTransparent:
                case StiElementStyleIdent.Office2013DarkBlue:
                    BackColor = styleId == StiMapStyleIdent.Style31 ? Color.Transparent
                        : styleId == StiMapStyleIdent.Style28 ? Color.Black
                        : styleId == StiMapStyleIdent.Style30 ? Color.FromArgb(35, 90, 100)
                        : styleId == StiMapStyleIdent.Style33 ? Color.FromArgb(31, 56, 100)
                        : Color.FromArgb(51, 51, 51);
                    ForeColor = Color.FromArgb(230, 230, 230);
                    LabelForeground = Color.FromArgb(230, 230, 230);
                    BorderColor = Color.FromArgb(90, 90, 90);
                    DefaultColor = Color.FromArgb(90, 90, 90);
                    IndividualColor = Color.FromArgb(255, 163, 72);
                    Colors = new[]
                    {
                        Color.FromArgb(255, 163, 72), Color.FromArgb(0, 176, 208), Color.FromArgb(112, 173, 71),
                        Color.FromArgb(255, 217, 102), Color.FromArgb(158, 72, 14), Color.FromArgb(165, 165, 165)
                    };
                    break;

                case StiElementStyleIdent.Office2013:
                    IndividualColor = Color.FromArgb(43, 87, 154);
                    Colors = new[]
                    {
                        Color.FromArgb(43, 87, 154), Color.FromArgb(210, 71, 38), Color.FromArgb(0, 138, 0),
                        Color.FromArgb(255, 196, 13), Color.FromArgb(100, 118, 135), Color.FromArgb(130, 90, 44)
                    };
                    break;

                case StiElementStyleIdent.AliceBlue:
                    BackColor = Color.AliceBlue;
                    BorderColor = Color.AliceBlue;
                    break;
            }
        }
        #endregion
    }
}
