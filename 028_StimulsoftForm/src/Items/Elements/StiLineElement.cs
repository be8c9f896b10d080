using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// A horizontal line of a colour, thickness and style, placed at the top, middle or bottom of
    /// the element.
    /// </summary>
    public sealed class StiLineElement : StiFormElement, IStiDescriptionedElement
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteColor(nameof(LineColor), LineColor);
            objectToSaveInto.WriteInt(nameof(LineThickness), LineThickness);
            objectToSaveInto.WriteEnum(nameof(Style), Style);
            objectToSaveInto.WriteEnum(nameof(VerticalAlignment), VerticalAlignment);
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

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(LineColor):
                        LineColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(LineThickness):
                        LineThickness = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case nameof(Style):
                        Style = objectToLoadFrom.ReadAsEnum<StiLineStyle>(propertyName);
                        break;

                    case nameof(VerticalAlignment):
                        VerticalAlignment = objectToLoadFrom.ReadAsEnum<StiVerticalAlignment>(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Properties
        public override string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        public Color LineColor
        {
            get => Component<StiLineColorComponent>().Color;
            set => Component<StiLineColorComponent>().Color = value;
        }

        public int LineThickness
        {
            get => Component<StiIntValueComponent>().Value;
            set => Component<StiIntValueComponent>().Value = value;
        }

        public StiLineStyle Style
        {
            get => Component<StiLineStyleComponent>().Value;
            set => Component<StiLineStyleComponent>().Value = value;
        }

        public StiVerticalAlignment VerticalAlignment
        {
            get => Component<StiVerticalAlignmentComponent>().Value;
            set => Component<StiVerticalAlignmentComponent>().Value = value;
        }
        #endregion

        #region Constructors
        public StiLineElement()
        {
            Register(new StiNameComponent("Line"));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));
            Register(new StiLineColorComponent(Color.FromArgb(255, 192, 191, 192)));
            Register(new StiIntValueComponent(1));
            Register(new StiLineStyleComponent(StiLineStyle.Solid));
            Register(new StiVerticalAlignmentComponent(StiVerticalAlignment.Center));
        }
        #endregion
    }
}
