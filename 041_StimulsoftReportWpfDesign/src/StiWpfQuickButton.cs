/*
 * Adapts the base quick button to WPF. The bitmap Image properties are sealed to return null, and
 * the WinForms OnClick overload is sealed as a no-op. Subclasses must draw through a
 * DrawingContext and handle clicks through the overload that takes a WPF Point.
 */
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.QuickButtons;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    public abstract class StiWpfQuickButton : StiQuickButton
    {
        #region Properties
        public sealed override Image Image
        {
            get
            {
                return null;
            }
        }

        public sealed override Image SelectedImage
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Methods
        public abstract void DrawWpfImage(DrawingContext dc, double x, double y);

        public abstract void DrawWpfSelectedImage(DrawingContext dc, double x, double y);

        /// <summary>
        /// Empty and sealed, so a WinForms-style click never reaches subclass code.
        /// </summary>
        public sealed override void OnClick(Control control, System.Drawing.Point pos, StiComponent component, IStiDesignerBase designer)
        {
        }

        public abstract void OnClick(System.Windows.Point pos, StiComponent component, IStiDesignerBase designer);
        #endregion
    }
}
