using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the component that shows a Windows Forms control (named by its type) on a report page: the control,
    /// with the text, colors and font of the component, is drawn as an image.
    /// </summary>
    [StiGdiPainter(typeof(StiWinControlGdiPainter))]
    public class StiWinControl : StiComponent, IStiBorder, IStiForeColor, IStiBackColor, IStiFont
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var control = (StiWinControl)base.Clone(cloneProperties);
            control.Border = this.Border?.Clone() as StiBorder;
            return control;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        /// <summary>
        /// Gets or sets the type name of the control (a type of System.Windows.Forms, or a full type name).
        /// </summary>
        [StiSerializable]
        [DefaultValue("System.Windows.Forms.Button")]
        public string TypeName { get; set; } = "System.Windows.Forms.Button";

        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        public Color ForeColor { get; set; } = SystemColors.ControlText;

        [StiSerializable]
        public Color BackColor { get; set; } = SystemColors.Control;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);

        public override string LocalizedName => StiLocalization.Get("Components", "StiWinControl");
        #endregion

        #region Methods
        /// <summary>
        /// Makes the control named by TypeName with the text, colors and font of the component; null when the type
        /// is not a control.
        /// </summary>
        public System.Windows.Forms.Control GetControl()
        {
            var type = Type.GetType(TypeName, false) ?? typeof(System.Windows.Forms.Control).Assembly.GetType(TypeName, false);
            if (type == null || !typeof(System.Windows.Forms.Control).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                return null;

            var control = (System.Windows.Forms.Control)Activator.CreateInstance(type);
            control.Text = Text;
            control.ForeColor = ForeColor;
            control.BackColor = BackColor;
            control.Font = Font;
            return control;
        }

        public override StiComponent CreateNew()
        {
            return new StiWinControl();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyString(nameof(TypeName), TypeName, "System.Windows.Forms.Button");
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, SystemColors.ControlText);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, SystemColors.Control);
            jObject.AddPropertyFont(nameof(Font), Font);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Border): Border = property.DeserializeBorder(); break;
                    case nameof(TypeName): TypeName = property.DeserializeString(); break;
                    case nameof(Text): Text = property.DeserializeString(); break;
                    case nameof(ForeColor): ForeColor = property.DeserializeColor(); break;
                    case nameof(BackColor): BackColor = property.DeserializeColor(); break;
                    case nameof(Font): Font = property.DeserializeFont(Font); break;
                }
            }
        }
        #endregion

        #region UndoRedo
        public void SetUndoRedoState(StiUndoRedoWinControlInfo info)
        {
            base.SetUndoRedoState(info);
            this.Border = info.Border?.ConvertFrom();
            this.TypeName = info.TypeName;
            this.Text = info.Text;
            this.ForeColor = info.ForeColor;
            this.Font = info.Font;
            this.BackColor = info.BackColor;
        }
        #endregion

        public StiWinControl() : this(RectangleD.Empty)
        {
        }

        public StiWinControl(RectangleD rect) : base(rect)
        {
        }
    }
}
