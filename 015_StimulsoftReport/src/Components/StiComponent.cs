using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base class of all report components: position and size, its place in the tree
    /// (parent, page, report), the print and layout flags, interaction, conditions and events.
    /// Components stand on the designer's toolbox unless their type says otherwise.
    /// </summary>
    [StiToolbox(true)]
    public abstract partial class StiComponent :
        StiBase,
        ICloneable,
        IStiName,
        IStiAlias,
        IStiInherited,
        IStiStateSaveRestore,
        IStiJsonReportObject,
        IStiCanGrow,
        IStiCanShrink,
        IStiGrowToHeight,
        IStiShift,
        IStiPrintOn,
        IStiAnchor,
        IStiInteraction,
        IStiConditions,
        IStiUnitConvert,
        IStiSelect,
        IStiGetActualSize,
        IStiComponentGuid,
        IStiReportComponent
    {
        #region IStiService
        public override string ServiceCategory => "Components";

        public override Type ServiceType => typeof(StiComponent);
        #endregion

        #region ICloneable
        public override object Clone()
        {
            return Clone(true);
        }

        /// <summary>
        /// Creates a copy of the component with its own events and interaction (with its expressions);
        /// with cloneProperties it also gets its own conditions. The copy keeps the parent of the original
        /// until it is added to a container.
        /// </summary>
        public virtual object Clone(bool cloneProperties)
        {
            var comp = (StiComponent)MemberwiseClone();

            comp.states = null;
            comp.isSelected = false;
            comp.properties = this.properties?.Clone() as StiRepositoryItems;
            comp.getPointerEvent = CloneEvent(this.getPointerEvent, comp);
            comp.pointer = this.pointer?.Clone() as StiPointerExpression;
            comp.getBookmarkEvent = CloneEvent(this.getBookmarkEvent, comp);
            comp.getHyperlinkEvent = CloneEvent(this.getHyperlinkEvent, comp);
            comp.getTagEvent = CloneEvent(this.getTagEvent, comp);
            comp.getToolTipEvent = CloneEvent(this.getToolTipEvent, comp);
            comp.beforePrintEvent = CloneEvent(this.beforePrintEvent, comp);
            comp.afterPrintEvent = CloneEvent(this.afterPrintEvent, comp);
            comp.clickEvent = CloneEvent(this.clickEvent, comp);
            comp.doubleClickEvent = CloneEvent(this.doubleClickEvent, comp);
            comp.mouseEnterEvent = CloneEvent(this.mouseEnterEvent, comp);
            comp.mouseLeaveEvent = CloneEvent(this.mouseLeaveEvent, comp);
            comp.getDrillDownReportEvent = CloneEvent(this.getDrillDownReportEvent, comp);

            comp.interaction = this.interaction?.Clone() as StiInteraction;
            if (comp.interaction != null)
                comp.interaction.ParentComponent = comp;

            if (cloneProperties)
                comp.conditions = this.conditions?.Clone() as StiConditionsCollection;

            return comp;
        }

        /// <summary>
        /// Returns a copy of the event which belongs to the given component, or null.
        /// </summary>
        private static T CloneEvent<T>(T ev, StiComponent parent) where T : StiEvent
        {
            if (ev == null) return null;

            var clone = (T)ev.Clone();
            clone.Parent = parent;
            return clone;
        }
        #endregion

        #region IStiStateSaveRestore
        private Hashtable states;

        /// <summary>
        /// Saves the position, the flags and the computed values of the component under a state name.
        /// </summary>
        public virtual void SaveState(string stateName)
        {
            if (states == null)
                states = new Hashtable();

            states[stateName] = new object[]
            {
                clientRectangle, enabled, printable, TagValue, ToolTipValue, HyperlinkValue, BookmarkValue, PointerValue
            };
        }

        /// <summary>
        /// Restores the values saved under the state name; nothing happens when none were saved.
        /// </summary>
        public virtual void RestoreState(string stateName)
        {
            if (states == null) return;

            var values = states[stateName] as object[];
            if (values == null) return;

            clientRectangle = (RectangleD)values[0];
            enabled = (bool)values[1];
            printable = (bool)values[2];
            TagValue = values[3];
            ToolTipValue = values[4];
            HyperlinkValue = values[5];
            BookmarkValue = values[6];
            PointerValue = values[7];
        }

        public virtual void ClearAllStates()
        {
            states = null;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            jObject.AddPropertyStringNullOrEmpty("Name", Name);
            jObject.AddPropertyStringNullOrEmpty("Alias", Alias);
            jObject.AddPropertyStringNullOrEmpty("Guid", Guid);
            jObject.AddPropertyRectangleD("ClientRectangle", ClientRectangle);
            jObject.AddPropertyBool("Enabled", Enabled, true);
            jObject.AddPropertyBool("Printable", Printable, true);
            jObject.AddPropertyBool("CanGrow", CanGrow);
            jObject.AddPropertyBool("CanShrink", CanShrink);
            jObject.AddPropertyBool("GrowToHeight", GrowToHeight);
            jObject.AddPropertyBool("Locked", Locked);
            jObject.AddPropertyBool("Linked", Linked);
            jObject.AddPropertyBool("UseParentStyles", UseParentStyles);
            jObject.AddPropertyStringNullOrEmpty("ComponentStyle", ComponentStyle);
            jObject.AddPropertyEnum("DockStyle", DockStyle, StiDockStyle.None);
            jObject.AddPropertyEnum("Anchor", Anchor, StiAnchorMode.Left | StiAnchorMode.Top);
            jObject.AddPropertyEnum("ShiftMode", ShiftMode, StiShiftMode.IncreasingSize);
            jObject.AddPropertyEnum("PrintOn", PrintOn, StiPrintOnType.AllPages);
            jObject.AddPropertyEnum("Restrictions", Restrictions, StiRestrictions.All);
            jObject.AddPropertyStringNullOrEmpty("Bookmark", Bookmark?.Value);
            jObject.AddPropertyStringNullOrEmpty("Pointer", pointer?.Value);
            jObject.AddPropertyStringNullOrEmpty("Hyperlink", Hyperlink?.Value);
            jObject.AddPropertyStringNullOrEmpty("Tag", Tag?.Value);
            jObject.AddPropertyStringNullOrEmpty("ToolTip", ToolTip?.Value);

            if (interaction != null && !interaction.IsDefault)
                jObject.AddPropertyJObject("Interaction", interaction.SaveToJsonObject(mode));

            if (conditions != null)
                jObject.AddPropertyJObject("Conditions", conditions.SaveToJsonObject(mode));

            if (!string.IsNullOrEmpty(getPointerEvent?.Script))
                jObject.AddPropertyJObject("GetPointerEvent", getPointerEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(getBookmarkEvent?.Script))
                jObject.AddPropertyJObject("GetBookmarkEvent", getBookmarkEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(getHyperlinkEvent?.Script))
                jObject.AddPropertyJObject("GetHyperlinkEvent", getHyperlinkEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(getTagEvent?.Script))
                jObject.AddPropertyJObject("GetTagEvent", getTagEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(getToolTipEvent?.Script))
                jObject.AddPropertyJObject("GetToolTipEvent", getToolTipEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(beforePrintEvent?.Script))
                jObject.AddPropertyJObject("BeforePrintEvent", beforePrintEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(afterPrintEvent?.Script))
                jObject.AddPropertyJObject("AfterPrintEvent", afterPrintEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(clickEvent?.Script))
                jObject.AddPropertyJObject("ClickEvent", clickEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(doubleClickEvent?.Script))
                jObject.AddPropertyJObject("DoubleClickEvent", doubleClickEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(mouseEnterEvent?.Script))
                jObject.AddPropertyJObject("MouseEnterEvent", mouseEnterEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(mouseLeaveEvent?.Script))
                jObject.AddPropertyJObject("MouseLeaveEvent", mouseLeaveEvent.SaveToJsonObject(mode));
            if (!string.IsNullOrEmpty(getDrillDownReportEvent?.Script))
                jObject.AddPropertyJObject("GetDrillDownReportEvent", getDrillDownReportEvent.SaveToJsonObject(mode));

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "Name":
                        this.name = jProp.Value.ToObject<string>();
                        break;

                    case "Alias":
                        this.alias = jProp.Value.ToObject<string>();
                        break;

                    case "Guid":
                        this.Guid = jProp.Value.ToObject<string>();
                        break;

                    case "ClientRectangle":
                        this.clientRectangle = StiJsonReportObjectHelper.DeserializeRectangleD(jProp);
                        break;

                    case "Enabled":
                        this.enabled = jProp.Value.ToObject<bool>();
                        break;

                    case "Printable":
                        this.printable = jProp.Value.ToObject<bool>();
                        break;

                    case "CanGrow":
                        this.canGrow = jProp.Value.ToObject<bool>();
                        break;

                    case "CanShrink":
                        this.canShrink = jProp.Value.ToObject<bool>();
                        break;

                    case "GrowToHeight":
                        this.growToHeight = jProp.Value.ToObject<bool>();
                        break;

                    case "Locked":
                        this.Locked = jProp.Value.ToObject<bool>();
                        break;

                    case "Linked":
                        this.Linked = jProp.Value.ToObject<bool>();
                        break;

                    case "UseParentStyles":
                        this.useParentStyles = jProp.Value.ToObject<bool>();
                        break;

                    case "ComponentStyle":
                        this.componentStyle = jProp.Value.ToObject<string>();
                        break;

                    case "DockStyle":
                        this.dockStyle = (StiDockStyle)Enum.Parse(typeof(StiDockStyle), jProp.Value.ToObject<string>());
                        break;

                    case "Anchor":
                        this.anchor = (StiAnchorMode)Enum.Parse(typeof(StiAnchorMode), jProp.Value.ToObject<string>());
                        break;

                    case "ShiftMode":
                        this.shiftMode = (StiShiftMode)Enum.Parse(typeof(StiShiftMode), jProp.Value.ToObject<string>());
                        break;

                    case "PrintOn":
                        this.printOn = (StiPrintOnType)Enum.Parse(typeof(StiPrintOnType), jProp.Value.ToObject<string>());
                        break;

                    case "Restrictions":
                        this.Restrictions = (StiRestrictions)Enum.Parse(typeof(StiRestrictions), jProp.Value.ToObject<string>());
                        break;

                    case "Bookmark":
                        this.Bookmark = new StiBookmarkExpression(jProp.Value.ToObject<string>());
                        break;

                    case "Hyperlink":
                        this.Hyperlink = new StiHyperlinkExpression(jProp.Value.ToObject<string>());
                        break;

                    case "Pointer":
                        this.Pointer = new StiPointerExpression(jProp.Value.ToObject<string>());
                        break;

                    case "Tag":
                        this.Tag = new StiTagExpression(jProp.Value.ToObject<string>());
                        break;

                    case "ToolTip":
                        this.ToolTip = new StiToolTipExpression(jProp.Value.ToObject<string>());
                        break;

                    case "Interaction":
                        this.Interaction.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "Conditions":
                        this.Conditions.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "GetPointerEvent":
                        this.GetPointerEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "GetBookmarkEvent":
                        this.GetBookmarkEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "GetHyperlinkEvent":
                        this.GetHyperlinkEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "GetTagEvent":
                        this.GetTagEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "GetToolTipEvent":
                        this.GetToolTipEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "BeforePrintEvent":
                        this.BeforePrintEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "AfterPrintEvent":
                        this.AfterPrintEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "ClickEvent":
                        this.ClickEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "DoubleClickEvent":
                        this.DoubleClickEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "MouseEnterEvent":
                        this.MouseEnterEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "MouseLeaveEvent":
                        this.MouseLeaveEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "GetDrillDownReportEvent":
                        this.GetDrillDownReportEvent.LoadFromJsonObject((JObject)jProp.Value);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        private StiRepositoryItems properties;
        /// <summary>
        /// Gets the store of the property values which differ from their defaults.
        /// </summary>
        [Browsable(false)]
        public StiRepositoryItems Properties => properties ?? (properties = new StiRepositoryItems());
        #endregion

        #region IStiName
        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        [StiSerializable]
        [StiCategory("Design")]
        [StiOrder(10)]
        [ParenthesizePropertyName(true)]
        [Description("Gets or sets the name of the component.")]
        public override string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        #endregion

        #region IStiAlias
        private string alias = string.Empty;
        /// <summary>
        /// Gets or sets the text that is shown in the designer instead of the name.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Design")]
        [StiOrder(20)]
        [Description("Gets or sets the text that is shown in the designer instead of the name.")]
        public virtual string Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value;
            }
        }
        #endregion

        #region IStiInherited
        /// <summary>
        /// Gets or sets a value which indicates that the component is inherited from a base report.
        /// </summary>
        [Browsable(false)]
        [StiSerializable]
        [DefaultValue(false)]
        public bool Inherited { get; set; }
        #endregion

        #region IStiComponentGuid
        /// <summary>
        /// Gets or sets the unique identifier of the component.
        /// </summary>
        [Browsable(false)]
        [StiSerializable]
        [DefaultValue(null)]
        public string Guid { get; set; }

        public void NewGuid()
        {
            this.Guid = System.Guid.NewGuid().ToString().Replace("-", "");
        }
        #endregion

        #region IStiReportComponent
        /// <summary>
        /// Returns the key of the component (its Guid); a component without one gets a new key.
        /// </summary>
        public string GetKey()
        {
            return this.Guid = StiKeyHelper.GetOrGeneratedKey(this.Guid);
        }

        public void SetKey(string key)
        {
            this.Guid = key;
        }

        public string GetName()
        {
            return this.Name;
        }

        public IStiApp GetApp()
        {
            return this.Report;
        }

        public IStiReport GetReport()
        {
            return this.Report;
        }
        #endregion

        #region IStiSelect
        private bool isSelected;
        /// <summary>
        /// Gets or sets a value which indicates that the component is selected in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected == value) return;
                isSelected = value;
                if (value)
                    SelectionTick = Environment.TickCount;
            }
        }

        /// <summary>
        /// The moment (tick count) when the component was selected last.
        /// </summary>
        [Browsable(false)]
        public int SelectionTick { get; private set; }

        public virtual void Select()
        {
            IsSelected = true;
        }

        public virtual void Invert()
        {
            IsSelected = !IsSelected;
        }

        public virtual void Reset()
        {
            IsSelected = false;
        }
        #endregion

        #region Format
        /// <summary>
        /// Returns the first object of the component that holds a format (a text format or a value format): the
        /// component itself when it has one, else null.
        /// </summary>
        public virtual object GetFirstFormatObject()
        {
            return this is IStiTextFormat || this is IStiNumberFormat ? this : null;
        }
        #endregion

        #region IStiUnitConvert
        /// <summary>
        /// Converts the position and the size of the component from one unit to another.
        /// </summary>
        public virtual void Convert(StiUnit oldUnit, StiUnit newUnit, bool isReportSnapshot = false)
        {
            var rect = oldUnit.ConvertToHInches(this.ClientRectangle);
            this.ClientRectangle = newUnit.ConvertFromHInches(rect);
        }
        #endregion

        #region IStiGetActualSize
        /// <summary>
        /// Returns the size which the component needs to show its content; by default its own size.
        /// </summary>
        public virtual SizeD GetActualSize()
        {
            return new SizeD(this.Width, this.Height);
        }
        #endregion

        #region Position
        private RectangleD clientRectangle;
        /// <summary>
        /// Gets or sets the position and the size of the component inside its parent, in the report unit.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public virtual RectangleD ClientRectangle
        {
            get
            {
                return clientRectangle;
            }
            set
            {
                clientRectangle = value;
            }
        }

        /// <summary>
        /// Gets or sets the rectangle in which the component is shown; by default its client rectangle.
        /// </summary>
        [Browsable(false)]
        public virtual RectangleD DisplayRectangle
        {
            get
            {
                return ClientRectangle;
            }
            set
            {
                ClientRectangle = value;
            }
        }

        /// <summary>
        /// Gets the rectangle which a new component of this kind gets in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual RectangleD DefaultClientRectangle => new RectangleD(0, 0, 100, 100);

        /// <summary>
        /// Gets or sets the left position of the component.
        /// </summary>
        [StiCategory("Position")]
        [StiOrder(100)]
        [Description("Gets or sets the left position of the component.")]
        public virtual double Left
        {
            get
            {
                return ClientRectangle.Left;
            }
            set
            {
                var rect = ClientRectangle;
                rect.X = value;
                ClientRectangle = rect;
            }
        }

        /// <summary>
        /// Gets or sets the top position of the component.
        /// </summary>
        [StiCategory("Position")]
        [StiOrder(110)]
        [Description("Gets or sets the top position of the component.")]
        public virtual double Top
        {
            get
            {
                return ClientRectangle.Top;
            }
            set
            {
                var rect = ClientRectangle;
                rect.Y = value;
                ClientRectangle = rect;
            }
        }

        /// <summary>
        /// Gets or sets the width of the component.
        /// </summary>
        [StiCategory("Position")]
        [StiOrder(120)]
        [Description("Gets or sets the width of the component.")]
        public virtual double Width
        {
            get
            {
                return ClientRectangle.Width;
            }
            set
            {
                var rect = ClientRectangle;
                rect.Width = value;
                ClientRectangle = rect;
            }
        }

        /// <summary>
        /// Gets or sets the height of the component.
        /// </summary>
        [StiCategory("Position")]
        [StiOrder(130)]
        [Description("Gets or sets the height of the component.")]
        public virtual double Height
        {
            get
            {
                return ClientRectangle.Height;
            }
            set
            {
                var rect = ClientRectangle;
                rect.Height = value;
                ClientRectangle = rect;
            }
        }

        /// <summary>
        /// Gets the right edge of the component.
        /// </summary>
        [Browsable(false)]
        public double Right => Left + Width;

        /// <summary>
        /// Gets the bottom edge of the component.
        /// </summary>
        [Browsable(false)]
        public double Bottom => Top + Height;

        /// <summary>
        /// Gets or sets the minimal size of the component; zero means no limit.
        /// </summary>
        [StiSerializable]
        [StiCategory("Position")]
        [StiOrder(140)]
        public virtual SizeD MinSize { get; set; } = new SizeD(0, 0);

        /// <summary>
        /// Gets or sets the maximal size of the component; zero means no limit.
        /// </summary>
        [StiSerializable]
        [StiCategory("Position")]
        [StiOrder(150)]
        public virtual SizeD MaxSize { get; set; } = new SizeD(0, 0);

        private StiDockStyle dockStyle = StiDockStyle.None;
        /// <summary>
        /// Gets or sets the side of the parent to which the component is docked.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiDockStyle.None)]
        [StiCategory("Position")]
        [StiOrder(160)]
        public virtual StiDockStyle DockStyle
        {
            get
            {
                return dockStyle;
            }
            set
            {
                dockStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates whether the docking of the component is in force.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(true)]
        public bool Dockable { get; set; } = true;

        private StiAnchorMode anchor = StiAnchorMode.Left | StiAnchorMode.Top;
        /// <summary>
        /// Gets or sets the sides of the parent to which the component keeps its distance.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiAnchorMode.Left | StiAnchorMode.Top)]
        [StiCategory("Position")]
        public virtual StiAnchorMode Anchor
        {
            get
            {
                return anchor;
            }
            set
            {
                anchor = value;
            }
        }

        /// <summary>
        /// Gets whether the designer may delete the component (its restrictions allow it).
        /// </summary>
        public bool AllowDelete => (Restrictions & StiRestrictions.AllowDelete) > 0;

        /// <summary>
        /// Clears what the component shows (a page clears its selected components).
        /// </summary>
        public virtual void ClearContents()
        {
            if (this is StiSimpleText text && !Locked)
                text.Text = new StiExpression(string.Empty);
        }

        /// <summary>
        /// Returns the rectangle of a selected component moved and sized by the page's offset (the
        /// designer's drag of the selection, OffsetRectangle); a component not selected keeps its rectangle.
        /// </summary>
        public static RectangleD DoOffsetRect(StiComponent comp, RectangleD rect, RectangleD offset)
        {
            if (comp == null || !comp.IsSelected) return rect;
            return new RectangleD(rect.X + offset.X, rect.Y + offset.Y, rect.Width + offset.Width, rect.Height + offset.Height);
        }

        /// <summary>
        /// Returns the rectangle of the component relative to its page, in the report unit.
        /// </summary>
        public RectangleD ComponentToPage(RectangleD rect)
        {
            var parent = this.Parent;
            while (parent != null && !(parent is StiPage))
            {
                rect.X += parent.Left;
                rect.Y += parent.Top;
                parent = parent.Parent;
            }
            return rect;
        }

        /// <summary>
        /// Returns the point of the component relative to its page, in the report unit.
        /// </summary>
        public PointD ComponentToPage(PointD point)
        {
            var rect = ComponentToPage(new RectangleD(point.X, point.Y, 0, 0));
            return new PointD(rect.X, rect.Y);
        }

        /// <summary>
        /// Returns the rectangle relative to the page converted to the coordinates of the component's parent.
        /// </summary>
        public RectangleD PageToComponent(RectangleD rect)
        {
            var parent = this.Parent;
            while (parent != null && !(parent is StiPage))
            {
                rect.X -= parent.Left;
                rect.Y -= parent.Top;
                parent = parent.Parent;
            }
            return rect;
        }

        /// <summary>
        /// Returns the rectangle (in hundredths of an inch) made smaller by the margins (in hundredths of an inch, whatever
        /// the page's unit); with convert, the margins are multiplied by the zoom of the page.
        /// </summary>
        protected RectangleD ConvertMargins(RectangleD rect, StiMargins margins, bool convert)
        {
            if (margins == null || margins.IsEmpty)
                return rect;

            var factor = convert && Page != null ? Page.Zoom : 1d;
            var left = margins.Left * factor;
            var top = margins.Top * factor;
            var right = margins.Right * factor;
            var bottom = margins.Bottom * factor;

            return new RectangleD(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
        }

        /// <summary>
        /// Returns the rectangle in which the component is painted: relative to the page,
        /// in hundredths of an inch, multiplied by the zoom of the page.
        /// </summary>
        public RectangleD GetPaintRectangle()
        {
            return GetPaintRectangle(true, true);
        }

        /// <summary>
        /// Returns the rectangle in which the component is painted, relative to the page, not
        /// multiplied by the zoom.
        /// </summary>
        public RectangleD GetPaintRectangle(bool convertToHInches)
        {
            return GetPaintRectangle(convertToHInches, false);
        }

        /// <summary>
        /// Returns the rectangle in which the component is painted, relative to the page.
        /// </summary>
        /// <param name="convertToHInches">Convert the rectangle from the report unit to hundredths of an inch.</param>
        /// <param name="useZoom">Multiply the rectangle by the zoom of the page.</param>
        public virtual RectangleD GetPaintRectangle(bool convertToHInches, bool useZoom)
        {
            var rect = ComponentToPage(this.DisplayRectangle);

            var page = this.Page;
            if (convertToHInches && page != null)
                rect = page.Unit.ConvertToHInches(rect);

            if (useZoom && page != null)
            {
                var zoom = page.Zoom;
                rect = new RectangleD(rect.X * zoom, rect.Y * zoom, rect.Width * zoom, rect.Height * zoom);
            }

            return rect;
        }

        /// <summary>
        /// Returns the rectangle in which the component is painted, relative to the page; with useScale it is
        /// multiplied by the zoom of the page as the designer paints it (the mobile designer's image tags).
        /// </summary>
        public RectangleD GetPaintRectangle(bool convertToHInches, bool useZoom, bool useScale)
        {
            var rect = GetPaintRectangle(convertToHInches, useZoom);
            var page = this.Page;
            if (useScale && !useZoom && page != null)
                rect = new RectangleD(rect.X * page.Zoom, rect.Y * page.Zoom, rect.Width * page.Zoom, rect.Height * page.Zoom);

            return rect;
        }

        /// <summary>
        /// Places the component at the rectangle given relative to its page, in the report unit.
        /// </summary>
        public void SetPaintRectangle(RectangleD rect)
        {
            this.ClientRectangle = PageToComponent(rect);
        }

        /// <summary>
        /// Gets the rectangle which the designer marks when the component is selected: the display
        /// rectangle relative to the page, in the report unit.
        /// </summary>
        [Browsable(false)]
        public virtual RectangleD SelectRectangle => ComponentToPage(this.DisplayRectangle);

        /// <summary>
        /// Returns the rectangle in which the component is shown in the designer: relative to the page,
        /// in hundredths of an inch, multiplied by the zoom of the page.
        /// </summary>
        public RectangleD GetDisplayRectangle()
        {
            return GetPaintRectangle(true, true);
        }
        #endregion

        #region Tree
        private StiContainer parent;
        /// <summary>
        /// Gets or sets the container which holds the component.
        /// </summary>
        [Browsable(false)]
        public virtual StiContainer Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        /// <summary>
        /// Returns the container which holds the component (its parent).
        /// </summary>
        public StiContainer GetContainer()
        {
            return Parent;
        }

        private StiPage page;
        /// <summary>
        /// Gets or sets the page on which the component is placed.
        /// </summary>
        [Browsable(false)]
        public virtual StiPage Page
        {
            get
            {
                if (page != null) return page;
                return parent?.Page;
            }
            set
            {
                page = value;
            }
        }

        private StiReport report;
        /// <summary>
        /// Gets or sets the report in which the component is placed.
        /// </summary>
        [Browsable(false)]
        public virtual StiReport Report
        {
            get
            {
                if (report != null) return report;
                var page = this.Page;
                return page == null || page == this ? null : page.Report;
            }
            set
            {
                report = value;
            }
        }

        /// <summary>
        /// Gets a value which indicates that the report of the component is being designed.
        /// </summary>
        [Browsable(false)]
        public bool IsDesigning => Report != null && Report.IsDesigning;

        /// <summary>
        /// Gets a value which indicates that the report of the component is being printed.
        /// </summary>
        [Browsable(false)]
        public bool IsPrinting => Report != null && Report.IsPrinting;

        /// <summary>
        /// Gets a value which indicates that the report of the component is being exported.
        /// </summary>
        [Browsable(false)]
        public bool IsExporting => Report != null && Report.IsExporting;

        /// <summary>
        /// Gets or sets the values that the drill-down of the rendered component hands to the report it
        /// opens, by the names of its variables.
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.Dictionary<string, object> DrillDownParameters { get; set; }

        /// <summary>
        /// Returns true when the component can be placed into the given component.
        /// </summary>
        public virtual bool CanContainIn(StiComponent component)
        {
            return component is StiContainer && component != this;
        }

        /// <summary>
        /// Gets a value which indicates that the component is a cross component, placed from left to right.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsCross => false;

        /// <summary>
        /// Creates a new component of the same kind.
        /// </summary>
        public virtual StiComponent CreateNew()
        {
            return (StiComponent)Activator.CreateInstance(this.GetType());
        }

        /// <summary>
        /// Returns the nearest data band among the parents of the component or null.
        /// </summary>
        public virtual StiDataBand GetDataBand()
        {
            var parent = this.Parent;
            while (parent != null)
            {
                if (parent is StiDataBand dataBand) return dataBand;
                parent = parent.Parent;
            }
            return null;
        }

        /// <summary>
        /// Returns the nearest group header band among the parents of the component or null.
        /// </summary>
        public StiGroupHeaderBand GetGroupHeaderBand()
        {
            var parent = this.Parent;
            while (parent != null)
            {
                if (parent is StiGroupHeaderBand band) return band;
                parent = parent.Parent;
            }
            return null;
        }
        #endregion

        #region Behavior
        private bool enabled = true;
        /// <summary>
        /// Gets or sets a value which indicates whether the component is taken into account when rendering.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        [Description("Gets or sets a value which indicates whether the component is taken into account when rendering.")]
        public virtual bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Gets the computed enabled state of the component.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabled => Enabled;

        private bool printable = true;
        /// <summary>
        /// Gets or sets a value which indicates whether the component is printed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool Printable
        {
            get
            {
                return printable;
            }
            set
            {
                printable = value;
            }
        }

        private bool canGrow;
        /// <summary>
        /// Gets or sets a value which indicates whether the component can grow to show its content.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool CanGrow
        {
            get
            {
                return canGrow;
            }
            set
            {
                canGrow = value;
            }
        }

        private bool canShrink;
        /// <summary>
        /// Gets or sets a value which indicates whether the component can shrink to its content.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool CanShrink
        {
            get
            {
                return canShrink;
            }
            set
            {
                canShrink = value;
            }
        }

        private bool growToHeight;
        /// <summary>
        /// Gets or sets a value which indicates whether the component grows to the bottom of its parent.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool GrowToHeight
        {
            get
            {
                return growToHeight;
            }
            set
            {
                growToHeight = value;
            }
        }

        private StiShiftMode shiftMode = StiShiftMode.IncreasingSize;
        /// <summary>
        /// Gets or sets how the component moves when components above it grow or shrink.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiShiftMode.IncreasingSize)]
        [StiCategory("Behavior")]
        [Editor("Stimulsoft.Report.Components.Design.StiShiftModeEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiShiftMode ShiftMode
        {
            get
            {
                return shiftMode;
            }
            set
            {
                shiftMode = value;
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates whether the component moves when components above it grow.
        /// </summary>
        [Browsable(false)]
        public bool Shift
        {
            get
            {
                return (ShiftMode & StiShiftMode.IncreasingSize) > 0;
            }
            set
            {
                if (value)
                    ShiftMode |= StiShiftMode.IncreasingSize;
                else
                    ShiftMode &= ~StiShiftMode.IncreasingSize;
            }
        }

        private StiPrintOnType printOn = StiPrintOnType.AllPages;
        /// <summary>
        /// Gets or sets on which pages the component is printed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPrintOnType.AllPages)]
        [StiCategory("Behavior")]
        public virtual StiPrintOnType PrintOn
        {
            get
            {
                return printOn;
            }
            set
            {
                printOn = value;
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates that the component cannot be moved or resized in the designer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Design")]
        public virtual bool Locked { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the component moves together with its parent only.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Design")]
        public virtual bool Linked { get; set; }

        /// <summary>
        /// Gets or sets the restrictions of the component in the designer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiRestrictions.All)]
        [StiCategory("Design")]
        [Editor("Stimulsoft.Report.Components.Design.StiRestrictionsModeEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiRestrictions Restrictions { get; set; } = StiRestrictions.All;

        /// <summary>
        /// Gets or sets the highlight state of the component in the designer.
        /// </summary>
        [Browsable(false)]
        public StiHighlightState HighlightState { get; set; } = StiHighlightState.Hide;

        /// <summary>
        /// Gets a value which indicates that the designer redraws the component when the mouse moves over it
        /// (its painter shows the hovered state, HighlightState).
        /// </summary>
        [Browsable(false)]
        public virtual bool InvalidateOnMouseOver => false;

        /// <summary>
        /// Gets or sets a value which indicates that the component was already rendered.
        /// </summary>
        [Browsable(false)]
        public bool IsRendered { get; set; }

        /// <summary>
        /// Gets or sets how many times the component was rendered.
        /// </summary>
        [Browsable(false)]
        public int RenderedCount { get; set; }

        /// <summary>
        /// Gets or sets the placement of the component in the rendered report (the band kind it comes from).
        /// </summary>
        [Browsable(false)]
        public string ComponentPlacement { get; set; }
        #endregion

        #region Appearance
        private bool useParentStyles;
        /// <summary>
        /// Gets or sets a value which indicates that the component uses the styles of its parent.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Appearance")]
        public virtual bool UseParentStyles
        {
            get
            {
                return useParentStyles;
            }
            set
            {
                useParentStyles = value;
            }
        }

        private string componentStyle = string.Empty;
        /// <summary>
        /// Gets or sets the name of the style of the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        [StiWpfEditor(StiWpfEditorType.StyleEditor)]
        [Editor("Stimulsoft.Report.Design.StiStyleEditor, Stimulsoft.Report.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual string ComponentStyle
        {
            get
            {
                return componentStyle;
            }
            set
            {
                componentStyle = value ?? string.Empty;
                // A style named in the designer (the property grid, the style toolbar) gives its settings at once; a
                // report being loaded keeps the settings it was saved with.
                if (Report != null && !Report.IsSerializing)
                    Report.Styles[componentStyle]?.SetStyleToComponent(this);
            }
        }
        #endregion

        #region Interaction and conditions
        private StiInteraction interaction;
        /// <summary>
        /// Gets or sets the interaction of the component (sorting, drill-down, collapsing, bookmarks).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Behavior")]
        [StiWpfEditor(StiWpfEditorType.InteractionEditor)]
        public virtual StiInteraction Interaction
        {
            get
            {
                if (interaction == null)
                {
                    interaction = CreateInteraction();
                    interaction.ParentComponent = this;
                }
                return interaction;
            }
            set
            {
                interaction = value;
                if (value != null)
                    value.ParentComponent = this;
            }
        }

        /// <summary>
        /// Creates the interaction which the component gets when none is set.
        /// </summary>
        protected virtual StiInteraction CreateInteraction()
        {
            return new StiInteraction();
        }

        private StiConditionsCollection conditions;
        /// <summary>
        /// Gets or sets the collection of conditions of the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Appearance")]
        [StiWpfEditor(StiWpfEditorType.ConditionsCollectionEditor)]
        public virtual StiConditionsCollection Conditions
        {
            get
            {
                return conditions ?? (conditions = new StiConditionsCollection());
            }
            set
            {
                conditions = value;
            }
        }
        #endregion

        #region Expressions
        /// <summary>
        /// Gets or sets the expression of the bookmark of the component (the one of its interaction).
        /// </summary>
        [StiSerializable]
        [StiCategory("Navigation")]
        public virtual StiBookmarkExpression Bookmark
        {
            get
            {
                return Interaction.Bookmark;
            }
            set
            {
                Interaction.Bookmark = value;
            }
        }

        private StiPointerExpression pointer;
        /// <summary>
        /// Gets or sets the expression of the pointer of the component: the entry of the report's table of contents
        /// that the component marks (none where it is empty).
        /// </summary>
        [StiSerializable]
        [StiCategory("Navigation")]
        public virtual StiPointerExpression Pointer
        {
            get
            {
                return pointer ?? (pointer = new StiPointerExpression());
            }
            set
            {
                pointer = value;
            }
        }

        /// <summary>
        /// Gets or sets the expression of the hyperlink of the component (the one of its interaction).
        /// </summary>
        [StiSerializable]
        [StiCategory("Navigation")]
        public virtual StiHyperlinkExpression Hyperlink
        {
            get
            {
                return Interaction.Hyperlink;
            }
            set
            {
                Interaction.Hyperlink = value;
            }
        }

        /// <summary>
        /// Gets or sets the expression of the tag of the component (the one of its interaction).
        /// </summary>
        [StiSerializable]
        [StiCategory("Design")]
        public virtual StiTagExpression Tag
        {
            get
            {
                return Interaction.Tag;
            }
            set
            {
                Interaction.Tag = value;
            }
        }

        /// <summary>
        /// Gets or sets the expression of the tool tip of the component (the one of its interaction).
        /// </summary>
        [StiSerializable]
        [StiCategory("Navigation")]
        public virtual StiToolTipExpression ToolTip
        {
            get
            {
                return Interaction.ToolTip;
            }
            set
            {
                Interaction.ToolTip = value;
            }
        }

        /// <summary>
        /// Gets or sets the computed value of the bookmark; a saved document keeps it for its viewers.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public object BookmarkValue { get; set; }

        /// <summary>
        /// Gets or sets the computed value of the hyperlink; a saved document keeps it for its viewers.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public object HyperlinkValue { get; set; }

        /// <summary>
        /// Gets or sets the computed value of the tag.
        /// </summary>
        [Browsable(false)]
        public object TagValue { get; set; }

        /// <summary>
        /// Gets or sets the computed value of the tool tip; a saved document keeps it for its viewers.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public object ToolTipValue { get; set; }

        /// <summary>
        /// Gets or sets the computed value of the pointer.
        /// </summary>
        [Browsable(false)]
        public object PointerValue { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Returns the collection of the events of the component.
        /// </summary>
        public virtual StiEventsCollection GetEvents()
        {
            var events = new StiEventsCollection();
            events.Add(GetPointerEvent);
            events.Add(GetBookmarkEvent);
            events.Add(GetHyperlinkEvent);
            events.Add(GetTagEvent);
            events.Add(GetToolTipEvent);
            events.Add(BeforePrintEvent);
            events.Add(AfterPrintEvent);
            events.Add(ClickEvent);
            events.Add(DoubleClickEvent);
            events.Add(MouseEnterEvent);
            events.Add(MouseLeaveEvent);
            events.Add(GetDrillDownReportEvent);
            return events;
        }

        private StiGetPointerEvent getPointerEvent;
        [StiSerializable]
        [StiCategory("ValueEvents")]
        public virtual StiGetPointerEvent GetPointerEvent
        {
            get
            {
                return getPointerEvent ?? (getPointerEvent = new StiGetPointerEvent(this));
            }
            set
            {
                getPointerEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiGetBookmarkEvent getBookmarkEvent;
        [StiSerializable]
        [StiCategory("NavigationEvents")]
        public virtual StiGetBookmarkEvent GetBookmarkEvent
        {
            get
            {
                return getBookmarkEvent ?? (getBookmarkEvent = new StiGetBookmarkEvent(this));
            }
            set
            {
                getBookmarkEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiGetHyperlinkEvent getHyperlinkEvent;
        [StiSerializable]
        [StiCategory("NavigationEvents")]
        public virtual StiGetHyperlinkEvent GetHyperlinkEvent
        {
            get
            {
                return getHyperlinkEvent ?? (getHyperlinkEvent = new StiGetHyperlinkEvent(this));
            }
            set
            {
                getHyperlinkEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiGetTagEvent getTagEvent;
        [StiSerializable]
        [StiCategory("ValueEvents")]
        public virtual StiGetTagEvent GetTagEvent
        {
            get
            {
                return getTagEvent ?? (getTagEvent = new StiGetTagEvent(this));
            }
            set
            {
                getTagEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiGetToolTipEvent getToolTipEvent;
        [StiSerializable]
        [StiCategory("ValueEvents")]
        public virtual StiGetToolTipEvent GetToolTipEvent
        {
            get
            {
                return getToolTipEvent ?? (getToolTipEvent = new StiGetToolTipEvent(this));
            }
            set
            {
                getToolTipEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiBeforePrintEvent beforePrintEvent;
        [StiSerializable]
        [StiCategory("PrintEvents")]
        public virtual StiBeforePrintEvent BeforePrintEvent
        {
            get
            {
                return beforePrintEvent ?? (beforePrintEvent = new StiBeforePrintEvent(this));
            }
            set
            {
                beforePrintEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiAfterPrintEvent afterPrintEvent;
        [StiSerializable]
        [StiCategory("PrintEvents")]
        public virtual StiAfterPrintEvent AfterPrintEvent
        {
            get
            {
                return afterPrintEvent ?? (afterPrintEvent = new StiAfterPrintEvent(this));
            }
            set
            {
                afterPrintEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiClickEvent clickEvent;
        [StiSerializable]
        [StiCategory("MouseEvents")]
        public virtual StiClickEvent ClickEvent
        {
            get
            {
                return clickEvent ?? (clickEvent = new StiClickEvent(this));
            }
            set
            {
                clickEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiDoubleClickEvent doubleClickEvent;
        [StiSerializable]
        [StiCategory("MouseEvents")]
        public virtual StiDoubleClickEvent DoubleClickEvent
        {
            get
            {
                return doubleClickEvent ?? (doubleClickEvent = new StiDoubleClickEvent(this));
            }
            set
            {
                doubleClickEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiMouseEnterEvent mouseEnterEvent;
        [StiSerializable]
        [StiCategory("MouseEvents")]
        public virtual StiMouseEnterEvent MouseEnterEvent
        {
            get
            {
                return mouseEnterEvent ?? (mouseEnterEvent = new StiMouseEnterEvent(this));
            }
            set
            {
                mouseEnterEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiMouseLeaveEvent mouseLeaveEvent;
        [StiSerializable]
        [StiCategory("MouseEvents")]
        public virtual StiMouseLeaveEvent MouseLeaveEvent
        {
            get
            {
                return mouseLeaveEvent ?? (mouseLeaveEvent = new StiMouseLeaveEvent(this));
            }
            set
            {
                mouseLeaveEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private StiGetDrillDownReportEvent getDrillDownReportEvent;
        [StiSerializable]
        [StiCategory("NavigationEvents")]
        public virtual StiGetDrillDownReportEvent GetDrillDownReportEvent
        {
            get
            {
                return getDrillDownReportEvent ?? (getDrillDownReportEvent = new StiGetDrillDownReportEvent(this));
            }
            set
            {
                getDrillDownReportEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        /// <summary>
        /// Occurs before the component is printed.
        /// </summary>
        public event EventHandler BeforePrint;

        /// <summary>
        /// Occurs after the component is printed.
        /// </summary>
        public event EventHandler AfterPrint;

        /// <summary>
        /// Occurs when the user clicks the component in the viewer.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Occurs when the user double-clicks the component in the viewer.
        /// </summary>
        public event EventHandler DoubleClick;

        /// <summary>
        /// Occurs when the mouse pointer enters the component in the viewer.
        /// </summary>
        public event EventHandler MouseEnter;

        /// <summary>
        /// Occurs when the mouse pointer leaves the component in the viewer.
        /// </summary>
        public event EventHandler MouseLeave;

        /// <summary>
        /// Occurs before the component is painted.
        /// </summary>
        public event EventHandler<StiPaintEventArgs> Painting;

        /// <summary>
        /// Occurs after the component is painted.
        /// </summary>
        public event EventHandler<StiPaintEventArgs> Painted;

        public void InvokeBeforePrint(object sender, EventArgs e)
        {
            OnBeforePrint(e);
            BeforePrint?.Invoke(sender, e);
        }

        protected virtual void OnBeforePrint(EventArgs e)
        {
        }

        public void InvokeAfterPrint(object sender, EventArgs e)
        {
            OnAfterPrint(e);
            AfterPrint?.Invoke(sender, e);
        }

        protected virtual void OnAfterPrint(EventArgs e)
        {
        }

        private System.ComponentModel.EventHandlerList events;
        /// <summary>
        /// The handlers of the events that a component keeps by a key of its own (a button's CheckedChanged).
        /// </summary>
        protected System.ComponentModel.EventHandlerList Events => events ?? (events = new System.ComponentModel.EventHandlerList());

        /// <summary>
        /// Calls the handlers added in Events under the key.
        /// </summary>
        protected void InvokeEventHandler(object key, object sender, EventArgs e)
        {
            (Events[key] as EventHandler)?.Invoke(sender, e);
        }

        /// <summary>
        /// Runs the script of the event where it is no code of the report's class: a C# or VB script is compiled into
        /// the report and runs through its handlers (InvokeEventHandler); a JavaScript report's script goes to
        /// StiScriptHelper.InvokeScript.
        /// </summary>
        protected void InvokeScript(StiEvent stiEvent, object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(stiEvent?.Script) && StiScriptHelper.IsScriptInExpression(stiEvent.Script, Report))
                StiScriptHelper.InvokeScript(Report, stiEvent.Script);
        }

        /// <summary>
        /// Runs the Blockly blocks of the event. Stand-in: the program holds no Blockly runner (its Blockly editor is a
        /// stand-in too), so no blocks run.
        /// </summary>
        protected void InvokeBlockly(StiEvent stiEvent, object sender, EventArgs e)
        {
        }

        public void InvokeClick(object sender, EventArgs e)
        {
            Click?.Invoke(sender, e);
        }

        public void InvokeDoubleClick(object sender, EventArgs e)
        {
            DoubleClick?.Invoke(sender, e);
        }

        public void InvokeMouseEnter(object sender, EventArgs e)
        {
            MouseEnter?.Invoke(sender, e);
        }

        public void InvokeMouseLeave(object sender, EventArgs e)
        {
            MouseLeave?.Invoke(sender, e);
        }

        /// <summary>
        /// Occurs when a viewer takes the report of the component's drill-down.
        /// </summary>
        public event StiGetDrillDownReportEventHandler GetDrillDownReport;

        public void InvokeGetDrillDownReport(object sender, StiGetDrillDownReportEventArgs e)
        {
            GetDrillDownReport?.Invoke(sender, e);
        }

        public void InvokePainting(StiComponent sender, StiPaintEventArgs e)
        {
            Painting?.Invoke(sender, e);
        }

        public void InvokePainted(StiComponent sender, StiPaintEventArgs e)
        {
            Painted?.Invoke(sender, e);
        }
        #endregion

        #region Toolbox and designer
        /// <summary>
        /// Gets the position of the component in the toolbox.
        /// </summary>
        [Browsable(false)]
        public virtual int ToolboxPosition => 0;

        /// <summary>
        /// Gets the category of the toolbox in which the component is shown.
        /// </summary>
        [Browsable(false)]
        public virtual StiToolboxCategory ToolboxCategory => StiToolboxCategory.Components;

        /// <summary>
        /// Gets or sets a value which indicates that the component is shown in the toolbox of the designer.
        /// </summary>
        [Browsable(false)]
        public bool PlaceOnToolbox { get; set; } = true;

        /// <summary>
        /// Gets the priority of the component: components with a lower priority are placed first.
        /// </summary>
        [Browsable(false)]
        public virtual int Priority => 0;

        /// <summary>
        /// Gets the localized name of the component kind.
        /// </summary>
        [Browsable(false)]
        public virtual string LocalizedName => StiLocalization.Get("Components", GetType().Name);

        /// <summary>
        /// Gets the localized category of the component kind.
        /// </summary>
        [Browsable(false)]
        public virtual string LocalizedCategory => StiLocalization.Get("Report", "Components");

        /// <summary>
        /// The address of the help page of the component (the dashboards' elements name theirs); null where it has none.
        /// </summary>
        [Browsable(false)]
        public virtual string HelpUrl => null;

        /// <summary>
        /// Gets the identifier of the component kind.
        /// </summary>
        [Browsable(false)]
        public virtual StiComponentId ComponentId => StiComponentId.StiComponent;

        /// <summary>
        /// Gets the type of the component in the render: simple, master, detail or static.
        /// </summary>
        [Browsable(false)]
        public virtual StiComponentType ComponentType => StiComponentType.Simple;

        /// <summary>
        /// Gets a value which indicates that no event of the component has a script.
        /// </summary>
        [Browsable(false)]
        public bool IsEventEmpty
        {
            get
            {
                foreach (var ev in GetEvents())
                {
                    if (!string.IsNullOrEmpty(ev.Script))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the text that the designer shows over the component for the quick info type of
        /// the report: its name, its alias or the names of the events that have a script.
        /// </summary>
        public virtual string GetQuickInfo()
        {
            switch (Report?.Info.QuickInfoType)
            {
                case Stimulsoft.Report.Design.StiQuickInfoType.ShowAliases:
                    return string.IsNullOrEmpty(Alias) ? Name : Alias;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowEvents:
                    var names = new System.Collections.Generic.List<string>();
                    foreach (var ev in GetEvents())
                    {
                        if (!string.IsNullOrEmpty(ev.Script))
                            names.Add(ev.GetType().Name.Replace("Sti", string.Empty).Replace("Event", string.Empty));
                    }
                    return string.Join(", ", names);

                default:
                    return Name;
            }
        }
        #endregion

        #region Paint and export
        /// <summary>
        /// Paints the component. On a System.Drawing.Graphics the Gdi painter named by the
        /// StiGdiPainter attribute of the component type draws it, on another context (the
        /// DrawingContext of the WPF viewers and designers) its Wpf painter (both raise the Painting
        /// and Painted events); a type without a painter, or no context, only raises the events.
        /// </summary>
        public virtual void Paint(StiPaintEventArgs e)
        {
            if (e.Context != null)
            {
                var guiMode = e.Context is System.Drawing.Graphics ? StiGuiMode.Gdi : StiGuiMode.Wpf;
                var painter = Stimulsoft.Report.Painters.StiPainter.GetPainter(this.GetType(), guiMode);
                if (painter != null)
                {
                    painter.Paint(this, e);
                    return;
                }
            }

            InvokePainting(this, e);
            InvokePainted(this, e);
        }

        /// <summary>
        /// Paints the highlight of the component in the designer with the painter of the context.
        /// </summary>
        public virtual void PaintHighlight(StiPaintEventArgs e)
        {
            if (e.Context == null)
                return;

            var guiMode = e.Context is System.Drawing.Graphics ? StiGuiMode.Gdi : StiGuiMode.Wpf;
            Stimulsoft.Report.Painters.StiPainter.GetPainter(this.GetType(), guiMode)?.PaintHighlight(this, e);
        }

        /// <summary>
        /// Returns true when the component is exported as an image to the given format.
        /// </summary>
        public virtual bool IsExportAsImage(StiExportFormat format)
        {
            return false;
        }
        #endregion

        #region Undo and redo
        /// <summary>
        /// Restores the component from an undo/redo snapshot: each public field of the snapshot is
        /// written to the writable property of the same name. Snapshots of borders, brushes and the
        /// like are turned back into their objects, arrays of them into collections, and strings into
        /// expressions.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoComponentInfo info)
        {
            if (info == null) return;

            var type = this.GetType();
            foreach (var field in info.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var prop = type.GetProperty(field.Name, BindingFlags.Public | BindingFlags.Instance);
                if (prop == null || !prop.CanWrite || prop.GetIndexParameters().Length > 0) continue;

                var value = ConvertUndoRedoValue(field.GetValue(info), prop.PropertyType);
                if (value == null && prop.PropertyType.IsValueType) continue;
                if (value != null && !prop.PropertyType.IsInstanceOfType(value)) continue;

                prop.SetValue(this, value, null);
            }
        }

        private static object ConvertUndoRedoValue(object value, Type targetType)
        {
            if (value == null || targetType.IsInstanceOfType(value))
                return value;

            var convertFrom = value.GetType().GetMethod("ConvertFrom", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (convertFrom != null)
                return convertFrom.Invoke(value, null);

            if (value is Array array && typeof(IList).IsAssignableFrom(targetType) && targetType.GetConstructor(Type.EmptyTypes) != null)
            {
                var list = (IList)Activator.CreateInstance(targetType);
                foreach (var item in array)
                {
                    var converted = item?.GetType().GetMethod("ConvertFrom", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke(item, null) ?? item;
                    if (converted != null)
                        list.Add(converted);
                }
                return list;
            }

            if (value is string text && targetType.GetConstructor(new[] { typeof(string) }) != null)
                return Activator.CreateInstance(targetType, text);

            return null;
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Returns the name of the component as the designer's lists show it (a page as its tab): its alias alone with
        /// <paramref name="onlyAlias"/> (when it has one), else its name.
        /// </summary>
        public string ToString(bool onlyAlias)
        {
            return onlyAlias && !string.IsNullOrEmpty(Alias) ? Alias : Name;
        }
        #endregion

        #region Constructors
        protected StiComponent() : this(RectangleD.Empty)
        {
        }

        protected StiComponent(RectangleD rect)
        {
            this.clientRectangle = rect;
        }
        #endregion
    }
}
