using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Win
{
    /// <summary>
    /// Page of a StiCloudTabulator: its title shows an image before the text, a separator line
    /// above it (ShowSeparator) and, unless ShowSelected is off, the mark of the selected page.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCloudTabulatorPage : StiTabulatorPage
    {
        #region Properties
        private Image image;
        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                Parent?.Invalidate();
            }
        }

        private StiFillBackground backFill = StiFillBackground.None;
        [DefaultValue(StiFillBackground.None)]
        [Category("Stimulsoft")]
        public StiFillBackground BackFill
        {
            get
            {
                return backFill;
            }
            set
            {
                backFill = value;
                if (value == StiFillBackground.Control)
                    BackColor = StiUX.Background;
            }
        }

        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool ShowSelected { get; set; } = true;

        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool ShowSeparator { get; set; }
        #endregion
    }
}
