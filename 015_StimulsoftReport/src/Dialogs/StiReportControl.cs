using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// The base of the controls of a report form: a component of the form that the dialogs provider shows as a
    /// control of the dialog window; its properties follow the control and the control follows them.
    /// </summary>
    [Stimulsoft.Report.Painters.StiGdiPainter(typeof(Stimulsoft.Report.Painters.StiReportControlGdiPainter))]
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Report.Dialogs.Design.StiReportControlDesigner, Stimulsoft.Report.Design")]
    [Stimulsoft.Report.Components.Design.StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfReportControlDesigner, Stimulsoft.Report.WpfDesign")]
    public abstract class StiReportControl : StiContainer, IStiReportControl
    {
        #region Properties
        [StiSerializable]
        public Color BackColor { get; set; } = SystemColors.Control;

        [StiSerializable]
        public Color ForeColor { get; set; } = SystemColors.ControlText;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);

        /// <summary>
        /// Gets or sets the data column (or variable) whose value becomes the tag of the control.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string TagValueBinding { get; set; } = string.Empty;

        [Browsable(false)]
        public StiForm Form => Page as StiForm;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [Browsable(false)]
        public Point Location => new Point((int)Left, (int)Top);

        [Browsable(false)]
        public Size Size => new Size((int)Width, (int)Height);

        /// <summary>
        /// Gets whether the control holds other controls (its Components); the engine's controls hold none.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsReportContainer => false;

        [Browsable(false)]
        public virtual StiComponentsCollection Components => components ?? (components = new StiComponentsCollection());
        private StiComponentsCollection components;

        /// <summary>
        /// Gets or sets the WPF element that the WPF dialogs provider shows for the control.
        /// </summary>
        [Browsable(false)]
        public object ControlWpf { get; set; }
        #endregion

        #region Events
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event System.Windows.Forms.MouseEventHandler MouseDown;
        public event System.Windows.Forms.MouseEventHandler MouseUp;
        public event System.Windows.Forms.MouseEventHandler MouseMove;

        public void InvokeEnter(EventArgs e) => Enter?.Invoke(this, e);

        public void InvokeLeave(EventArgs e) => Leave?.Invoke(this, e);

        public void InvokeMouseDown(System.Windows.Forms.MouseEventArgs e) => MouseDown?.Invoke(this, e);

        public void InvokeMouseUp(System.Windows.Forms.MouseEventArgs e) => MouseUp?.Invoke(this, e);

        public void InvokeMouseMove(System.Windows.Forms.MouseEventArgs e) => MouseMove?.Invoke(this, e);

        /// <summary>
        /// Gives the control the values of its Tag and ToolTip expressions where no binding or event gave one (no script
        /// runs here).
        /// </summary>
        public void InvokeEvents()
        {
            if (TagValue == null && !string.IsNullOrEmpty(Tag?.Value)) TagValue = Tag.Value;
            if (ToolTipValue == null && !string.IsNullOrEmpty(ToolTip?.Value)) ToolTipValue = ToolTip.Value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the event that a double click on the control opens in the designer: its Click event, which the
        /// dialogs provider raises when the control of the window is clicked.
        /// </summary>
        public virtual StiEvent GetDefaultEvent()
        {
            return ClickEvent;
        }

        /// <summary>
        /// Tells the form that a property changed, so that the window follows.
        /// </summary>
        protected void OnPropertyUpdate(string propertyName)
        {
            Form?.InvokeReportControlUpdate(this, new StiReportControlUpdateEventArgs(propertyName));
        }
        #endregion

        #region Json
        /// <summary>
        /// Saves the colors, the font and the serializable properties that the kind of control adds (texts, numbers,
        /// flags, dates) that differ from their defaults.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, SystemColors.Control);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, SystemColors.ControlText);
            jObject.AddPropertyFont(nameof(Font), Font);

            foreach (var prop in GetControlProperties())
            {
                var value = prop.GetValue(this, null);
                var defaultValue = prop.GetCustomAttribute<DefaultValueAttribute>();
                if (value == null || defaultValue != null && Equals(defaultValue.Value, value)) continue;

                jObject.Add(prop.Name, value is DateTime date ? date.ToString("o", CultureInfo.InvariantCulture) : System.Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(BackColor)) BackColor = property.DeserializeColor();
                else if (property.Name == nameof(ForeColor)) ForeColor = property.DeserializeColor();
                else if (property.Name == nameof(Font)) Font = property.DeserializeFont(Font);
            }

            foreach (var prop in GetControlProperties())
            {
                var property = jObject.Property(prop.Name);
                if (property == null) continue;

                var text = property.Value.ToString();
                prop.SetValue(this, prop.PropertyType.IsEnum ? Enum.Parse(prop.PropertyType, text) :
                    prop.PropertyType == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) :
                    System.Convert.ChangeType(text, prop.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }

        private System.Collections.Generic.IEnumerable<PropertyInfo> GetControlProperties()
        {
            foreach (var prop in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = prop.PropertyType;
                if (typeof(StiReportControl).IsAssignableFrom(prop.DeclaringType) && prop.CanWrite && prop.GetIndexParameters().Length == 0 &&
                    prop.GetCustomAttribute<StiSerializableAttribute>() != null &&
                    (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(DateTime)))
                    yield return prop;
            }
        }
        #endregion

        protected StiReportControl() : this(RectangleD.Empty)
        {
        }

        protected StiReportControl(RectangleD rect) : base(rect)
        {
        }
    }
}
