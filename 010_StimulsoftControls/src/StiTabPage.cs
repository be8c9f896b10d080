/*
 * A page hosted in StiTabControl that carries its title text, image, marker and visibility flags.
 * Whenever the text, the image or the parent changes, the page recomputes TitleSize and asks the
 * parent control to update its titles. Toggling Invisible moves the parent's selection away from a
 * hidden page or onto a newly shown one. Inherited layout properties are hidden from the property
 * grid and from serialization. Most members reach the parent through TabControl, which is null
 * unless the parent is a StiTabControl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// The page is kept off the toolbox; the tab control designer adds pages through its "Add Page"
    /// verb.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(StiTabPageDesigner))]
    public class StiTabPage : ContainerControl, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl
        /// <summary>
        /// Only the background follows the theme here.
        /// </summary>
        public void RefreshThemeColors()
        {
            BackColor = StiUX.TabPageBackground;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Written by MeasureTitle. It keeps its previous value while the page has no parent or
        /// when measuring throws.
        /// </summary>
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
                return titleColor;
            }
            set
            {
                // Assigning an equal value causes no repaint.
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

        private bool showMarker = false;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowMarker
        {
            get
            {
                return this.showMarker;
            }
            set
            {
                if (this.showMarker != value)
                {
                    this.showMarker = value;

                    // The parent is repainted rather than the page itself; nothing is invalidated
                    // while there is no parent.
                    Parent?.Invalidate();
                }
            }
        }

        /// <summary>
        /// Hidden from the designer. The constructor starts every page with Visible set to false.
        /// </summary>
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

        /// <summary>
        /// Returns -1 without a parent; otherwise the page's position in the parent's Controls, so
        /// reordering the controls changes this value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public int PageIndex => Parent == null ? -1 : Parent.Controls.IndexOf(this);

        private bool imageEnabled = true;
        private Image image;

        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public virtual Image Image
        {
            get { return image; }
            set
            {
                if (image != value)
                {
                    image = value;
                    // The image rectangle's width is part of the title width, so the title is
                    // re-measured before the parent updates.
                    MeasureTitle();
                    TabControl?.UpdateTitle();
                }
            }
        }

        /// <summary>
        /// Вкл/Выкл отображения картинки
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ImageEnabled
        {
            get
            {
                return imageEnabled;
            }
            set
            {
                if (imageEnabled != value)
                {
                    imageEnabled = value;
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
                // Only a real change re-measures the title, repaints the page and notifies the
                // parent.
                if (base.Text != value)
                {
                    base.Text = value;
                    MeasureTitle();
                    this.Invalidate();
                    TabControl?.UpdateTitle();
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
                return invisible;
            }
            set
            {
                if (invisible != value)
                {
                    invisible = value;
                    // In design mode, or without a StiTabControl parent, only the repaint below
                    // happens and the selection is left alone.
                    if (!DesignMode && TabControl != null)
                    {
                        // With nothing selected, a page that becomes visible takes the selection.
                        if (TabControl.SelectedTab == null && !invisible)
                        {
                            TabControl.SelectedTab = this;
                        }
                        else if (TabControl.SelectedTab == this)
                        {
                            // Picks the first non-hidden page in Controls order. For pages A
                            // (hidden), B (selected) and C, hiding B selects C.
                            foreach (StiTabPage control in TabControl.Controls)
                            {
                                if (!control.Invisible)
                                {
                                    TabControl.SelectedTab = control;
                                    break;
                                }
                            }
                        }
                        // If every other page is hidden, the loop leaves this page selected, so
                        // the selection is cleared to null.
                        if (TabControl.SelectedTab == this && invisible) TabControl.SelectedTab = null;
                    }
                    this.Invalidate();
                    Parent?.Invalidate();
                }
            }
        }

        /// <summary>
        /// Requires a StiTabControl parent and compares this page's index with the parent's
        /// MouseOverPageIndex.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseOverTitle => Parent.Controls.IndexOf(this) == (Parent as StiTabControl).MouseOverPageIndex;

        private bool isDragOver = false;

        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsDragOver
        {
            get
            {
                return this.isDragOver;
            }
            // Changing the drag-over state repaints the page.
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
        public bool LockDrop { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the component Name, not the title Text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Applies the same padding to all four sides.
        /// </summary>
        public void SetPadding(int value)
        {
            this.Padding = new System.Windows.Forms.Padding(value);
        }

        /// <summary>
        /// The title width is the text width plus StiScaleUI.I(24) plus the image rectangle's
        /// width. The height is the text height plus StiScaleUI.I15. For example, text 60 wide with
        /// a 16-wide image and I(24) equal to 24 gives a width of 100. Any exception, such as one
        /// caused by a parent that is not a StiTabControl, is swallowed and leaves TitleSize
        /// unchanged.
        /// </summary>
        internal void MeasureTitle()
        {
            if (this.Parent == null) 
                return;
            try
            {
                Rectangle rectImage = TabControl.GetTitleImageRectangle(ClientRectangle, this);
                Size szText = TabControl.MeasureTitleText(this);
                TitleSize = new Size(szText.Width + StiScaleUI.I(24) + rectImage.Width, 
                    szText.Height + StiScaleUI.I15);
            }
            catch
            {
            }
        }
        #endregion

        #region Properties.hidden
        /// <summary>
        /// Hidden so the designer neither shows nor serializes the page's layout settings.
        /// </summary>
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

        /// <summary>
        /// Null when the page has no parent or its parent is not a StiTabControl.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiTabControl TabControl =>
                      this.Parent as StiTabControl;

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

        #region Events.override
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Measuring needs the parent's methods, so the title is first measured when the page
            // is added to a control.
            MeasureTitle();
        }
        #endregion

        public StiTabPage() : this("TabulatorPage")
        {
        }

        /// <summary>
        /// Text is assigned before any parent exists, so MeasureTitle returns early at this point.
        /// The page starts hidden and with the themed background.
        /// </summary>
        public StiTabPage(string text)
        {
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            Text = text;
            Visible = false;
            BackColor = StiUX.TabPageBackground;
        }
    }
}
