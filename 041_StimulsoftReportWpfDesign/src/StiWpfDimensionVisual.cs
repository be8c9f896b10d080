/*
 * Base for the dimension markers: holds the page view they read margins from and the title they
 * draw, and returns 0.3 for both the show and hide durations.
 */
using System.Windows;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Painters;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class StiWpfDimensionVisual : StiWpfSelectionObjectVisual
    {
        #region Fields
        /// <summary>
        /// Subclasses draw nothing while this is null, so it must be set before the marker is
        /// rendered.
        /// </summary>
        public StiWpfPageViewControl PageView;
        #endregion

        #region Properties
        private string title = string.Empty;
        public string Title
        { 
            get
            {
                return title;
            }
            set
            {
                // A redraw is requested only when the text actually changes; assigning the same
                // title again skips the invalidation.
                if (title != value)
                {
                    title = value;
                    InvalidateVisual();
                }
            }
        }
        #endregion

        #region Properties.override
        public override double HideDuration
        {
            get
            {
                return 0.3;
            }
        }

        public override double ShowDuration
        {
            get
            {
                return 0.3;
            }
        }

        #endregion
    }
}
