/*
 * A themed page hosted by StiTabControl. It caches the size of its title, and a change to Text or
 * Image re-measures the title and asks the tab control to refresh it. MeasureTitle needs a parent,
 * so the page re-measures itself whenever its parent changes. Setting Invisible moves the owner's
 * selection to another page. Many inherited layout members are hidden from the property grid and
 * from designer serialization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    #region StiTabPage

    /// <summary>
    /// The page is kept off the Toolbox.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(StiTabPageDesigner))]
    public class StiTabPage : ContainerControl, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl.Members
        /// <summary>
        /// Like the constructor, this writes base.BackColor directly, taking the color from the
        /// current StiUX theme.
        /// </summary>
        public void RefreshThemeColors()
        {
            base.BackColor = StiUX.TabPageBackground;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Size TitleSize { get; set; }

        private Color? titleColor;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? TitleColor
        {
            get
            {
                return this.titleColor;
            }
            set
            {
                // Null is a valid value. A change repaints only this page.
                if (this.titleColor != value)
                {
                    this.titleColor = value;
                    this.Invalidate();
                }
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        
        private bool showMarker;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowMarker
        {
            get
            {
                return this.showMarker;
            }
            set
            {
                // This invalidates the parent rather than the page, so the owning control is the
                // one repainted.
                if (this.showMarker != value)
                {
                    this.showMarker = value;
                    this.Parent?.Invalidate();
                }
            }
        }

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
                base.Visible = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public int PageIndex
        {
            // This is the page's position in the parent's Controls collection, or -1 while the
            // page has no parent.
            get
            {
                if (this.Parent == null)
                    return -1;
                else
                    return this.Parent.Controls.IndexOf(this);
            }
        }

        private Image image;
        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public virtual Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                // MeasureTitle runs before UpdateTitle, so the tab control sees the new TitleSize.
                if (this.image != value)
                {
                    this.image = value;
                    this.MeasureTitle();
                    this.TabControl?.UpdateTitle();
                }
            }
        }

        private bool imageEnabled = true;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ImageEnabled
        {
            get
            {
                return this.imageEnabled;
            }
            set
            {
                if (this.imageEnabled != value)
                {
                    this.imageEnabled = value;
                    this.Invalidate();
                }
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
                // This follows the same pattern as Image, and also repaints the page itself.
                if (base.Text != value)
                {
                    base.Text = value;
                    this.MeasureTitle();
                    this.Invalidate();
                    this.TabControl?.UpdateTitle();
                }
            }
        }

        private bool invisible;
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool Invisible
        {
            get
            {
                return this.invisible;
            }
            set
            {
                if (this.invisible == value)
                    return;

                this.invisible = value;

                // Selection is adjusted only at run time and only inside a StiTabControl. If
                // nothing is selected and the page becomes visible, the page is selected. If this
                // page is selected, the first page in Controls order that is not Invisible becomes
                // selected. For example, with pages A, B and C, hiding the selected B selects A.
                // If every page is hidden, the loop leaves this page selected, and the check below
                // clears the selection.
                if (!this.DesignMode && this.TabControl != null)
                {
                    if (this.TabControl.SelectedTab == null && !this.invisible)
                    {
                        this.TabControl.SelectedTab = this;
                    }
                    else if (this.TabControl.SelectedTab == this)
                    {
                        foreach (StiTabPage page in this.TabControl.Controls)
                        {
                            if (!page.Invisible)
                            {
                                this.TabControl.SelectedTab = page;
                                break;
                            }
                        }
                    }

                    if (this.TabControl.SelectedTab == this && this.invisible)
                        this.TabControl.SelectedTab = null;
                }

                this.Invalidate();
                this.Parent?.Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseOverTitle
        {
            get
            {
                // The parent must be a StiTabControl. The result compares this page's index with
                // the index the control tracks under the mouse.
                return this.Parent.Controls.IndexOf(this) == (this.Parent as StiTabControl).MouseOverPageIndex;
            }
        }

        private bool isDragOver;
        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsDragOver
        {
            get
            {
                return this.isDragOver;
            }
            set
            {
                if (this.isDragOver != value)
                {
                    this.isDragOver = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockDrop
        {
            // A plain flag with no logic of its own in this class.
            get;
            set;
        }
        #endregion

        #region Methods.override
        public override string ToString()
        {
            // The control's Name is returned rather than its title text.
            return this.Name;
        }
        #endregion

        #region Methods
        public void SetPadding(int value)
        {
            this.Padding = new Padding(value);
        }

        /// <summary>
        /// This does nothing without a parent. Width is text width plus scaled 24 plus image width,
        /// and height is text height plus scaled 15. For example, at scale 1, text 60×13 and a
        /// 16-pixel image give 100×28. Any exception, including one from a parent that is not a
        /// StiTabControl, is swallowed, and the previous TitleSize stays.
        /// </summary>
        internal void MeasureTitle()
        {
            if (this.Parent == null)
                return;

            try
            {
                var imageRect = this.TabControl.GetTitleImageRectangle(this.ClientRectangle, this);
                var size = this.TabControl.MeasureTitleText(this);
                this.TitleSize = new Size(size.Width + StiScaleUI.I(24) + imageRect.Width, size.Height + StiScaleUI.I15);
            }
            catch
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DockPaddingEdges DockPadding => base.DockPadding;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiTabControl TabControl =>  this.Parent as StiTabControl;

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
        #endregion

        #region Methods.override
        /// <summary>
        /// The title is re-measured here because the page can only be measured once it has a
        /// parent.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            this.MeasureTitle();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// This chains to the text constructor with a default title.
        /// </summary>
        public StiTabPage()
            : this("TabulatorPage")
        {
        }

        public StiTabPage(string text)
        {
            // ResizeRedraw repaints the whole page when it is resized. DoubleBuffer reduces
            // flicker.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            // Setting Text here calls MeasureTitle, which returns early because there is no parent
            // yet. The page also starts hidden.
            this.Text = text;
            this.Visible = false;
            base.BackColor = StiUX.TabPageBackground;
        }
        #endregion
    }
    #endregion
}
