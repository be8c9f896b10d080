using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A component that holds other components; the base of pages, bands and panels.
    /// </summary>
    [StiGdiPainter(typeof(StiContainerGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiContainerWpfPainter, Stimulsoft.Report.Wpf")]
    public partial class StiContainer : StiComponent, IStiBorder, IStiBrush
    {
        #region IStiBorder
        private StiBorder border = new StiBorder();
        /// <summary>
        /// Gets or sets the border of the container.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Appearance")]
        [Description("Gets or sets the border of the container.")]
        public virtual StiBorder Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
            }
        }
        #endregion

        #region IStiBrush
        private StiBrush brush = new StiSolidBrush(Color.Transparent);
        /// <summary>
        /// Gets or sets the brush which fills the container.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Appearance")]
        [Description("Gets or sets the brush which fills the container.")]
        public virtual StiBrush Brush
        {
            get
            {
                return brush;
            }
            set
            {
                brush = value;
            }
        }
        #endregion

        #region ICloneable
        public override object Clone(bool cloneProperties)
        {
            return Clone(cloneProperties, true);
        }

        /// <summary>
        /// Creates a copy of the container; with cloneComponents the child components are cloned too,
        /// otherwise the copy gets an empty collection.
        /// </summary>
        public virtual object Clone(bool cloneProperties, bool cloneComponents)
        {
            var cont = (StiContainer)base.Clone(cloneProperties);

            if (cloneProperties)
            {
                cont.border = this.border?.Clone() as StiBorder;
                cont.brush = this.brush?.Clone() as StiBrush;
            }

            cont.components = new StiComponentsCollection(cont);
            if (cloneComponents)
            {
                foreach (StiComponent comp in this.Components)
                    cont.components.Add((StiComponent)comp.Clone(cloneProperties));
            }

            return cont;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBorder("Border", Border);
            jObject.AddPropertyBrush("Brush", Brush);
            jObject.AddPropertyJObject("Components", StiJsonReportObjectHelper.Serialize.JObjectCollection(Components, mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "Border":
                        this.border = StiJsonReportObjectHelper.DeserializeBorder(jProp);
                        break;

                    case "Brush":
                        this.brush = StiJsonReportObjectHelper.DeserializeBrush(jProp);
                        break;

                    case "Components":
                        LoadComponentsFromJsonObject((JObject)jProp.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the components of a JSON collection: each item names its class by "Ident"; the new
        /// component is added to the container first and then reads the rest of its item.
        /// </summary>
        private void LoadComponentsFromJsonObject(JObject jCollection)
        {
            this.Components.Clear();

            foreach (var jItem in jCollection.Properties().Select(p => p.Value).OfType<JObject>())
            {
                var ident = jItem["Ident"]?.ToString();
                var type = StiReport.FindJsonType(ident, typeof(StiComponent));
                if (type == null)
                    throw new TypeLoadException($"The class '{ident}' of a component in the JSON template is not found.");

                var comp = (StiComponent)Activator.CreateInstance(type);
                this.Components.Add(comp);
                comp.LoadFromJsonObject(jItem);
            }
        }
        #endregion

        #region IStiUnitConvert
        /// <summary>
        /// Converts the container and all its components from one unit to another.
        /// </summary>
        public override void Convert(StiUnit oldUnit, StiUnit newUnit, bool isReportSnapshot = false)
        {
            base.Convert(oldUnit, newUnit, isReportSnapshot);

            foreach (StiComponent comp in this.Components)
                comp.Convert(oldUnit, newUnit, isReportSnapshot);
        }
        #endregion

        #region Properties
        private StiComponentsCollection components;
        /// <summary>
        /// Gets or sets the collection of the components which the container holds.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual StiComponentsCollection Components
        {
            get
            {
                return components ?? (components = new StiComponentsCollection(this));
            }
            set
            {
                components = value;
                if (value != null)
                {
                    value.Owner = this;
                    value.SetParent(this);
                }
            }
        }

        public override StiComponentId ComponentId => StiComponentId.StiContainer;

        public override string LocalizedName => StiLocalization.Get("Components", "StiContainer");

        /// <summary>
        /// Gets or sets the rectangle (relative to the container, in the report unit) which the
        /// designer marks while a component is moved into the container; null when none is.
        /// </summary>
        [Browsable(false)]
        public RectangleD? RectangleMoveComponent { get; set; }

        /// <summary>
        /// Gets or sets the index of the rendered container among the collapsing states of its band.
        /// </summary>
        [Browsable(false)]
        public int CollapsingIndex { get; set; }

        /// <summary>
        /// Gets or sets the path of the collapsing bands above the rendered container; it prefixes
        /// the key of its collapsing states.
        /// </summary>
        [Browsable(false)]
        public string CollapsingTreePath { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Selects all components of the container (a page, a band) and of its nested containers.
        /// </summary>
        public void SelectAll()
        {
            foreach (StiComponent comp in GetComponents())
                comp.Select();
        }

        /// <summary>
        /// Returns all components of the container and of its nested containers.
        /// </summary>
        public StiComponentsCollection GetComponents()
        {
            var comps = new StiComponentsCollection(null);
            GetComponents(ref comps);
            return comps;
        }

        /// <summary>
        /// Adds all components of the container and of its nested containers to the collection.
        /// </summary>
        public void GetComponents(ref StiComponentsCollection comps)
        {
            foreach (StiComponent comp in this.Components)
            {
                comps.Add(comp);

                if (comp is StiContainer cont)
                    cont.GetComponents(ref comps);
            }
        }

        /// <summary>
        /// Adds the components of the type T of the container and of its nested containers to the
        /// collection.
        /// </summary>
        public void GetComponents<T>(ref StiComponentsCollection comps) where T : StiComponent
        {
            foreach (StiComponent comp in this.Components)
            {
                if (comp is T)
                    comps.Add(comp);

                if (comp is StiContainer cont)
                    cont.GetComponents<T>(ref comps);
            }
        }

        /// <summary>
        /// Returns all components of the container and of its nested containers as a list.
        /// </summary>
        public List<StiComponent> GetComponentsList()
        {
            var list = new List<StiComponent>();
            AddComponentsToList(list);
            return list;
        }

        private void AddComponentsToList(List<StiComponent> list)
        {
            foreach (StiComponent comp in this.Components)
            {
                list.Add(comp);

                if (comp is StiContainer cont)
                    cont.AddComponentsToList(list);
            }
        }

        /// <summary>
        /// Clears the selection of the container and of all its components.
        /// </summary>
        public virtual void ResetSelection()
        {
            this.Reset();
            foreach (StiComponent comp in GetComponents())
                comp.Reset();
        }

        /// <summary>
        /// Returns the selected components of the container and of its nested containers (the components of a
        /// selected container only where they are selected themselves).
        /// </summary>
        public StiComponentsCollection GetSelectedComponents()
        {
            var comps = new StiComponentsCollection(null);
            GetSelectedComponents(ref comps);
            return comps;
        }

        /// <summary>
        /// Adds the selected components of the container and of its nested containers to the collection.
        /// </summary>
        public void GetSelectedComponents(ref StiComponentsCollection comps)
        {
            GetSelectedComponents(ref comps, false);
        }

        private void GetSelectedComponents(ref StiComponentsCollection comps, bool withChilds)
        {
            foreach (StiComponent comp in this.Components)
            {
                if (comp.IsSelected)
                    comps.Add(comp);

                if (comp is StiContainer cont)
                {
                    if (withChilds && cont.IsSelected)
                        cont.GetComponents(ref comps);
                    else
                        cont.GetSelectedComponents(ref comps, withChilds);
                }
            }
        }

        /// <summary>
        /// Returns the selected components of the container with all components of its selected nested containers.
        /// </summary>
        public StiComponentsCollection GetSelectedComponentsWithChilds()
        {
            var comps = new StiComponentsCollection(null);
            GetSelectedComponents(ref comps, true);
            return comps;
        }

        /// <summary>
        /// Returns the deepest component which lies under the point; the point is in the coordinates
        /// of the container, in the report unit.
        /// </summary>
        public StiComponent GetComponentInPoint(double x, double y)
        {
            for (var index = this.Components.Count - 1; index >= 0; index--)
            {
                var comp = this.Components[index];
                var rect = comp.ClientRectangle;
                if (x < rect.Left || x > rect.Right || y < rect.Top || y > rect.Bottom) continue;

                if (comp is StiContainer cont)
                    return cont.GetComponentInPoint(x - rect.Left, y - rect.Top) ?? cont;

                return comp;
            }
            return null;
        }

        /// <summary>
        /// Returns the component under the point as the designer's page view finds it (the point in the
        /// coordinates of the container, in the report unit): the deepest one, but inside a table its
        /// cells only with includeTableCells; without, the table itself, whose cells the select tool
        /// then takes in table mode.
        /// </summary>
        public StiComponent GetComponentInControl(double x, double y, bool includeTableCells, StiGuiMode guiMode)
        {
            for (var index = this.Components.Count - 1; index >= 0; index--)
            {
                var comp = this.Components[index];
                var rect = comp.ClientRectangle;
                if (x < rect.Left || x > rect.Right || y < rect.Top || y > rect.Bottom) continue;

                if (comp is Table.StiTable && !includeTableCells)
                    return comp;

                if (comp is StiContainer cont)
                    return cont.GetComponentInControl(x - rect.Left, y - rect.Top, includeTableCells, guiMode) ?? cont;

                return comp;
            }
            return null;
        }

        /// <summary>
        /// Makes the rectangles of the container's components (and of theirs) normal again after a resize
        /// dragged a side past the opposite one: no negative width or height.
        /// </summary>
        public void Normalize()
        {
            foreach (StiComponent comp in this.Components)
            {
                var rect = comp.ClientRectangle;
                if (rect.Width < 0 || rect.Height < 0)
                    comp.ClientRectangle = rect.Normalize();

                (comp as StiContainer)?.Normalize();
            }
        }

        /// <summary>
        /// Returns the first selected component docked in its container (its DockStyle not None, as bands
        /// are): its move or resize places its neighbours again (null when none is).
        /// </summary>
        public StiComponent GetDockableComponent()
        {
            foreach (StiComponent comp in GetSelectedComponents())
            {
                if (comp.DockStyle != StiDockStyle.None) return comp;
            }
            return null;
        }

        /// <summary>Returns the first selected component of the container, its children searched in order (null when none is).</summary>
        public StiComponent GetFirstSelectableCompanent()
        {
            var comps = GetSelectedComponents();
            return comps.Count > 0 ? comps[0] : null;
        }

        /// <summary>
        /// Returns the rectangle round the selected components, relative to the page, in the report unit
        /// (empty when none is selected).
        /// </summary>
        public RectangleD GetSelectedRectangleWithChilds()
        {
            var result = RectangleD.Empty;
            var first = true;
            foreach (StiComponent comp in GetSelectedComponentsWithChilds())
            {
                var rect = comp.ComponentToPage(comp.ClientRectangle);
                result = first ? rect : RectangleD.Union(result, rect);
                first = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the region in which the docked components of the container are placed, in the
        /// coordinates of the container.
        /// </summary>
        public virtual RectangleD GetDockRegion()
        {
            return new RectangleD(0, 0, this.Width, this.Height);
        }

        /// <summary>
        /// Places the docked components of the container one after another, as their dock styles ask.
        /// </summary>
        /// <param name="correctAll">Corrects the nested containers too.</param>
        /// <param name="correctNotDocked">Keeps the components that are not docked inside the container.</param>
        public virtual void Correct(bool correctAll = false, bool correctNotDocked = true)
        {
            var free = GetDockRegion();

            foreach (StiComponent comp in this.Components)
            {
                if (!comp.Dockable || comp.DockStyle == StiDockStyle.None) continue;

                // A band leaves free the space of its title strip above it in the designer.
                var header = comp is StiBand band ? band.HeaderSpace : 0;
                switch (comp.DockStyle)
                {
                    case StiDockStyle.Top:
                        comp.ClientRectangle = new RectangleD(free.Left, free.Top + header, free.Width, comp.Height);
                        free = new RectangleD(free.Left, free.Top + header + comp.Height, free.Width, free.Height - header - comp.Height);
                        break;

                    case StiDockStyle.Bottom:
                        comp.ClientRectangle = new RectangleD(free.Left, free.Bottom - comp.Height, free.Width, comp.Height);
                        free = new RectangleD(free.Left, free.Top, free.Width, free.Height - comp.Height - header);
                        break;

                    case StiDockStyle.Left:
                        comp.ClientRectangle = new RectangleD(free.Left, free.Top, comp.Width, free.Height);
                        free = new RectangleD(free.Left + comp.Width, free.Top, free.Width - comp.Width, free.Height);
                        break;

                    case StiDockStyle.Right:
                        comp.ClientRectangle = new RectangleD(free.Right - comp.Width, free.Top, comp.Width, free.Height);
                        free = new RectangleD(free.Left, free.Top, free.Width - comp.Width, free.Height);
                        break;

                    case StiDockStyle.Fill:
                        comp.ClientRectangle = free;
                        break;
                }
            }

            foreach (StiComponent comp in this.Components)
            {
                if (correctNotDocked && comp.DockStyle == StiDockStyle.None && !(comp is StiPage))
                {
                    var region = GetDockRegion();
                    if (comp.Left < region.Left || comp.Top < region.Top)
                    {
                        var rect = comp.ClientRectangle;
                        if (rect.Left < region.Left) rect.X = region.Left;
                        if (rect.Top < region.Top) rect.Y = region.Top;
                        comp.ClientRectangle = rect;
                    }
                }

                if (correctAll && comp is StiContainer cont)
                    cont.Correct(correctAll, correctNotDocked);
            }
        }
        #endregion

        #region Break
        /// <summary>
        /// Breaks the container at the divide line: this container keeps what lies above the line and
        /// the divided container (a clone of this one) gets the rest, moved up by the line. Crossing
        /// components that can break are broken too; the others go whole to the divided part.
        /// </summary>
        public virtual bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            var divided = dividedComponent as StiContainer;
            if (divided == null || divided.Components.Count != this.Components.Count) return false;

            var line = divideLine;
            var keepComps = new List<StiComponent>();
            var restComps = new List<StiComponent>();

            for (var index = 0; index < this.Components.Count; index++)
            {
                var comp = this.Components[index];
                var dividedComp = divided.Components[index];

                if (comp.Bottom <= line)
                {
                    keepComps.Add(comp);
                    continue;
                }

                if (comp.Top >= line)
                {
                    dividedComp.Top = comp.Top - line;
                    restComps.Add(dividedComp);
                    haveBreaked = true;
                    continue;
                }

                var breakable = comp as IStiBreakable;
                if (breakable != null && breakable.CanBreak)
                {
                    var compLine = line - comp.Top;
                    var compBreaked = false;
                    if (breakable.Break(dividedComp, devideFactor, ref compLine, ref compBreaked))
                    {
                        comp.Height = compLine;
                        dividedComp.Top = 0;
                        dividedComp.Height = dividedComp.Height - compLine;

                        keepComps.Add(comp);
                        restComps.Add(dividedComp);
                        haveBreaked = true;
                        continue;
                    }
                }

                if (comp.Top == 0)
                {
                    keepComps.Add(comp);
                }
                else
                {
                    dividedComp.Top = 0;
                    restComps.Add(dividedComp);
                    haveBreaked = true;
                }
            }

            this.Components.Clear();
            foreach (var comp in keepComps)
                this.Components.Add(comp);

            divided.Components.Clear();
            foreach (var comp in restComps)
                divided.Components.Add(comp);

            divided.Height = System.Math.Max(0, this.Height - line);
            this.Height = line;

            return true;
        }
        #endregion

        #region Constructors
        public StiContainer() : this(RectangleD.Empty)
        {
        }

        public StiContainer(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
