/*
 * Holds the font and text color for description text, keeping both values in components that the
 * constructor registers and that Component<T>() reaches by type. Saving writes the base state,
 * removes the type-id entry, then writes Font and Color. Loading assigns those two keys first and
 * then passes the same object to the base loader.
 */
using System.Drawing;
using Stimulsoft.Form.Serialization;

using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items.Settings
{
    public sealed class StiDescriptionSettingsItem : StiFormItem
    {
        #region Properties
        public Font Font
        {
            get
            {
                return Component<StiFontComponent>().Font;
            }
            set
            {
                Component<StiFontComponent>().Font = value;
            }
        }

        public Color Color
        {
            get
            {
                return Component<StiForegroundColorComponent>().Color;
            }
            set
            {
                Component<StiForegroundColorComponent>().Color = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// DeleteTypeId runs after the base save, so it removes the entry under TypeIdPropertyName
        /// from the finished base output. StiFormSettingsItem loads this item into the instance it
        /// already holds, so no type id is needed to rebuild it.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(Color), Color);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Keys other than Font and Color are skipped here and left to the base loader. A key
            // that is absent leaves the constructor default in place.
            foreach (var propName in objectToLoadFrom.PropertyNames)
            {
                switch (propName)
                {
                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propName);
                        break;
                    case nameof(Color):
                        Color = objectToLoadFrom.ReadAsColor(propName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Internal, so code outside the assembly cannot construct it; StiFormSettingsItem creates
        /// one for its Description. The defaults are 9 pt regular Segoe UI in black.
        /// </summary>
        internal StiDescriptionSettingsItem()
        {
            var font = new Font(new FontFamily("Segoe UI"), 9f, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiFontComponent(font));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
