using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// Base of the elements placed on a form page: each has a name, a place on the page (its
    /// geometry), a padding and a visibility, and tells which fonts it draws with.
    /// </summary>
    public abstract class StiFormElement : StiFormItem, IStiUsedFonts
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteFormObject(nameof(Geometry), Geometry);
            objectToSaveInto.WriteBool(nameof(Visible), Visible);
            objectToSaveInto.WritePadding(nameof(Padding), Padding);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Geometry):
                        Geometry = objectToLoadFrom.ReadAsSpecificFormObject<StiRectangleGeometry>(propertyName);
                        break;

                    case nameof(Visible):
                        Visible = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Padding):
                        Padding = objectToLoadFrom.ReadAsPadding(propertyName);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        public virtual string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public StiRectangleGeometry Geometry
        {
            get => Component<StiGeometryComponent>().Value;
            set => Component<StiGeometryComponent>().Value = value;
        }

        public bool Visible
        {
            get => Component<StiVisibilityComponent>().Value;
            set => Component<StiVisibilityComponent>().Value = value;
        }

        /// <summary>
        /// The space between the element's geometry and its content.
        /// </summary>
        public StiPadding Padding
        {
            get => Component<StiPaddingComponent>().Value;
            set => Component<StiPaddingComponent>().Value = value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Collects the fonts of the element's label and description; the elements add the fonts of their own texts.
        /// </summary>
        public virtual void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            (this as IStiLabeledElement)?.Label.CollectUsedFonts(fontCollector);
            (this as IStiDescriptionedElement)?.Description.CollectUsedFonts(fontCollector);
        }
        #endregion

        #region Constructors
        protected StiFormElement()
        {
            Register(new StiGeometryComponent(new StiRectangleGeometry(0, 0, 200, 40)));
            Register(new StiVisibilityComponent(true));
            Register(new StiParentComponent());
            Register(new StiPaddingComponent(new StiPadding(8)));
        }
        #endregion
    }
}
