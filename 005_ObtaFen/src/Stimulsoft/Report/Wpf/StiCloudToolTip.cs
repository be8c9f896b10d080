using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The designer's hint: a tool tip that the hint service puts on an element, placed against the
    /// element's container when one is given (so hints of a row of buttons line up), with the help
    /// page its footer opens.
    /// </summary>
    public class StiCloudToolTip : ToolTip, IDisposable
    {
        #region Fields
        private FrameworkElement owner;
        #endregion

        #region Properties
        /// <summary>The help page of the hint's "tell me more" footer (null: no footer).</summary>
        public string Url { get; set; }
        #endregion

        #region Methods
        public void Close()
        {
            this.IsOpen = false;
        }

        /// <summary>Takes the hint off its element.</summary>
        public void Dispose()
        {
            Close();
            if (this.owner != null && ReferenceEquals(this.owner.ToolTip, this))
                this.owner.ToolTip = null;
            this.owner = null;
        }
        #endregion

        public StiCloudToolTip(FrameworkElement owner, FrameworkElement yContainer, string url)
        {
            this.owner = owner;
            this.Url = url;
            this.PlacementTarget = yContainer ?? owner;
            if (owner != null) owner.ToolTip = this;
        }
    }
}
