/*
 * Defines the form's button element, a thin facade whose properties read and write through the
 * components its constructor registers, one component per type. The name, tooltip, label text,
 * read-only flag, submission message and send settings therefore live in those components rather
 * than in fields of the element. SaveToSerializedObject writes each value under a fixed key, and
 * LoadFromSerializedObject reads those keys back, plus an inverted "Enabled" key. CollectUsedFonts
 * reports the label font and its current text to a font collector.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;
using System.Drawing;

namespace Stimulsoft.Form.Items.Elements
{
    public sealed class StiButtonElement : StiFormElement
    {
        #region Properties
        public override string Name
        {
            get
            {
                return Component<StiNameComponent>().Name;
            }
            set
            {
                Component<StiNameComponent>().Name = value;
            }
        }

        public string Tooltip
        {
            get
            {
                return Component<StiTooltipComponent>().Value;
            }
            set
            {
                Component<StiTooltipComponent>().Value = value;
            }
        }

        /// <summary>
        /// There is no setter, so callers edit the returned item in place; loading also fills this
        /// same instance instead of replacing it.
        /// </summary>
        public StiBackgroundedTextItem Text
        {
            get
            {
                return Component<StiItemComponent<StiBackgroundedTextItem>>().Child;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return Component<StiReadOnlyComponent>().Value;
            }
            set
            {
                Component<StiReadOnlyComponent>().Value = value;
            }
        }

        /// <summary>
        /// This is a fixed value of 100 with no setter; it is neither saved nor loaded.
        /// </summary>
        public double MinWidth
        {
            get
            {
                const double defaultMinWidth = 100;
                return defaultMinWidth;
            }
        }

        /// <summary>
        /// This is a fixed value of 40, handled like MinWidth.
        /// </summary>
        public double MinHeight
        {
            get
            {
                const double defaultMinHeight = 40;
                return defaultMinHeight;
            }
        }

        public string SubmissionMessage
        {
            get
            {
                return Component<StiButtonMessageComponent>().Value;
            }
            set
            {
                Component<StiButtonMessageComponent>().Value = value;
            }
        }

        /// <summary>
        /// ButtonType, FormSendURL and ButtonSendType all share the single StiButtonComponent, so
        /// they are stored together in one object.
        /// </summary>
        public StiButtonType ButtonType
        {
            get
            {
                return Component<StiButtonComponent>().Type;
            }
            set
            {
                Component<StiButtonComponent>().Type = value;
            }
        }

        public string FormSendURL
        {
            get
            {
                return Component<StiButtonComponent>().UrlToSendTo;
            }
            set
            {
                Component<StiButtonComponent>().UrlToSendTo = value;
            }
        }

        public StiButtonSendType ButtonSendType
        {
            get
            {
                return Component<StiButtonComponent>().SendType;
            }
            set
            {
                Component<StiButtonComponent>().SendType = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base state is written first, then one key per property; each key matches a case in
        /// LoadFromSerializedObject. Read-only state is always written as "ReadOnly", never as
        /// "Enabled".
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString("Name", this.Name);
            objectToSaveInto.WriteString("Tooltip", this.Tooltip);
            objectToSaveInto.WriteFormObject<StiBackgroundedTextItem>("Text", this.Text);
            objectToSaveInto.WriteBool("ReadOnly", this.ReadOnly);
            objectToSaveInto.WriteString("SubmissionMessage", this.SubmissionMessage);
            objectToSaveInto.WriteEnum<StiButtonType>("ButtonType", this.ButtonType);
            objectToSaveInto.WriteString("FormSendURL", this.FormSendURL);
            objectToSaveInto.WriteEnum<StiButtonSendType>("ButtonSendType", this.ButtonSendType);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            base.LoadFromSerializedObject(objectToLoadFrom);

            // Only the names present in the serialized object are visited. Missing keys keep the
            // constructor defaults, and unrecognized names fall through the switch unchanged.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Name":
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "Tooltip":
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "Text":
                        var text = objectToLoadFrom.ReadAsSerializedObject(propertyName);
                        Text.LoadFromSerializedObject(text);
                        break;

                    // "Enabled" is stored as the inverse of ReadOnly, so Enabled true gives
                    // ReadOnly false. If both keys are present, whichever comes later in
                    // PropertyNames wins.
                    case "Enabled":
                        ReadOnly = !objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "ReadOnly":
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "SubmissionMessage":
                        SubmissionMessage = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "ButtonType":
                        ButtonType = objectToLoadFrom.ReadAsEnum<StiButtonType>(propertyName);
                        break;

                    case "FormSendURL":
                        FormSendURL = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "ButtonSendType":
                        ButtonSendType = objectToLoadFrom.ReadAsEnum<StiButtonSendType>(propertyName);
                        break;
                }
            }
        }

        /// <summary>
        /// Defaults: the name is "Button", tooltip and submission message are empty, the element is
        /// not read-only, the label is empty on light gray, and the button sends the form in FDF
        /// with an empty URL.
        /// </summary>
        public StiButtonElement()
        {
            this.Register<StiNameComponent>(new StiNameComponent("Button"));
            // The label font is 14 pt Segoe UI in points; it is created before registration
            // because it is passed into the label item.
            var buttonLabelFont = new Font(new FontFamily("Segoe UI"), 14f, FontStyle.Regular, GraphicsUnit.Point);
            this.Register<StiTooltipComponent>(new StiTooltipComponent(string.Empty));
            this.Register<StiItemComponent<StiBackgroundedTextItem>>(new StiItemComponent<StiBackgroundedTextItem>(this, new StiBackgroundedTextItem(string.Empty, buttonLabelFont, Color.LightGray)));
            this.Register<StiReadOnlyComponent>(new StiReadOnlyComponent(false));
            this.Register<StiButtonMessageComponent>(new StiButtonMessageComponent(string.Empty));
            this.Register<StiButtonComponent>(new StiButtonComponent(StiButtonType.SendForm, string.Empty, StiButtonSendType.FDF));
        }

        /// <summary>
        /// The base collector runs first. Then the label's font is added together with its text as
        /// it stands at the time of the call.
        /// </summary>
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            fontCollector.AddStaticFont(Text.Font, Text.Value);
        }
        #endregion
    }
}
