/*
 * Provides a form element for entering a postal address, with every setting held in a component
 * that the constructor registers by type and that the accessors fetch back through
 * this.Component<T>(). Most properties are thin pass-throughs to those components. The six address
 * parts (street, street 2, city, state, zip code, country) each expose a Use flag, a value and a
 * label, all kept in one optional item component per part. Saving writes the base data and then
 * each property under a fixed key, while loading assigns whichever keys are present and then runs
 * the base loader. Font collection reports the input font, plus the description font paired with
 * each part's label.
 */
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Items.Address;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// Form element whose state is held entirely in registered components rather than in fields, so
    /// the properties below are views over those components. It also carries the Label item
    /// required by IStiLabeledElement.
    /// </summary>
    public sealed class StiAddressElement : StiFormElement, IStiLabeledElement
    {
        #region IStiSerializableObject.Serialization & Deserialization
        /// <summary>
        /// The base data is written first, then this element's keys. Each key string here must
        /// match a case label in LoadFromSerializedObject; renaming only one side makes that value
        /// silently keep its default on reload.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            // The Name key reads through to StiNameComponent, so the saved value is whatever the
            // component holds, "Address" unless it has been changed.
            objectToSaveInto.WriteString("Name", Name);
            objectToSaveInto.WriteBool("ReadOnly", ReadOnly);
            objectToSaveInto.WriteColor("BackgroundColor", BackgroundColor);
            objectToSaveInto.WriteFont("Font", Font);
            objectToSaveInto.WriteColor("TextColor", TextColor);
            objectToSaveInto.WriteEnum("ContentAlignment", ContentAlignment);
            objectToSaveInto.WriteColor("BorderColor", BorderColor);
            objectToSaveInto.WriteEnum("BorderWeight", BorderWeight);

            // Label is the only child saved as a nested form object. The description item is not
            // written whole: only its font and color are saved, through the two keys that follow.
            objectToSaveInto.WriteFormObject("Label", Label);
            objectToSaveInto.WriteFont("DescriptionFont", DescriptionFont);
            objectToSaveInto.WriteColor("DescriptionColor", DescriptionColor);

            // Every address part is saved as the same three keys: Use flag, value and label. The
            // value and label are written even when the flag is false, so text entered for a
            // hidden part survives a save and reload.
            objectToSaveInto.WriteBool("UseStreetAddress", UseStreetAddress);
            objectToSaveInto.WriteString("StreetAddress", StreetAddress);
            objectToSaveInto.WriteString("StreetAddressLabel", StreetAddressLabel);

            objectToSaveInto.WriteBool("UseStreetAddress2", UseStreetAddress2);
            objectToSaveInto.WriteString("StreetAddress2", StreetAddress2);
            objectToSaveInto.WriteString("StreetAddress2Label", StreetAddress2Label);

            objectToSaveInto.WriteBool("UseCity", UseCity);
            objectToSaveInto.WriteString("City", City);
            objectToSaveInto.WriteString("CityLabel", CityLabel);

            objectToSaveInto.WriteBool("UseState", UseState);
            objectToSaveInto.WriteString("State", State);
            objectToSaveInto.WriteString("StateLabel", StateLabel);

            objectToSaveInto.WriteBool("UseZipCode", UseZipCode);
            objectToSaveInto.WriteString("ZipCode", ZipCode);
            objectToSaveInto.WriteString("ZipCodeLabel", ZipCodeLabel);

            objectToSaveInto.WriteBool("UseCountry", UseCountry);
            objectToSaveInto.WriteString("Country", Country);
            objectToSaveInto.WriteString("CountryLabel", CountryLabel);
        }

        /// <summary>
        /// Only keys actually present in the serialized object are visited, so a missing key leaves
        /// the constructor default in place, and a key this element does not know falls through the
        /// switch untouched. Each case assigns its own property, so the order of keys in the stream
        /// does not matter.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (string name in objectToLoadFrom.PropertyNames)
            {
                switch (name)
                {
                    case "Name":
                        // Assigning Name goes through the property setter, which writes into the
                        // registered StiNameComponent rather than a field.
                        Name = objectToLoadFrom.ReadAsString(name);
                        break;

                    case "ReadOnly":
                        ReadOnly = objectToLoadFrom.ReadAsBool(name);
                        break;

                    case "BackgroundColor":
                        BackgroundColor = objectToLoadFrom.ReadAsColor(name);
                        break;

                    case "Font":
                        Font = objectToLoadFrom.ReadAsFont(name);
                        break;

                    case "TextColor":
                        TextColor = objectToLoadFrom.ReadAsColor(name);
                        break;

                    case "ContentAlignment":
                        // Enum reads need the exact enum type, which must match what the matching
                        // Write call saved; here that is StiHorizontalAlignment, the same type the
                        // ContentAlignment property uses.
                        ContentAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(name);
                        break;

                    case "BorderColor":
                        BorderColor = objectToLoadFrom.ReadAsColor(name);
                        break;

                    case "BorderWeight":
                        BorderWeight = objectToLoadFrom.ReadAsEnum<StiLineWeight>(name);
                        break;

                    // Label has no setter, so the nested data is loaded into the existing label
                    // item owned by the item component. The instance registered in the constructor
                    // is kept, and only its contents change.
                    case "Label":
                        var labelValue = objectToLoadFrom.ReadAsSerializedObject(name);
                        Label.LoadFromSerializedObject(labelValue);
                        break;

                    case "DescriptionFont":
                        DescriptionFont = objectToLoadFrom.ReadAsFont(name);
                        break;

                    case "DescriptionColor":
                        DescriptionColor = objectToLoadFrom.ReadAsColor(name);
                        break;


                    // The Use flag and the value are separate keys, so a stream holding only
                    // "StreetAddress" sets the text but leaves the part enabled or disabled as it
                    // already was.
                    case "UseStreetAddress":
                        UseStreetAddress = objectToLoadFrom.ReadAsBool(name);
                        break;

                    case "StreetAddress":
                        StreetAddress = objectToLoadFrom.ReadAsString(name);
                        break;

                    case "StreetAddressLabel":
                        StreetAddressLabel = objectToLoadFrom.ReadAsString(name);
                        break;


                    case "UseStreetAddress2":
                        UseStreetAddress2 = objectToLoadFrom.ReadAsBool(name);
                        break;

                    case "StreetAddress2":
                        StreetAddress2 = objectToLoadFrom.ReadAsString(name);
                        break;

                    case "StreetAddress2Label":
                        StreetAddress2Label = objectToLoadFrom.ReadAsString(name);
                        break;


                    case "UseCity":
                        UseCity = objectToLoadFrom.ReadAsBool(name);
                        break;

                    case "City":
                        City = objectToLoadFrom.ReadAsString(name);
                        break;

                    case "CityLabel":
                        CityLabel = objectToLoadFrom.ReadAsString(name);
                        break;


                    case "UseState":
                        UseState = objectToLoadFrom.ReadAsBool(name);
                        break;

                    case "State":
                        State = objectToLoadFrom.ReadAsString(name);
                        break;

                    case "StateLabel":
                        StateLabel = objectToLoadFrom.ReadAsString(name);
                        break;


                    case "UseZipCode":
                        UseZipCode = objectToLoadFrom.ReadAsBool(name);
                        break;

                    case "ZipCode":
                        ZipCode = objectToLoadFrom.ReadAsString(name);
                        break;

                    case "ZipCodeLabel":
                        ZipCodeLabel = objectToLoadFrom.ReadAsString(name);
                        break;


                    case "UseCountry":
                        UseCountry = objectToLoadFrom.ReadAsBool(name);
                        break;

                    case "Country":
                        Country = objectToLoadFrom.ReadAsString(name);
                        break;

                    case "CountryLabel":
                        CountryLabel = objectToLoadFrom.ReadAsString(name);
                        break;
                }
            }

            // The base loader runs after this element's keys, in the opposite order from saving,
            // where the base writes first. If the base assigns a property that is also handled
            // here, the base value is the one left in place.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Both accessors look up the StiNameComponent registered in the constructor, so reads and
        /// writes always reach that single instance.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.Component<StiNameComponent>().Name;
            }
            set
            {
                this.Component<StiNameComponent>().Name = value;
            }
        }

        /// <summary>
        /// Stored in StiReadOnlyComponent and defaulting to false. This element only saves and
        /// restores the flag.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.Component<StiReadOnlyComponent>().Value;
            }
            set
            {
                this.Component<StiReadOnlyComponent>().Value = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return this.Component<StiBackgroundColorComponent>().Color;
            }
            set
            {
                this.Component<StiBackgroundColorComponent>().Color = value;
            }
        }

        /// <summary>
        /// This font is the one reported as the input font in CollectUsedFonts. The default is
        /// Segoe UI at 10 points, regular.
        /// </summary>
        public Font Font
        {
            get
            {
                return this.Component<StiFontComponent>().Font;
            }
            set
            {
                this.Component<StiFontComponent>().Font = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return this.Component<StiForegroundColorComponent>().Color;
            }
            set
            {
                this.Component<StiForegroundColorComponent>().Color = value;
            }
        }

        /// <summary>
        /// Backed by StiHorizontalAlignmentComponent and saved with WriteEnum under
        /// "ContentAlignment". It defaults to Left.
        /// </summary>
        public StiHorizontalAlignment ContentAlignment
        {
            get
            {
                return this.Component<StiHorizontalAlignmentComponent>().Value;
            }
            set
            {
                this.Component<StiHorizontalAlignmentComponent>().Value = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return this.Component<StiBorderColorComponent>().Color;
            }
            set
            {
                this.Component<StiBorderColorComponent>().Color = value;
            }
        }

        /// <summary>
        /// Paired with BorderColor; the weight starts as Thin and the color as LightGray.
        /// </summary>
        public StiLineWeight BorderWeight
        {
            get
            {
                return this.Component<StiLineWeightComponent>().Value;
            }
            set
            {
                this.Component<StiLineWeightComponent>().Value = value;
            }
        }

        /// <summary>
        /// Read-only: callers change the returned item in place, which is also how loading restores
        /// it.
        /// </summary>
        public StiLabelItem Label
        {
            get
            {
                return this.Component<StiItemComponent<StiLabelItem>>().Child;
            }
        }

        /// <summary>
        /// The description item is reached only through this property and DescriptionColor. Its
        /// font is reported as a static font for every part label in CollectUsedFonts.
        /// </summary>
        public Font DescriptionFont
        {
            get
            {
                return this.Component<StiItemComponent<StiDescriptionItem>>().Child.Font;
            }
            set
            {
                this.Component<StiItemComponent<StiDescriptionItem>>().Child.Font = value;
            }
        }

        public Color DescriptionColor
        {
            get
            {
                return this.Component<StiItemComponent<StiDescriptionItem>>().Child.Color;
            }
            set
            {
                this.Component<StiItemComponent<StiDescriptionItem>>().Child.Color = value;
            }
        }


        /// <summary>
        /// Returns the child of the optional component. The child exists whatever UseStreetAddress
        /// says, so the value and label below can always be read and written.
        /// </summary>
        public StiAddressStreetItem StreetItem
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressStreetItem>>().Child;
            }
        }

        /// <summary>
        /// Only toggles the flag on the optional component; switching it off does not clear
        /// StreetAddress or StreetAddressLabel.
        /// </summary>
        public bool UseStreetAddress
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressStreetItem>>().UseValue;
            }
            set
            {
                this.Component<StiOptionalItemComponent<StiAddressStreetItem>>().UseValue = value;
            }
        }

        /// <summary>
        /// Forwards to StreetItem.Value, so each access repeats the component lookup rather than
        /// caching the item.
        /// </summary>
        public string StreetAddress
        {
            get
            {
                return StreetItem.Value;
            }
            set
            {
                StreetItem.Value = value;
            }
        }

        /// <summary>
        /// Label text for the street part. CollectUsedFonts passes it with DescriptionFont.
        /// </summary>
        public string StreetAddressLabel
        {
            get
            {
                return StreetItem.Label;
            }
            set
            {
                StreetItem.Label = value;
            }
        }


        /// <summary>
        /// Second street line, following the same flag, value and label pattern as the first, but
        /// in its own StiOptionalItemComponent&lt;StiAddressStreet2Item&gt;.
        /// </summary>
        public StiAddressStreet2Item Street2Item
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressStreet2Item>>().Child;
            }
        }

        /// <summary>
        /// Independent of UseStreetAddress: each part has its own component, so any combination of
        /// parts can be enabled.
        /// </summary>
        public bool UseStreetAddress2
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressStreet2Item>>().UseValue;
            }
            set
            {
                this.Component<StiOptionalItemComponent<StiAddressStreet2Item>>().UseValue = value;
            }
        }

        public string StreetAddress2
        {
            get
            {
                return Street2Item.Value;
            }
            set
            {
                Street2Item.Value = value;
            }
        }

        public string StreetAddress2Label
        {
            get
            {
                return Street2Item.Label;
            }
            set
            {
                Street2Item.Label = value;
            }
        }


        /// <summary>
        /// City part, held in StiOptionalItemComponent&lt;StiAddressCityItem&gt; and accessed the
        /// same way as the street parts.
        /// </summary>
        public StiAddressCityItem CityItem
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressCityItem>>().Child;
            }
        }

        public bool UseCity
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressCityItem>>().UseValue;
            }
            set
            {
                this.Component<StiOptionalItemComponent<StiAddressCityItem>>().UseValue = value;
            }
        }

        /// <summary>
        /// Forwards to CityItem.Value; it is saved under "City" whether or not UseCity is set.
        /// </summary>
        public string City
        {
            get
            {
                return CityItem.Value;
            }
            set
            {
                CityItem.Value = value;
            }
        }

        public string CityLabel
        {
            get
            {
                return CityItem.Label;
            }
            set
            {
                CityItem.Label = value;
            }
        }


        /// <summary>
        /// State part, held in its own optional component and exposed through UseState, State and
        /// StateLabel.
        /// </summary>
        public StiAddressStateItem StateItem
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressStateItem>>().Child;
            }
        }

        public bool UseState
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressStateItem>>().UseValue;
            }
            set
            {
                this.Component<StiOptionalItemComponent<StiAddressStateItem>>().UseValue = value;
            }
        }

        public string State
        {
            get
            {
                return StateItem.Value;
            }
            set
            {
                StateItem.Value = value;
            }
        }

        public string StateLabel
        {
            get
            {
                return StateItem.Label;
            }
            set
            {
                StateItem.Label = value;
            }
        }


        /// <summary>
        /// Zip code part, held in its own optional component. The value is a plain string, and the
        /// code here does no format checking.
        /// </summary>
        public StiAddressZipCodeItem ZipCodeItem
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressZipCodeItem>>().Child;
            }
        }

        public bool UseZipCode
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressZipCodeItem>>().UseValue;
            }
            set
            {
                this.Component<StiOptionalItemComponent<StiAddressZipCodeItem>>().UseValue = value;
            }
        }

        public string ZipCode
        {
            get
            {
                return ZipCodeItem.Value;
            }
            set
            {
                ZipCodeItem.Value = value;
            }
        }

        public string ZipCodeLabel
        {
            get
            {
                return ZipCodeItem.Label;
            }
            set
            {
                ZipCodeItem.Label = value;
            }
        }


        /// <summary>
        /// Country part, the last of the six address parts, with the same three accessors as the
        /// others.
        /// </summary>
        public StiAddressCountryItem CountryItem
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressCountryItem>>().Child;
            }
        }

        public bool UseCountry
        {
            get
            {
                return this.Component<StiOptionalItemComponent<StiAddressCountryItem>>().UseValue;
            }
            set
            {
                this.Component<StiOptionalItemComponent<StiAddressCountryItem>>().UseValue = value;
            }
        }

        public string Country
        {
            get
            {
                return CountryItem.Value;
            }
            set
            {
                CountryItem.Value = value;
            }
        }

        /// <summary>
        /// Country label, the last of the six labels passed to the font collector.
        /// </summary>
        public string CountryLabel
        {
            get
            {
                return CountryItem.Label;
            }
            set
            {
                CountryItem.Label = value;
            }
        }
        #endregion


        #region Methods.IStiFontsCollectorObject.override
        /// <summary>
        /// Base fonts are collected first. Font is reported as an input font, and DescriptionFont
        /// is reported once per part together with that part's label text, six calls in all. The
        /// Use flags are not checked, so a disabled part's label still counts.
        /// </summary>
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);
            fontCollector.AddInputFont(Font);
            fontCollector.AddStaticFont(DescriptionFont, StreetAddressLabel);
            fontCollector.AddStaticFont(DescriptionFont, StreetAddress2Label);
            fontCollector.AddStaticFont(DescriptionFont, CityLabel);
            fontCollector.AddStaticFont(DescriptionFont, StateLabel);
            fontCollector.AddStaticFont(DescriptionFont, ZipCodeLabel);
            fontCollector.AddStaticFont(DescriptionFont, CountryLabel);
        }
        #endregion


        #region Ctors
        /// <summary>
        /// Registers every component the properties depend on; each is keyed by its type, which is
        /// what this.Component&lt;T&gt;() uses to find it. The generic item components are distinct
        /// closed types per child type, so the six optional components do not replace one another.
        /// </summary>
        public StiAddressElement()
        {
            // Default name "Address". It is saved and restored through the Name key like any later
            // value.
            this.Register<StiNameComponent>(new StiNameComponent("Address"));
            this.Register<StiReadOnlyComponent>(new StiReadOnlyComponent(false));
            this.Register<StiBackgroundColorComponent>(new StiBackgroundColorComponent(Color.White));
            // Size 10 is measured in points because of GraphicsUnit.Point. The font component and
            // the default Font value use this instance.
            this.Register<StiFontComponent>(new StiFontComponent(new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point)));
            this.Register<StiForegroundColorComponent>(new StiForegroundColorComponent(Color.Black));
            this.Register<StiHorizontalAlignmentComponent>(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            // Default border look, LightGray with Thin weight, unless a load supplies BorderColor
            // or BorderWeight.
            this.Register<StiBorderColorComponent>(new StiBorderColorComponent(Color.LightGray));
            this.Register<StiLineWeightComponent>(new StiLineWeightComponent(StiLineWeight.Thin));

            // Item components receive this element as their first argument along with the child
            // item. The label starts with an empty string.
            this.Register<StiItemComponent<StiLabelItem>>(
                new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));

            // The description item also starts with an empty string. Only its font and color are
            // exposed by this element.
            this.Register<StiItemComponent<StiDescriptionItem>>(
                new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));
               
            // Each optional part receives this element, true, and a new item built from two empty
            // strings. All six parts are registered with the same arguments.
            this.Register<StiOptionalItemComponent<StiAddressStreetItem>>(
                new StiOptionalItemComponent<StiAddressStreetItem>(this, true, new StiAddressStreetItem(string.Empty, string.Empty)));

            this.Register<StiOptionalItemComponent<StiAddressStreet2Item>>(
                new StiOptionalItemComponent<StiAddressStreet2Item>(this, true, new StiAddressStreet2Item(string.Empty, string.Empty)));

            this.Register<StiOptionalItemComponent<StiAddressCityItem>>(
                new StiOptionalItemComponent<StiAddressCityItem>(this, true, new StiAddressCityItem(string.Empty, string.Empty)));

            this.Register<StiOptionalItemComponent<StiAddressStateItem>>(
                new StiOptionalItemComponent<StiAddressStateItem>(this, true, new StiAddressStateItem(string.Empty, string.Empty)));

            this.Register<StiOptionalItemComponent<StiAddressZipCodeItem>>(
                new StiOptionalItemComponent<StiAddressZipCodeItem>(this, true, new StiAddressZipCodeItem(string.Empty, string.Empty)));

            // The country part is registered last. Registration order has no effect on lookup
            // because each component is found by its type.
            this.Register<StiOptionalItemComponent<StiAddressCountryItem>>(
                new StiOptionalItemComponent<StiAddressCountryItem>(this, true, new StiAddressCountryItem(string.Empty, string.Empty)));
        }
        #endregion
    }
}
