using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a form of a report: a page that is not printed, whose controls the dialogs provider shows as a
    /// dialog window before the report is rendered (or after it, by its StartMode).
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Report.Dialogs.Design.StiFormDesigner, Stimulsoft.Report.Design")]
    [Stimulsoft.Report.Components.Design.StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfFormDesigner, Stimulsoft.Report.WpfDesign")]
    public class StiForm : StiPage, IStiForm
    {
        #region Properties
        /// <summary>
        /// Gets or sets the caption of the window.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiFormStartMode.OnStart)]
        public StiFormStartMode StartMode { get; set; } = StiFormStartMode.OnStart;

        /// <summary>
        /// Gets or sets a value which indicates whether the form is shown.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiSerializable]
        public Color BackColor { get; set; } = SystemColors.Control;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);

        /// <summary>
        /// Gets or sets the result of the window: OK lets the report render.
        /// </summary>
        [Browsable(false)]
        public DialogResult DialogResult { get; set; } = DialogResult.None;

        [StiSerializable]
        [DefaultValue(FormWindowState.Normal)]
        public FormWindowState WindowState { get; set; } = FormWindowState.Normal;

        [StiSerializable]
        [DefaultValue(FormStartPosition.CenterScreen)]
        public FormStartPosition StartPosition { get; set; } = FormStartPosition.CenterScreen;

        [Browsable(false)]
        public Point Location => new Point((int)Left, (int)Top);

        [Browsable(false)]
        public Size Size => new Size((int)Width, (int)Height);

        /// <summary>
        /// Gets or sets the window that the WPF dialogs provider shows for the form.
        /// </summary>
        [Browsable(false)]
        public object ControlWpf { get; set; }

        public override string LocalizedName => StiLocalization.Get("Components", "StiForm");
        #endregion

        #region ICloneable
        public override object Clone(bool cloneProperties, bool cloneComponents)
        {
            var form = (StiForm)base.Clone(cloneProperties, cloneComponents);

            form.loadFormEvent = this.loadFormEvent?.Clone() as StiLoadFormEvent;
            if (form.loadFormEvent != null)
                form.loadFormEvent.Parent = form;

            return form;
        }
        #endregion

        #region Events
        public override StiEventsCollection GetEvents()
        {
            var events = base.GetEvents();
            events.Add(LoadFormEvent);
            return events;
        }

        /// <summary>
        /// Returns the event that a double click on the form opens in the designer: its LoadForm event.
        /// </summary>
        public StiEvent GetDefaultEvent()
        {
            return LoadFormEvent;
        }

        private StiLoadFormEvent loadFormEvent;
        /// <summary>
        /// Gets or sets the script of the event which occurs when the window of the form is made, before it is shown.
        /// </summary>
        [StiSerializable]
        public StiLoadFormEvent LoadFormEvent
        {
            get
            {
                return loadFormEvent ?? (loadFormEvent = new StiLoadFormEvent(this));
            }
            set
            {
                loadFormEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        /// <summary>
        /// Occurs when the window of the form is made, before it is shown.
        /// </summary>
        public event EventHandler LoadForm;

        /// <summary>
        /// Occurs when the window of the form is closed.
        /// </summary>
        public event EventHandler ClosedForm;

        /// <summary>
        /// Occurs when the window of the form is about to close; the handler may cancel it.
        /// </summary>
        public event CancelEventHandler ClosingForm;

        /// <summary>
        /// Occurs when the report asks the window of the form to close.
        /// </summary>
        public event EventHandler FormClose;

        /// <summary>
        /// Occurs when a property of a control of the form changes.
        /// </summary>
        public event StiReportControlUpdateEventHandler ReportControlUpdate;

        public void InvokeLoadForm(EventArgs e)
        {
            LoadForm?.Invoke(this, e);
        }

        public void InvokeClosingForm(CancelEventArgs e)
        {
            ClosingForm?.Invoke(this, e);
        }

        public void InvokeClosedForm(EventArgs e)
        {
            ClosedForm?.Invoke(this, e);
        }

        /// <summary>
        /// Closes the window of the form with the result.
        /// </summary>
        public void Close(DialogResult result)
        {
            this.DialogResult = result;
            FormClose?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeReportControlUpdate(object sender, StiReportControlUpdateEventArgs e)
        {
            ReportControlUpdate?.Invoke(sender, e);
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyEnum(nameof(StartMode), StartMode, StiFormStartMode.OnStart);
            jObject.AddPropertyBool(nameof(Visible), Visible, true);
            jObject.AddPropertyEnum(nameof(WindowState), WindowState, FormWindowState.Normal);
            jObject.AddPropertyEnum(nameof(StartPosition), StartPosition, FormStartPosition.CenterScreen);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, SystemColors.Control);
            jObject.AddPropertyFont(nameof(Font), Font);
            if (!string.IsNullOrEmpty(loadFormEvent?.Script))
                jObject.AddPropertyJObject(nameof(LoadFormEvent), loadFormEvent.SaveToJsonObject(mode));
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Text): Text = property.DeserializeString(); break;
                    case nameof(StartMode): StartMode = property.DeserializeEnum<StiFormStartMode>(); break;
                    case nameof(Visible): Visible = property.DeserializeBool(); break;
                    case nameof(WindowState): WindowState = property.DeserializeEnum<FormWindowState>(); break;
                    case nameof(StartPosition): StartPosition = property.DeserializeEnum<FormStartPosition>(); break;
                    case nameof(BackColor): BackColor = property.DeserializeColor(); break;
                    case nameof(Font): Font = property.DeserializeFont(Font); break;
                    case nameof(LoadFormEvent): LoadFormEvent.LoadFromJsonObject((JObject)property.Value); break;
                }
            }
        }
        #endregion

        public StiForm() : this(null)
        {
        }

        public StiForm(StiReport report) : base(report)
        {
            // A form has the size of a window (the default size of a Windows Forms form; a hundredth of an inch is a
            // pixel of the window) and no margins, as the designer lays out forms.
            Margins = new StiMargins(0, 0, 0, 0);
            PageWidth = Unit.ConvertFromHInches(300d);
            PageHeight = Unit.ConvertFromHInches(300d);
        }
    }
}
