/*
 * Defines a wizard page control, a typed collection that mirrors page changes into the owning
 * StiWizard's Controls, and a designer that keeps a page fixed inside its wizard. A page forces
 * itself visible and docked to fill while it is the wizard's SelectedPage. Text or Description
 * changes repaint both the page and its parent. The collection forwards each insert, remove and
 * clear to the wizard's Controls unless LockActions is set, so the list and Controls stay in step
 * only while that flag is off.
 */
#region Using

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [Designer(typeof(StiWizardPageDesigner))]
    public class StiWizardPage : ContainerControl
    {
        #region Properties

        #region NoVisible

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
                // Parent must be a StiWizard here, since it is cast directly. While this page is
                // the wizard's SelectedPage a hide request is ignored: the page stays visible and
                // is docked to fill.
                if (Parent != null && this == ((StiWizard)Parent).SelectedPage)
                {
                    base.Visible = true;
                    this.Dock = DockStyle.Fill;
                    return;
                }

                base.Visible = value;
            }
        }

        #endregion

        #region NoDock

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

        #region Text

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
                // The owning wizard is repainted as well; a parent of any other type is not.
                Invalidate();
                (Parent as StiWizard)?.Invalidate();
            }
        }

        #endregion

        #region NoDockPadding

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DockPaddingEdges DockPadding
        {
            get
            {
                return base.DockPadding;
            }
        }

        #endregion

        #region PageIndex

        [Browsable(false)]
        public int PageIndex
        {
            get
            {
                // -1 when detached; otherwise the position among all of the parent's controls, so
                // non-page controls before it also count.
                if (Parent == null) return -1;
                return Parent.Controls.IndexOf(this);
            }
        }

        #endregion

        private string description = string.Empty;
        [DefaultValue("")]
        [Category("Stimulsoft")]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
                Invalidate();
                // Unlike Text, this repaints any parent, not only a StiWizard.
                Parent?.Invalidate();
            }
        }

        #endregion

        #region Constructor

        public StiWizardPage() : this("TabulatorPage")
        { }

        public StiWizardPage(string text)
        {
            // Parent is still null here, so the Visible setter just hides the page and the Text
            // setter invalidates only the page itself.
            this.Text = text;
            this.Visible = false;

            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #endregion
    }

    public class StiWizardPageCollection : System.Collections.CollectionBase
    {
        #region Properties

        /// <summary>
        /// Owning wizard whose Controls receive the pages; the parameterless constructor leaves it
        /// null.
        /// </summary>
        StiWizard parent;

        /// <summary>
        /// When true, insert, remove and clear change only this list and leave the wizard's
        /// Controls untouched.
        /// </summary>
        internal bool LockActions { get; set; } = false;

        #endregion

        #region Methods

        public void Add(StiWizardPage page)
        {
            List.Add(page);
        }

        public void AddRange(StiWizardPage[] pages)
        {
            foreach (StiWizardPage page in pages) Add(page);
        }

        public void AddRange(StiWizardPageCollection pages)
        {
            foreach (StiWizardPage page in pages) Add(page);
        }

        public bool Contains(StiWizardPage page)
        {
            return List.Contains(page);
        }

        public int IndexOf(StiWizardPage page)
        {
            return List.IndexOf(page);
        }

        public void Insert(int index, StiWizardPage page)
        {
            List.Insert(index, page);
        }

        public void Remove(StiWizardPage page)
        {
            List.Remove(page);
        }

        public StiWizardPage this[int index]
        {
            get => (StiWizardPage)List[index];
            set => List[index] = value;
        }

        #endregion

        #region Methods.Override

        /// <summary>
        /// CollectionBase calls this before the item enters the inner list, so the page joins the
        /// wizard's Controls first.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (this.LockActions)
                return;

            parent.Controls.Add(value as Control);
        }

        protected override void OnRemove(int index, object value)
        {
            if (this.LockActions)
                return;

            parent.Controls.Remove(value as Control);
        }

        /// <summary>
        /// Called before the inner list is emptied, and removes only StiWizardPage controls. The
        /// index advances only past kept controls, because each removal shifts the next control
        /// into the current slot: with [page, button, page] the loop removes index 0, steps past
        /// the button, then removes the last page.
        /// </summary>
        protected override void OnClear()
        {
            if (this.LockActions)
                return;

            int index = 0;
            while (index < parent.Controls.Count)
            {
                Control control = parent.Controls[index];
                if (control is StiWizardPage)
                {
                    parent.Controls.Remove(control);
                }
                else
                {
                    index++;
                }
            }
        }

        #endregion

        #region Constructor

        public StiWizardPageCollection() : this(null)
        { }

        public StiWizardPageCollection(StiWizard parent)
        {
            this.parent = parent;
        }

        #endregion
    }

    class StiWizardPageDesigner : ParentControlDesigner
    {
        #region Properties

        /// <summary>
        /// None stops the page from being moved or resized on the design surface.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.None;
            }
        }

        #endregion

        #region Fields

        private StiWizardPage tabPage;

        #endregion

        #region Methods

        public override bool CanBeParentedTo(IDesigner parentDesigner)
        {
            // A page can only be placed into a StiWizard.
            return parentDesigner.Component is StiWizard;
        }

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            tabPage = component as StiWizardPage;
        }

        #endregion

        #region Methods.Override

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            if (tabPage == null) return;

            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                pen.DashStyle = DashStyle.Dash;
                // A dashed outline inset by 2 pixels marks the page edges on the design surface.
                pe.Graphics.DrawRectangle(pen, 2, 2, tabPage.Width - 5, tabPage.Height - 5);
            }
        }

        #endregion
    }
}
