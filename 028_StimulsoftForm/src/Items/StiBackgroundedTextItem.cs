/*
 * Extends a text item with a background color that is held in a registered
 * StiBackgroundColorComponent. The color is added to the item's save and load on top of the base
 * text fields.
 */
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    public class StiBackgroundedTextItem : StiTextItem
    {
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteColor("BackgroundColor", BackgroundColor);
    }

    
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // This item's own key is read before the base load runs. An object without
            // BackgroundColor leaves the color passed to the constructor in place.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                if (propertyName == "BackgroundColor")
                {
                    BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                }

            }
            // The base load runs after the background color is applied, on the same serialized
            // object.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        #region Properties

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(30)]
        [StiLabel("Label.BackgroundColor")]
        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }
        #endregion

        internal StiBackgroundedTextItem(string defaultText, Font defaultFont, Color defaultBackgroundColor)
            : base(defaultText, defaultFont)
        {
            // This registration must happen here because both the getter and the setter of
            // BackgroundColor look up this component.
            Register(new StiBackgroundColorComponent(defaultBackgroundColor));
        }
    }
}
