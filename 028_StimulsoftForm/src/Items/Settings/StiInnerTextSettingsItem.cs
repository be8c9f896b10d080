/*
 * Holds the appearance settings for inner text (font, text, background, border and check colors,
 * border weight and horizontal alignment), keeping each value in a component registered by the
 * constructor rather than in fields of the item. Every property getter and setter goes through
 * Component<T>() to the matching component, so the constructor must register all of them before
 * any property is used. Saving writes these values under fixed keys after the base data. Loading
 * reads them back by key, then hands the object to the base.
 */
#region Usings
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;
using System.Drawing;
#endregion

namespace Stimulsoft.Form.Items.Settings;

/// <summary>
/// Represents the settings of the inner text item.
/// </summary>
public sealed class StiInnerTextSettingsItem : StiFormItem
{
    #region Serialization

    /// <summary>
    /// The base data is written first, so DeleteTypeId and the writes below act on what the base
    /// has already put into the object. The keys used here are the names that
    /// LoadFromSerializedObject matches.
    /// </summary>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);

        objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
        objectToSaveInto.WriteFont("Font", Font);
        objectToSaveInto.WriteColor("Color", Color);
        objectToSaveInto.WriteColor("BackgroundColor", BackgroundColor);
        objectToSaveInto.WriteColor("BorderColor", BorderColor);
        objectToSaveInto.WriteColor("CheckColor", CheckColor);
        objectToSaveInto.WriteEnum("BorderWeight", BorderWeight);
        objectToSaveInto.WriteEnum("ContentAlignment", ContentAlignment);
    }

    /// <summary>
    /// Only names found in PropertyNames are applied, and unknown names are skipped. A property
    /// with no entry keeps its current value, which on a new item is the constructor default.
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

                // Two keys feed BackgroundColor. If both are present, whichever comes later in
                // PropertyNames overwrites the other.
                case "BackColor":
                case "BackgroundColor":
                    this.BackgroundColor = objectToLoadFrom.ReadAsColor(propName);
                    break;

                case "BorderColor":
                    this.BorderColor = objectToLoadFrom.ReadAsColor(propName);
                    break;

                case "CheckColor":
                    this.CheckColor = objectToLoadFrom.ReadAsColor(propName);
                    break;

                case "BorderWeight":
                    this.BorderWeight = objectToLoadFrom.ReadAsEnum<StiLineWeight>(propName);
                    break;

                // A string switch is case-sensitive, so the lower-case spelling needs its own case
                // label to reach ContentAlignment.
                case "contentAlignment":
                case "ContentAlignment":
                    this.ContentAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propName);
                    break;
            }
        }

        // The base load runs after this item's own properties have been applied.
        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Each property here is a thin pass-through to a component, so setting it changes the
    /// registered component itself.
    /// </summary>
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

    public Color BackgroundColor
    {
        get => Component<StiBackgroundColorComponent>().Color;
        set => Component<StiBackgroundColorComponent>().Color = value;
    }

    public Color BorderColor
    {
        get => Component<StiBorderColorComponent>().Color;
        set => Component<StiBorderColorComponent>().Color = value;
    }

    public Color CheckColor
    {
        get => Component<StiCheckColorComponent>().Color;
        set => Component<StiCheckColorComponent>().Color = value;
    }

    public StiLineWeight BorderWeight
    {
        get => Component<StiLineWeightComponent>().Value;
        set => Component<StiLineWeightComponent>().Value = value;
    }

    public StiHorizontalAlignment ContentAlignment
    {
        get => Component<StiHorizontalAlignmentComponent>().Value;
        set => Component<StiHorizontalAlignmentComponent>().Value = value;
    }

    #endregion

    #region Constructor

    /// <summary>
    /// These defaults are what any property keeps when a load supplies no entry for it: Segoe UI
    /// 10pt regular, black text and check, white background, light gray border, thin weight and
    /// left alignment.
    /// </summary>
    internal StiInnerTextSettingsItem()
    {
        var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);

        Register(new StiFontComponent(font));
        Register(new StiForegroundColorComponent(Color.Black));
        Register(new StiBackgroundColorComponent(Color.White));
        Register(new StiBorderColorComponent(Color.LightGray));
        Register(new StiCheckColorComponent(Color.Black));
        Register(new StiLineWeightComponent(StiLineWeight.Thin));
        Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));

        // StiParentComponent is registered with no value, and no property of this class reads or
        // writes it.
        Register(new StiParentComponent());
    }

    #endregion
}
