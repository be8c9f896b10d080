using System.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// A built-in table style (one a StiElementStyleIdent): the backs of the header, data and footer rows and the
    /// grid color of that style. A table holds it as its TableStyleFX, which gives the table's cells its colors.
    /// </summary>
    public class StiTableStyleFX : Stimulsoft.Report.StiTableStyle
    {
        #region Properties
        private StiElementStyleIdent styleId = StiElementStyleIdent.Blue;
        [StiSerializable]
        public StiElementStyleIdent StyleId
        {
            get
            {
                return styleId;
            }
            set
            {
                styleId = value;
                switch (value)
                {
                    case StiElementStyleIdent.Office2013:
                        HeaderColor = Color.FromArgb(43, 87, 154);
                        FooterColor = Color.FromArgb(43, 87, 154);
                        DataColor = Color.White;
                        GridColor = Color.FromArgb(171, 171, 171);
                        break;

                    case StiElementStyleIdent.Dark:
                        HeaderColor = Color.FromArgb(30, 30, 30);
                        FooterColor = Color.FromArgb(30, 30, 30);
                        DataColor = Color.FromArgb(51, 51, 51);
                        GridColor = Color.FromArgb(90, 90, 90);
                        break;

                    default:
                        HeaderColor = Color.FromArgb(68, 114, 196);
                        FooterColor = Color.FromArgb(68, 114, 196);
                        DataColor = Color.White;
                        GridColor = Color.FromArgb(142, 169, 219);
                        break;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gives the table this style (a copy) in place of a table style of the report by name.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var table = component as StiTable;
            if (table == null) return;

            table.ComponentStyle = string.Empty;
            table.TableStyleFX = (StiTableStyleFX)Clone();
        }

        /// <summary>
        /// Colors the table's cells: the header, data and footer backs and the grid.
        /// </summary>
        internal void ApplyColors(StiTable table)
        {
            base.SetStyleToComponent(table);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? StyleId.ToString() : Name;
        }
        #endregion

        #region this
        public StiTableStyleFX() : this(StiElementStyleIdent.Blue)
        {
        }

        public StiTableStyleFX(StiElementStyleIdent styleId)
        {
            this.StyleId = styleId;
        }
        #endregion
    }
}
