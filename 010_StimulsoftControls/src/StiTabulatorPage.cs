using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Page of a StiTabulator. An Invisible page has no title and cannot be selected; with
    /// InvisibleVisible its title stays in place, greyed.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTabulatorPage : Panel
    {
        #region Properties
        private bool invisible;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Invisible
        {
            get
            {
                return invisible;
            }
            set
            {
                if (invisible != value)
                {
                    invisible = value;
                    (Parent as StiTabulator)?.PagesChanged();
                }
            }
        }

        private bool invisibleVisible;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool InvisibleVisible
        {
            get
            {
                return invisibleVisible;
            }
            set
            {
                if (invisibleVisible != value)
                {
                    invisibleVisible = value;
                    Parent?.Invalidate();
                }
            }
        }

        /// <summary>
        /// Menu shown on a right click on the page title.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(null)]
        public ContextMenuStrip TitleContextMenu { get; set; }

        [Browsable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                Parent?.Invalidate();
            }
        }
        #endregion
    }
}
