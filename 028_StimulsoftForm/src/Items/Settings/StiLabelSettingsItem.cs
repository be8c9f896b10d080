/*
 * Holds the label settings (font, text color, alignment, vertical alignment and width), each
 * stored in a component registered by the constructor. Alignment, vertical alignment and width all
 * live in a single StiLabelPositionComponent. Saving writes the values under fixed keys after the
 * base data, and loading reads them by key before handing the object to the base.
 */
#region Usings
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;
using System.Drawing;
#endregion

namespace Stimulsoft.Form.Items.Settings;

/// <summary>
/// Represents the settings of the label item.
/// </summary>
public sealed class StiLabelSettingsItem : StiFormItem
{
    #region Serialization

    /// <summary>
    /// Base data is written first, then the type-id entry is deleted. Width is written as a
    /// decimal, so fractional widths round-trip.
    /// </summary>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);

        objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
        objectToSaveInto.WriteFont("Font", Font);
        objectToSaveInto.WriteColor("Color", Color);
        objectToSaveInto.WriteEnum("Alignment", Alignment);
        objectToSaveInto.WriteEnum("VerticalAlignment", VerticalAlignment);
        objectToSaveInto.WriteDecimal("Width", Width);
    }

    /// <summary>
    /// Keys must match exactly and have no alternate spellings, unlike the inner text settings.
    /// Missing keys leave the current values unchanged.
    /// </summary>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "Font":
                    this.Font = objectToLoadFrom.ReadAsFont(propName);
                    break;

                case "Color":
                    this.Color = objectToLoadFrom.ReadAsColor(propName);
                    break;

                case "Alignment":
                    this.Alignment = objectToLoadFrom.ReadAsEnum<StiLabelAlignment>(propName);
                    break;

                case "VerticalAlignment":
                    this.VerticalAlignment = objectToLoadFrom.ReadAsEnum<StiVerticalAlignment>(propName);
                    break;

                case "Width":
                    this.Width = objectToLoadFrom.ReadAsDecimal(propName);
                    break;
            }
        }

        // The base load runs only after all the label values are set.
        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    #endregion

    #region Properties

    public Font Font
    {
        get => Component<StiFontComponent>().Font;
        set => Component<StiFontComponent>().Font = value;
    }

    public Color Color
    {
        get => Component<StiForegroundColorComponent>().Color;
        set => Component<StiForegroundColorComponent>().Color = value;
    }

    /// <summary>
    /// Alignment, VerticalAlignment and Width each read and write a different member of the same
    /// StiLabelPositionComponent instance.
    /// </summary>
    public StiLabelAlignment Alignment
    {
        get => Component<StiLabelPositionComponent>().Alignment;
        set => Component<StiLabelPositionComponent>().Alignment = value;
    }

    public StiVerticalAlignment VerticalAlignment
    {
        get => Component<StiLabelPositionComponent>().VerticalAlignment;
        set => Component<StiLabelPositionComponent>().VerticalAlignment = value;
    }

    public decimal Width
    {
        get => Component<StiLabelPositionComponent>().Width;
        set => Component<StiLabelPositionComponent>().Width = value;
    }

    #endregion

    #region Constructor

    internal StiLabelSettingsItem()
    {
        var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);

        Register(new StiFontComponent(font));
        Register(new StiForegroundColorComponent(Color.Black));
        // The defaults put the label on top, vertically centered, with a width of 150. These are
        // the values an item keeps when a load supplies none.
        Register(new StiLabelPositionComponent(StiLabelAlignment.Top, StiVerticalAlignment.Center, 150));

        Register(new StiParentComponent());
    }

    #endregion
}
