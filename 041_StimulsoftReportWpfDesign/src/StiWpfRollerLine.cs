/*
 * Base for the designer rulers. It holds the page view and exposes the page, the designer, the
 * step and a scale factor, all derived from that page view. Every assignment of PageView rebuilds
 * the ruler through the abstract CreateRoller. Subclasses draw the ruler and move the highlight
 * band, selectedRectangle, in UpdateRollerPosition.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Windows;
using System.Windows.Shapes;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design;
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Context;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Button = Stimulsoft.Controls.Wpf.ControlsV3.StiButton;
using System.Windows.Forms;
using Stimulsoft.Report.Wpf.Designer;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public abstract class StiWpfRollerLine : System.Windows.Controls.UserControl, IStiThemeCustom
    {
        #region Fields.Protected
        /// <summary>
        /// The highlight band for the current selection; a subclass creates it in CreateRoller and
        /// repositions it later.
        /// </summary>
        internal Rectangle selectedRectangle;
        #endregion

        #region Fields
        private StiWpfPageViewControl pageView;
        #endregion

        #region Interface IStiThemeCustom
        public void ApplyCurrentTheme()
        {
            // A theme change only forces a redraw.
            this.InvalidateVisual();
        }
        #endregion

        #region Methods
        protected abstract void CreateRoller();

        public abstract void UpdateRollerPosition();

        /// <summary>
        /// Удаляет внутренние ресурсы, используемые в объекте.
        /// </summary>
        public void Dispose()
        {
            // The field is cleared directly rather than through PageView, so no rebuild runs.
            this.pageView = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Возвращает текущую страницу отчета.
        /// </summary>
        public StiPage Page
        {
            get
            {
                if (this.PageView == null) return null;
                return this.PageView.Page;
            }
        }

        public StiWpfPageViewControl PageView
        {
            get
            {
                return this.pageView;
            }
            set
            {
                this.pageView = value;
                // The ruler rebuilds on every assignment, even when the value is the same.
                this.CreateRoller();
            }
        }

        public StiWpfDesignerControl Designer
        {
            get
            {
                if (this.PageView != null) return this.PageView.Designer;
                return null;
            }
        }

        public double RollerStep
        {
            get
            {
                // RollerStep and Factor both need Page, so they are only valid once a page
                // resolves.
                return Page.Unit.RollerStep;
            }
        }

        public double Factor
        {
            get
            {
                // The factor is report zoom times unit factor. Forms are scaled further by 2.54 /
                // 0.96. Example: a factor of 10 becomes about 26.46 on a form.
                double factor = Page.Report.Info.Zoom * Page.Report.Unit.Factor;
                if (Page is Dialogs.StiForm)
                {
                    return factor * 2.54 / 0.96;
                }
                return factor;
            }
        }
        #endregion

        #region Ctor
        protected StiWpfRollerLine()
        {
            this.SnapsToDevicePixels = true;
            this.FocusVisualStyle = null;
        }
        #endregion
    }
}
