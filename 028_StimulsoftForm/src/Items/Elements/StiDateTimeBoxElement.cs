using System;
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// Date and time input element: asks for a date, a time or both, each shown in its own format,
    /// and starts with the current moment or a given value.
    /// </summary>
    public sealed class StiDateTimeBoxElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteString(nameof(Tooltip), Tooltip);
            objectToSaveInto.WriteBool(nameof(Required), Required);
            objectToSaveInto.WriteBool(nameof(ReadOnly), ReadOnly);
            objectToSaveInto.WriteColor(nameof(BackgroundColor), BackgroundColor);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(TextColor), TextColor);
            objectToSaveInto.WriteEnum(nameof(HorizontalAlignment), HorizontalAlignment);
            objectToSaveInto.WriteColor(nameof(BorderColor), BorderColor);
            objectToSaveInto.WriteEnum(nameof(BorderWeight), BorderWeight);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteEnum(nameof(ValueType), ValueType);
            objectToSaveInto.WriteString(nameof(DateTimeFormat), DateTimeFormat);
            objectToSaveInto.WriteString(nameof(DateFormat), DateFormat);
            objectToSaveInto.WriteString(nameof(TimeFormat), TimeFormat);
            objectToSaveInto.WriteString(nameof(DateValueString), DateValueString);
            objectToSaveInto.WriteEnum(nameof(InitialState), InitialState);
            objectToSaveInto.WriteDateTimeNullable(nameof(DateValue), DateValue);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Name):
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Tooltip):
                        Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(ReadOnly):
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;

                    case nameof(TextColor):
                        TextColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(HorizontalAlignment):
                        HorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;

                    case nameof(BorderColor):
                        BorderColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(BorderWeight):
                        BorderWeight = objectToLoadFrom.ReadAsEnum<StiLineWeight>(propertyName);
                        break;

                    case nameof(Label):
                        Label.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(ValueType):
                        ValueType = objectToLoadFrom.ReadAsEnum<StiDateTimeBoxType>(propertyName);
                        break;

                    case nameof(DateTimeFormat):
                        DateTimeFormat = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(DateFormat):
                        DateFormat = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(TimeFormat):
                        TimeFormat = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(DateValueString):
                        DateValueString = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(InitialState):
                        InitialState = objectToLoadFrom.ReadAsEnum<StiDateTimeBoxValueChoise>(propertyName);
                        break;

                    case nameof(DateValue):
                        DateValue = objectToLoadFrom.ReadAsDateTimeNullable(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            fontCollector.AddInputFont(Font);
        }
        #endregion

        #region Properties
        public override string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public string Tooltip
        {
            get => Component<StiTooltipComponent>().Value;
            set => Component<StiTooltipComponent>().Value = value;
        }

        public bool Required
        {
            get => Component<StiRequiringComponent>().Value;
            set => Component<StiRequiringComponent>().Value = value;
        }

        public bool ReadOnly
        {
            get => Component<StiReadOnlyComponent>().Value;
            set => Component<StiReadOnlyComponent>().Value = value;
        }

        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }

        public Font Font
        {
            get => Component<StiFontComponent>().Font;
            set => Component<StiFontComponent>().Font = value;
        }

        public Color TextColor
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }

        public StiHorizontalAlignment HorizontalAlignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
        }

        public Color BorderColor
        {
            get => Component<StiBorderColorComponent>().Color;
            set => Component<StiBorderColorComponent>().Color = value;
        }

        public StiLineWeight BorderWeight
        {
            get => Component<StiLineWeightComponent>().Value;
            set => Component<StiLineWeightComponent>().Value = value;
        }

        public StiLabelItem Label => Component<StiItemComponent<StiLabelItem>>().Child;

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        /// <summary>
        /// Whether the box asks for a date, a time or both.
        /// </summary>
        public StiDateTimeBoxType ValueType
        {
            get => Component<StiDateTimeBoxComponent>().Type;
            set => Component<StiDateTimeBoxComponent>().Type = value;
        }

        public string DateTimeFormat
        {
            get => Component<StiDateTimeBoxComponent>().DateTimeFormat;
            set => Component<StiDateTimeBoxComponent>().DateTimeFormat = value;
        }

        public string DateFormat
        {
            get => Component<StiDateTimeBoxComponent>().DateFormat;
            set => Component<StiDateTimeBoxComponent>().DateFormat = value;
        }

        public string TimeFormat
        {
            get => Component<StiDateTimeBoxComponent>().TimeFormat;
            set => Component<StiDateTimeBoxComponent>().TimeFormat = value;
        }

        /// <summary>
        /// The value as the box shows it.
        /// </summary>
        public string DateValueString
        {
            get => Component<StiDateTimeBoxComponent>().DateValueString;
            set => Component<StiDateTimeBoxComponent>().DateValueString = value;
        }

        /// <summary>
        /// Whether the box starts with the current moment or with its own value.
        /// </summary>
        public StiDateTimeBoxValueChoise InitialState
        {
            get => Component<StiDateTimeBoxComponent>().InitialState;
            set => Component<StiDateTimeBoxComponent>().InitialState = value;
        }

        public DateTime? DateValue
        {
            get => Component<StiDateTimeBoxComponent>().Value;
            set => Component<StiDateTimeBoxComponent>().Value = value;
        }
        #endregion

        #region Constructors
        public StiDateTimeBoxElement()
        {
            Register(new StiNameComponent("DateTimeBox"));
            Register(new StiTooltipComponent(string.Empty));
            Register(new StiRequiringComponent(false));
            Register(new StiReadOnlyComponent(false));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiBackgroundColorComponent(Color.White));
            Register(new StiFontComponent(font));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiBorderColorComponent(Color.LightGray));
            Register(new StiLineWeightComponent(StiLineWeight.Thin));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            // The same defaults as the form settings give a new date box.
            Register(new StiDateTimeBoxComponent(StiDateTimeBoxType.Date, "dd.mm.yyyy HH:MM", "dd.mm.yyyy", "HH:MM:ss",
                string.Empty, StiDateTimeBoxValueChoise.Current, false, true, null));
        }
        #endregion
    }
}
