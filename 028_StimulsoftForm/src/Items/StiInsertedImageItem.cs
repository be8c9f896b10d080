/*
 * An image inserted into a form. Its bytes, aspect-ratio and stretch flags, alignments and natural
 * size are all held in one StiInsertedImageComponent, which every property reads and writes. The
 * internal constructor seeds that component from the caller's defaults, so only code in the same
 * assembly creates these items. Saving and loading move each property under its own property name,
 * and the image bytes are written only when they are not the default.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    public sealed class StiInsertedImageItem : StiFormItem
    {
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            
            // Skipped when the bytes equal the default, so a load without this key keeps whatever
            // image the constructor was given.
            objectToSaveInto.WriteByteArrayIfNotDefault(nameof(LoadedImage), LoadedImage);

            // Keys come from this class's property names, not the component's. The flag is saved
            // as "AspectRatio" although it maps to PreserveAspectRatio, and the sizes are saved as
            // NaturalWidth and NaturalHeight while the component calls them Width and Height.
            objectToSaveInto.WriteBool(nameof(AspectRatio), AspectRatio);
            objectToSaveInto.WriteBool(nameof(Stretch), Stretch);
            // Alignments go out through WriteEnum and come back through ReadAsEnum with the
            // matching enum type, so each save key must keep a load case of the same name.
            objectToSaveInto.WriteEnum(nameof(VerticalAlignment), VerticalAlignment);
            objectToSaveInto.WriteEnum(nameof(HorizontalAlignment), HorizontalAlignment);
            objectToSaveInto.WriteFloat(nameof(NaturalWidth), NaturalWidth);
            objectToSaveInto.WriteFloat(nameof(NaturalHeight), NaturalHeight);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Keys are applied in the order the serialized object lists them. Unknown keys are
            // ignored, and missing ones leave the constructor values in place.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(LoadedImage):
                    {
                        LoadedImage = objectToLoadFrom.ReadAsByteArray(propertyName);
                        
                        break;
                    }

                    case nameof(AspectRatio):
                    {
                        AspectRatio = objectToLoadFrom.ReadAsBool(propertyName);
                        
                        break;
                    }

                    case nameof(Stretch):
                    {
                        Stretch = objectToLoadFrom.ReadAsBool(propertyName);
                        
                        break;
                    }

                    case nameof(VerticalAlignment):
                    {
                        VerticalAlignment = objectToLoadFrom.ReadAsEnum<StiVerticalAlignment>(propertyName);
                        
                        break;
                    }

                    case nameof(HorizontalAlignment):
                    {
                        HorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        
                        break;
                    }

                    case nameof(NaturalWidth):
                    {
                        NaturalWidth = objectToLoadFrom.ReadAsFloat(propertyName);
                        break;
                    }

                    case nameof(NaturalHeight):
                    {
                        NaturalHeight = objectToLoadFrom.ReadAsFloat(propertyName);
                        break;
                    }
                }
            }
            
            // The base load runs only after this item's own values are set.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public byte[] LoadedImage
        {
            get => Component<StiInsertedImageComponent>().ImageBytes;
            set => Component<StiInsertedImageComponent>().ImageBytes = value;
        }

        public bool AspectRatio
        {
            get => Component<StiInsertedImageComponent>().PreserveAspectRatio;
            set => Component<StiInsertedImageComponent>().PreserveAspectRatio = value;
        }

        public bool Stretch
        {
            get => Component<StiInsertedImageComponent>().Stretch;
            set => Component<StiInsertedImageComponent>().Stretch = value;
        }

        public StiVerticalAlignment VerticalAlignment
        {
            get => Component<StiInsertedImageComponent>().VerticalAlignment;
            set => Component<StiInsertedImageComponent>().VerticalAlignment = value;
        }

        public StiHorizontalAlignment HorizontalAlignment
        {
            get => Component<StiInsertedImageComponent>().HorizontalAlignment;
            set => Component<StiInsertedImageComponent>().HorizontalAlignment = value;
        }

        /// <summary>
        /// A float, unlike the page's decimal sizes; it is written with WriteFloat and read with
        /// ReadAsFloat.
        /// </summary>
        public float NaturalWidth
        {
            get => Component<StiInsertedImageComponent>().Width;
            set => Component<StiInsertedImageComponent>().Width = value;
        }

        public float NaturalHeight
        {
            get => Component<StiInsertedImageComponent>().Height;
            set => Component<StiInsertedImageComponent>().Height = value;
        }

        internal StiInsertedImageItem(byte[] defaultImageBytes, bool defaultPreserveAspectRatio, bool defaultStretch, StiVerticalAlignment defaultVerticalAlignment, StiHorizontalAlignment defaultHorizontalAlignment, float defaultWidth, float defaultHeight)
        {
            // One component holds all seven values, so Component<StiInsertedImageComponent>() is
            // the lookup behind every property of this item.
            Register(new StiInsertedImageComponent(defaultImageBytes, defaultPreserveAspectRatio, defaultStretch, defaultVerticalAlignment, defaultHorizontalAlignment, defaultWidth, defaultHeight));
            Register(new StiParentComponent());
        }
    }
}
