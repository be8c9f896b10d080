using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.PropertyGrid;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// The property grid of the designer: a PropertyGrid that knows the designer whose objects it
    /// shows, switches between its property tabs (properties, events, services) and keeps the
    /// scroll position and the height of its description.
    /// </summary>
    [ToolboxItem(false)]
    public class StiPropertyGrid : System.Windows.Forms.PropertyGrid
    {
        #region Fields
        private int lastDescriptionHeight = -1;
        #endregion

        #region Events
        /// <summary>
        /// Occurs after the height of the description under the grid has changed.
        /// </summary>
        public event EventHandler DescriptionResize;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the designer whose objects the grid shows.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiDesignerBase DesignerControl { get; set; }

        /// <summary>
        /// Gets the tool strip of the grid.
        /// </summary>
        [Browsable(false)]
        public ToolStrip ToolStrip => Controls.OfType<ToolStrip>().FirstOrDefault();

        /// <summary>
        /// Gets the button of the tool strip that shows the properties tab.
        /// </summary>
        [Browsable(false)]
        public ToolStripButton ItemPropertiesTab => GetTabButton(typeof(StiPropertiesTab)) ?? GetTabButton(typeof(System.Windows.Forms.PropertyGridInternal.PropertiesTab));

        /// <summary>
        /// Gets the button of the tool strip that shows the events tab.
        /// </summary>
        [Browsable(false)]
        public ToolStripButton ItemEventsTab => GetTabButton(typeof(StiEventsTab));

        /// <summary>
        /// Gets or sets the position of the vertical scroll bar of the grid.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ScrollOffset
        {
            get
            {
                return FindScrollBar(this)?.Value ?? 0;
            }
            set
            {
                var bar = FindScrollBar(this);
                if (bar == null) return;
                var max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
                bar.Value = Math.Max(bar.Minimum, Math.Min(max, value));
            }
        }

        /// <summary>
        /// Gets or sets the height of the description under the grid.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DescriptionHeight
        {
            get
            {
                return DescriptionControl?.Height ?? 0;
            }
            set
            {
                var control = DescriptionControl;
                if (control != null && value > 0) control.Height = value;
            }
        }

        /// <summary>
        /// The control of the grid that shows the description of the selected property.
        /// </summary>
        private Control DescriptionControl => Controls.Cast<Control>().FirstOrDefault(c => c.GetType().Name.IndexOf("DocComment", StringComparison.OrdinalIgnoreCase) >= 0);
        #endregion

        #region Methods
        /// <summary>
        /// Shows the properties and the events of the selected objects.
        /// </summary>
        public void SetStandardPropertyTabs()
        {
            PropertyTabs.Clear(PropertyTabScope.Document);
        }

        /// <summary>
        /// Shows the properties and the service settings of the selected objects.
        /// </summary>
        public void SetServicesPropertyTabs()
        {
            PropertyTabs.Clear(PropertyTabScope.Document);
            PropertyTabs.AddTabType(typeof(StiServicesTab), PropertyTabScope.Document);
        }

        /// <summary>
        /// Draws the values of the shown objects again, the selected one's text box too.
        /// </summary>
        public void RefreshValues() => OnNotifyPropertyValueUIItemsChanged(this, EventArgs.Empty);

        private ToolStripButton GetTabButton(Type tabType)
        {
            var strip = ToolStrip;
            if (strip == null) return null;
            for (var index = 0; index < PropertyTabs.Count; index++)
            {
                var tab = PropertyTabs[index];
                if (tab == null || !tabType.IsInstanceOfType(tab)) continue;
                return strip.Items.OfType<ToolStripButton>().FirstOrDefault(b => b.ToolTipText == tab.TabName || b.Text == tab.TabName);
            }
            return null;
        }

        /// <summary>
        /// Tells whether the grid's tabs show the property of the type: the type has it and it is
        /// browsable.
        /// </summary>
        public static bool IsAllowedProperty(Type type, string propertyName)
        {
            var prop = TypeDescriptor.GetProperties(type)[propertyName];
            return prop != null && prop.IsBrowsable;
        }

        private static ScrollBar FindScrollBar(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is VScrollBar bar && bar.Visible) return bar;
                var found = FindScrollBar(control);
                if (found != null) return found;
            }
            return null;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var height = DescriptionHeight;
            if (height == lastDescriptionHeight) return;
            var raise = lastDescriptionHeight >= 0;
            lastDescriptionHeight = height;
            if (raise) DescriptionResize?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The properties tab of the designer, which lists the properties its options allow.
        /// </summary>
        protected override Type DefaultTabType => typeof(StiPropertiesTab);

        /// <summary>
        /// Creates a tab of the grid; the properties tab reads the selection and sort of the grid
        /// that made it.
        /// </summary>
        protected override PropertyTab CreatePropertyTab(Type tabType)
        {
            var tab = (PropertyTab)Activator.CreateInstance(tabType);
            if (tab is StiPropertiesTab propertiesTab)
                propertiesTab.PropertyGrid = this;

            return tab;
        }
        #endregion

        public StiPropertyGrid() : this(false)
        {
        }

        /// <summary>
        /// Creates the grid; the scroll bars of the grid are the system ones whether or not they
        /// are asked to be replaced.
        /// </summary>
        public StiPropertyGrid(bool replaceScrollBar)
        {
        }
    }
}
