/*
 * Gathers form-wide settings in one item: three nested settings items for label, description and
 * inner text, plus date and time formats, number formatting, grid sizing, currency, unit
 * alignment, padding and culture. Apart from Culture, each property reads and writes a component
 * that the constructor registers, and several properties share one component. Saving writes every
 * setting on each call, including defaults, and writes the children as nested objects. Loading
 * walks the keys found in the serialized object and fills the children already held, without
 * replacing them.
 */
using System;
using System.Drawing;
using Stimulsoft.Form.Serialization;

using Stimulsoft.Form.Components;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Items.Settings
{
    public sealed class StiFormSettingsItem : StiFormItem
    {
        #region Properties
        /// <summary>
        /// Read-only: the constructor creates the child and wraps it in a StiItemComponent that is
        /// given this item as its first argument, and the getter returns that wrapper's Child. A
        /// load fills the same instance, so references taken earlier stay valid.
        /// </summary>
        public StiLabelSettingsItem Label
        {
            get
            {
                return Component<StiItemComponent<StiLabelSettingsItem>>().Child;
            }
        }

        public StiDescriptionSettingsItem Description
        {
            get
            {
                return Component<StiItemComponent<StiDescriptionSettingsItem>>().Child;
            }
        }

        public StiInnerTextSettingsItem InnerText
        {
            get
            {
                return Component<StiItemComponent<StiInnerTextSettingsItem>>().Child;
            }
        }

        /// <summary>
        /// TimeFormat, DateFormat and DateTimeFormat all route to the single
        /// StiDateTimeBoxComponent. Only these three strings from that component are saved by this
        /// class; its other constructor arguments are not written.
        /// </summary>
        public string TimeFormat
        {
            get
            {
                return Component<StiDateTimeBoxComponent>().TimeFormat;
            }
            set
            {
                Component<StiDateTimeBoxComponent>().TimeFormat = value;
            }
        }

        public string DateFormat
        {
            get
            {
                return Component<StiDateTimeBoxComponent>().DateFormat;
            }
            set
            {
                Component<StiDateTimeBoxComponent>().DateFormat = value;
            }
        }

        public string DateTimeFormat
        {
            get
            {
                return Component<StiDateTimeBoxComponent>().DateTimeFormat;
            }
            set
            {
                Component<StiDateTimeBoxComponent>().DateTimeFormat = value;
            }
        }

        /// <summary>
        /// Culture is the only setting kept in a plain auto-property rather than a component. It
        /// starts as null because the constructor never assigns it, and Save writes whatever it
        /// holds.
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// DecimalDigits and ThousandSeparator share one StiNumberBoxSettingsComponent, so both
        /// read and write the same instance.
        /// </summary>
        public int DecimalDigits
        {
            get
            {
                return Component<StiNumberBoxSettingsComponent>().DecimalDigits;
            }
            set
            {
                Component<StiNumberBoxSettingsComponent>().DecimalDigits = value;
            }
        }

        public StiThousandSeparator ThousandSeparator
        {
            get
            {
                return Component<StiNumberBoxSettingsComponent>().ThousandSeparator;
            }
            set
            {
                Component<StiNumberBoxSettingsComponent>().ThousandSeparator = value;
            }
        }

        /// <summary>
        /// Components are found by type alone. That is why GridColumns uses
        /// StiClampedValueComponent&lt;int&gt; and GridVerticalStep uses StiIntValueComponent: two
        /// int settings registered with the same component type could not be told apart by these
        /// lookups.
        /// </summary>
        public int GridColumns
        {
            get
            {
                return Component<StiClampedValueComponent<int>>().Value;
            }
            set
            {
                Component<StiClampedValueComponent<int>>().Value = value;
            }
        }

        public int GridVerticalStep
        {
            get
            {
                return Component<StiIntValueComponent>().Value;
            }
            set
            {
                Component<StiIntValueComponent>().Value = value;
            }
        }

        /// <summary>
        /// Currency and CurrencyFormat are two views of one StiCurrencyLabelComponent: the code and
        /// the way it is displayed. The constructor starts them as "USD" shown as Code.
        /// </summary>
        public string Currency
        {
            get
            {
                return Component<StiCurrencyLabelComponent>().Code;
            }
            set
            {
                Component<StiCurrencyLabelComponent>().Code = value;
            }
        }

        public StiDisplayCurrencyAs CurrencyFormat
        {
            get
            {
                return Component<StiCurrencyLabelComponent>().ShowAs;
            }
            set
            {
                Component<StiCurrencyLabelComponent>().ShowAs = value;
            }
        }

        public StiUnitAlignment UnitAlignment
        {
            get
            {
                return Component<StiUnitLabelComponent>().Alignment;
            }
            set
            {
                Component<StiUnitLabelComponent>().Alignment = value;
            }
        }

        public StiPadding Padding
        {
            get
            {
                return Component<StiPaddingComponent>().Value;
            }
            set
            {
                Component<StiPaddingComponent>().Value = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The three children are written first as nested objects under their property names,
        /// followed by the scalar settings. Key names come from nameof, so renaming a property
        /// changes the stored key and breaks loading of data saved earlier.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteFormObject(nameof(InnerText), InnerText);
            objectToSaveInto.WriteString(nameof(TimeFormat), TimeFormat);
            objectToSaveInto.WriteString(nameof(DateFormat), DateFormat);
            objectToSaveInto.WriteString(nameof(DateTimeFormat), DateTimeFormat);
            objectToSaveInto.WriteInt(nameof(DecimalDigits), DecimalDigits);
            objectToSaveInto.WriteEnum(nameof(ThousandSeparator), ThousandSeparator);
            objectToSaveInto.WriteInt(nameof(GridColumns), GridColumns);
            objectToSaveInto.WriteInt(nameof(GridVerticalStep), GridVerticalStep);
            objectToSaveInto.WriteString(nameof(Currency), Currency);
            objectToSaveInto.WriteString(nameof(Culture), Culture);
            objectToSaveInto.WriteEnum(nameof(CurrencyFormat), CurrencyFormat);
            objectToSaveInto.WriteEnum(nameof(UnitAlignment), UnitAlignment);
            objectToSaveInto.WritePadding(nameof(Padding), Padding);
        }

        /// <summary>
        /// Only the keys listed below are handled, and unknown keys are ignored. A key that is
        /// absent leaves the current value unchanged. The base loader is not called from this
        /// method.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propName in objectToLoadFrom.PropertyNames)
            {
                switch (propName)
                {
                    case nameof(Label):
                        // The nested object is read and handed to the existing child's own loader,
                        // which applies only the keys that child recognises.
                        var label = objectToLoadFrom.ReadAsSerializedObject(propName);
                        Label.LoadFromSerializedObject(label);
                        break;
                    case nameof(Description):
                        var description = objectToLoadFrom.ReadAsSerializedObject(propName);
                        Description.LoadFromSerializedObject(description);
                        break;
                    case nameof(InnerText):
                        var innerText = objectToLoadFrom.ReadAsSerializedObject(propName);
                        InnerText.LoadFromSerializedObject(innerText);
                        break;
                    case nameof(TimeFormat):
                        TimeFormat = objectToLoadFrom.ReadAsString(propName);
                        break;
                    case nameof(DateFormat):
                        DateFormat = objectToLoadFrom.ReadAsString(propName);
                        break;
                    case nameof(DateTimeFormat):
                        DateTimeFormat = objectToLoadFrom.ReadAsString(propName);
                        break;
                    case nameof(Culture):
                        Culture = objectToLoadFrom.ReadAsString(propName);
                        break;
                    case nameof(DecimalDigits):
                        DecimalDigits = objectToLoadFrom.ReadAsInt(propName);
                        break;
                    case nameof(ThousandSeparator):
                    // Both "ThousandSeparator" and "Separator" map to the same property. Data
                    // stored under either key loads, while Save always writes the nameof form.
                    case "Separator":
                        ThousandSeparator = objectToLoadFrom.ReadAsEnum<StiThousandSeparator>(propName);
                        break;
                    case nameof(GridColumns):
                        GridColumns = objectToLoadFrom.ReadAsInt(propName);
                        break;
                    case nameof(GridVerticalStep):
                        GridVerticalStep = objectToLoadFrom.ReadAsInt(propName);
                        break;
                    case nameof(Currency):
                        Currency = objectToLoadFrom.ReadAsString(propName);
                        break;
                    case nameof(CurrencyFormat):
                        CurrencyFormat = objectToLoadFrom.ReadAsEnum<StiDisplayCurrencyAs>(propName);
                        break;
                    case nameof(UnitAlignment):
                        UnitAlignment = objectToLoadFrom.ReadAsEnum<StiUnitAlignment>(propName);
                        break;
                    case nameof(Padding):
                        Padding = objectToLoadFrom.ReadAsPadding(propName);
                        break;
                }
            }
        }
        #endregion

        #region Constructors
        public StiFormSettingsItem()
        {
            Register(new StiItemComponent<StiLabelSettingsItem>(this, new StiLabelSettingsItem()));
            Register(new StiItemComponent<StiDescriptionSettingsItem>(this, new StiDescriptionSettingsItem()));
            Register(new StiItemComponent<StiInnerTextSettingsItem>(this, new StiInnerTextSettingsItem()));
            // DateTime.Now is evaluated at construction, so each new instance carries the moment
            // it was created in this component, not a shared fixed value.
            Register(new StiDateTimeBoxComponent(StiDateTimeBoxType.Date, "dd.mm.yyyy HH:MM", "dd.mm.yyyy", "HH:MM:ss",
                "2022-10-26T06:27:13.455Z", StiDateTimeBoxValueChoise.Current, false, true, DateTime.Now));
            Register(new StiNumberBoxSettingsComponent(true, StiNumberType.Decimal, StiThousandSeparator.None, 2));
            Register(new StiClampedValueComponent<int>(1, int.MaxValue, 12));
            Register(new StiIntValueComponent(5));
            Register(new StiCurrencyLabelComponent(StiDisplayCurrencyAs.Code, "USD"));
            Register(new StiUnitLabelComponent(string.Empty, StiUnitAlignment.Suffix, Color.Black));
            Register(new StiPaddingComponent(new StiPadding(8)));
            // Registered last, after all settings components. Every item class in these files
            // registers one, directly or through its base.
            Register(new StiParentComponent());
        }
        #endregion
    }
}
