/*
 * Page container for StiWizard, whose parent is cast to StiWizard. The page that its wizard
 * reports as selected is forced visible and docked to fill. Changes to Text or Description repaint
 * both the page and its parent. PageIndex gives the page's position among the parent's controls.
 * Pages start hidden and use user painting with double buffering.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Represents a required container Control for forms that are used as wizard pages. 
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(StiWizardPageDesigner))]	
    public class StiWizardPage : ContainerControl
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // Any non-null parent is cast to StiWizard, so a parent of another type throws
                // InvalidCastException. For the selected page, a request to hide is ignored:
                // setting Visible to false keeps it shown and docks it to fill again.
                if (Parent != null && this == ((StiWizard)Parent).SelectedPage)
                {
                    base.Visible = true;
                    base.Dock = DockStyle.Fill;
                }
                else
                {
                    base.Visible = value;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                base.Dock = value;
            }
        }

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
                this.Invalidate();
                (Parent as StiWizard)?.Invalidate();
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DockPaddingEdges DockPadding
        {
            get
            {
                return base.DockPadding;
            }
        }

        [Browsable(false)]
        public int PageIndex
        {
            get
            {
                // The result is -1 when the page has no parent. The index counts all of the
                // parent's controls, not only pages.
                if (Parent == null)
                    return -1;

                else return Parent.Controls.IndexOf(this);
            }
        }

        private string description = string.Empty;
        [DefaultValue("")]
        [Category("Stimulsoft")]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                this.Invalidate();
                Parent?.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// The parameterless constructor passes the text "TabulatorPage".
        /// </summary>
        public StiWizardPage() : this("TabulatorPage")
        {
        }

        public StiWizardPage(string text)
        {
            this.Text = text;
            // Parent is still null at this point, so this call simply hides the page.
            this.Visible = false;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }
    }
}
