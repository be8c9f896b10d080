/*
 * Defines the form's check box element: a facade whose properties read and write through per-type
 * components registered in its constructor. Those components hold the checked state, required and
 * read-only flags, three colors, and child label, description and text items.
 * SaveToSerializedObject writes every property under a fixed key, and LoadFromSerializedObject
 * maps the keys it finds back onto the same properties. Child items are loaded into the existing
 * instances, so the objects returned by Label, Description and Text stay the same across a load.
 * CollectUsedFonts reports only the text item's font.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;
using System.Drawing;

namespace Stimulsoft.Form.Items.Elements
{
    public sealed class StiCheckBoxElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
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
        /// Defaults to false through the StiRequiringComponent registered in the constructor.
        /// </summary>
        public bool Required
        {
            get
            {
                return Component<StiRequiringComponent>().Value;
            }
            set
            {
                Component<StiRequiringComponent>().Value = value;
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
        /// The three color properties each sit in their own component; their defaults are white
        /// background, black check and light gray border.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return Component<StiBackgroundColorComponent>().Color;
            }
            set
            {
                Component<StiBackgroundColorComponent>().Color = value;
            }
        }

        public Color CheckColor
        {
            get
            {
                return Component<StiCheckColorComponent>().Color;
            }
            set
            {
                Component<StiCheckColorComponent>().Color = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return Component<StiBorderColorComponent>().Color;
            }
            set
            {
                Component<StiBorderColorComponent>().Color = value;
            }
        }

        /// <summary>
        /// Label, Description and Text expose only getters; callers change the returned child items
        /// directly, and loading fills these same instances.
        /// </summary>
        public StiLabelItem Label
        {
            get
            {
                return Component<StiItemComponent<StiLabelItem>>().Child;
            }
        }

        public StiDescriptionItem Description
        {
            get
            {
                return Component<StiItemComponent<StiDescriptionItem>>().Child;
            }
        }

        public StiTextItem Text
        {
            get
            {
                return Component<StiItemComponent<StiTextItem>>().Child;
            }
        }

        /// <summary>
        /// The checked state is kept in StiSelectableComponent as IsSelected and starts as false.
        /// It is saved under the key "IsChecked".
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return Component<StiSelectableComponent>().IsSelected;
            }
            set
            {
                Component<StiSelectableComponent>().IsSelected = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base state is written first, then each property under a key matching a load case.
        /// Colors use WriteColor, and the three child items are written as nested form objects.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString("Name", this.Name);
            objectToSaveInto.WriteString("Tooltip", this.Tooltip);
            objectToSaveInto.WriteBool("Required", this.Required);
            objectToSaveInto.WriteBool("ReadOnly", this.ReadOnly);
            objectToSaveInto.WriteColor("BackgroundColor", this.BackgroundColor);
            objectToSaveInto.WriteColor("CheckColor", this.CheckColor);
            objectToSaveInto.WriteColor("BorderColor", this.BorderColor);
            objectToSaveInto.WriteFormObject<StiLabelItem>("Label", Label);
            objectToSaveInto.WriteFormObject<StiDescriptionItem>("Description", Description);
            objectToSaveInto.WriteFormObject<StiTextItem>("Text", Text);
            objectToSaveInto.WriteBool("IsChecked", IsChecked);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            base.LoadFromSerializedObject(objectToLoadFrom);

            // Loading walks only the names actually present, so absent keys leave the constructor
            // defaults and unknown names are ignored.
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

                    case "Required":
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    // "Enabled" is inverted into ReadOnly; for example, Enabled false makes
                    // ReadOnly true. If "ReadOnly" also appears, the later key in PropertyNames
                    // decides the result.
                    case "Enabled":
                        ReadOnly = !objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "ReadOnly":
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "BackgroundColor":
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case "CheckColor":
                        CheckColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case "BorderColor":
                        BorderColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    // The nested object is read and applied to the existing label item; the
                    // description and text cases below follow the same pattern.
                    case "Label":
                        var label = objectToLoadFrom.ReadAsSerializedObject(propertyName);
                        Label.LoadFromSerializedObject(label);
                        break;

                    case "Description":
                        var description = objectToLoadFrom.ReadAsSerializedObject(propertyName);
                        Description.LoadFromSerializedObject(description);
                        break;

                    case "Text":
                        var text = objectToLoadFrom.ReadAsSerializedObject(propertyName);
                        Text.LoadFromSerializedObject(text);
                        break;

                    case "IsChecked":
                        IsChecked = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }
        }

        /// <summary>
        /// Defaults: the name is "CheckBox", tooltip, label, description and text are all empty,
        /// and the box is unchecked, not required and not read-only.
        /// </summary>
        public StiCheckBoxElement()
        {
            this.Register<StiNameComponent>(new StiNameComponent("CheckBox"));
            this.Register<StiTooltipComponent>(new StiTooltipComponent(string.Empty));
            this.Register<StiRequiringComponent>(new StiRequiringComponent(false));
            this.Register<StiReadOnlyComponent>(new StiReadOnlyComponent(false));
            this.Register<StiBackgroundColorComponent>(new StiBackgroundColorComponent(Color.White));
            this.Register<StiCheckColorComponent>(new StiCheckColorComponent(Color.Black));
            this.Register<StiBorderColorComponent>(new StiBorderColorComponent(Color.LightGray));
            this.Register<StiItemComponent<StiLabelItem>>(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            this.Register<StiItemComponent<StiDescriptionItem>>(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));
            // Only the text item gets an explicit font, 10 pt Segoe UI; the label and description
            // items are built from a string alone.
            var font = new Font(new FontFamily("Segoe UI"), 10f, FontStyle.Regular, GraphicsUnit.Point);
            this.Register<StiItemComponent<StiTextItem>>(new StiItemComponent<StiTextItem>(this, new StiTextItem(string.Empty, font)));
            this.Register<StiSelectableComponent>(new StiSelectableComponent(false));
        }
        #endregion

        #region IStiCollectUsedFonts.override
        /// <summary>
        /// After the base collector, only the text item's font and its current value are added;
        /// label and description fonts are not reported here.
        /// </summary>
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            fontCollector.AddStaticFont(Text.Font, Text.Value);
        }
        #endregion
    }
}
