/*
 * Models a border as a group of registered components: foreground colour, pen width, pen style,
 * side flags and a parent component. Each public property reads or writes its component by type.
 * Saving writes the base data and removes the type id entry. It then writes colour, style and
 * width as one "Pen" object and the sides as four booleans. Loading first collects those keys,
 * then runs the base load, and only then applies what it found, so keys that are absent leave the
 * current values as they are.
 */
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items;

public sealed class StiBorderItem : StiFormItem
{
    public Color PenColor
    {
        get => Component<StiForegroundColorComponent>().Color;
        set => Component<StiForegroundColorComponent>().Color = value;
    }

    public decimal PenWidth
    {
        // Width lives in a clamped component, which the constructor registers with bounds 0 and
        // decimal.MaxValue.
        get => Component<StiClampedValueComponent<decimal>>().Value;
        set => Component<StiClampedValueComponent<decimal>>().Value = value;
    }

    public StiPenStyle PenStyle
    {
        get => Component<StiPenStyleComponent>().Value;
        set => Component<StiPenStyleComponent>().Value = value;
    }

    public StiBorderSides Sides
    {
        get => Component<StiBorderSidesComponent>().Value;
        set => Component<StiBorderSidesComponent>().Value = value;
    }

    /// <summary>
    /// The four Draw* values are read-only views of the Sides flags; loading changes them through
    /// SetSideFlag.
    /// </summary>
    public bool DrawLeft => Sides.HasFlag(StiBorderSides.Left);

    public bool DrawTop => Sides.HasFlag(StiBorderSides.Top);

    public bool DrawRight => Sides.HasFlag(StiBorderSides.Right);

    public bool DrawBottom => Sides.HasFlag(StiBorderSides.Bottom);

    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);

        // The entry under StiFormObject.TypeIdPropertyName is deleted after the base save, so the
        // saved border object does not carry it.
        objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);

        // Colour, style and width are bundled into a single StiPen under "Pen", the same key
        // LoadFromSerializedObject reads back.
        var pen = new StiPen(PenColor, PenStyle, PenWidth);
        objectToSaveInto.WriteFormObject("Pen", pen);

        // Sides are stored as separate booleans rather than as the flags value, e.g. Left|Top
        // saves DrawLeft=true, DrawTop=true, DrawRight=false, DrawBottom=false.
        objectToSaveInto.WriteBool(nameof(DrawLeft), DrawLeft);
        objectToSaveInto.WriteBool(nameof(DrawTop), DrawTop);
        objectToSaveInto.WriteBool(nameof(DrawRight), DrawRight);
        objectToSaveInto.WriteBool(nameof(DrawBottom), DrawBottom);
    }


    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        // pen stays null unless a "Pen" key is found, and that null is what later skips applying
        // colour, style and width.
        var pen = default(StiPen);

        // Nullable flags separate a missing key (null, side left unchanged) from an explicit false
        // (side cleared).
        bool? drawLeft = null;
        bool? drawTop = null;
        bool? drawRight = null;
        bool? drawBottom = null;

        foreach (var propertyName in objectToLoadFrom.PropertyNames)
        {
            switch (propertyName)
            {
                case "Pen":
                    pen = objectToLoadFrom.ReadAsSpecificFormObject<StiPen>(propertyName);
                    break;

                case nameof(DrawLeft):
                    drawLeft = objectToLoadFrom.ReadAsBool(propertyName);
                    break;

                case nameof(DrawTop):
                    drawTop = objectToLoadFrom.ReadAsBool(propertyName);
                    break;

                case nameof(DrawRight):
                    drawRight = objectToLoadFrom.ReadAsBool(propertyName);
                    break;

                case nameof(DrawBottom):
                    drawBottom = objectToLoadFrom.ReadAsBool(propertyName);
                    break;
            }
        }

        // The base load runs after the scan but before the collected values are applied, so pen
        // and side values read here are set last.
        base.LoadFromSerializedObject(objectToLoadFrom);

        if (pen != null)
        {
            PenColor = pen.Color;
            PenStyle = pen.Style;
            PenWidth = pen.Width;
        }

        // Each side is patched on its own, e.g. Sides = Left|Right with only DrawRight=false in
        // the data becomes Left.
        if (drawLeft.HasValue) 
            SetSideFlag(StiBorderSides.Left, drawLeft.Value);

        if (drawTop.HasValue)
            SetSideFlag(StiBorderSides.Top, drawTop.Value);

        if (drawRight.HasValue)
            SetSideFlag(StiBorderSides.Right, drawRight.Value);

        if (drawBottom.HasValue)
            SetSideFlag(StiBorderSides.Bottom, drawBottom.Value);
    }

    /// <summary>
    /// True ORs the flag in and false ANDs with its complement, leaving the other bits alone, e.g.
    /// Left|Top with side Top and false gives Left.
    /// </summary>
    private void SetSideFlag(StiBorderSides side, bool value)
        => Sides = value ? Sides | side : Sides & ~side;

    /// <summary>
    /// Every component type that a property looks up must be registered here for that lookup to
    /// find it; StiParentComponent has no property in this class.
    /// </summary>
    internal StiBorderItem(
        Color defaultPenColor,
        decimal defaultPenWidth,
        StiPenStyle defaultPenStyle,
        StiBorderSides defaultSides)
    {
        Register(new StiForegroundColorComponent(defaultPenColor));
        Register(new StiClampedValueComponent<decimal>(0.0M, decimal.MaxValue, defaultPenWidth));
        Register(new StiPenStyleComponent(defaultPenStyle));
        Register(new StiBorderSidesComponent(defaultSides));
        Register(new StiParentComponent());
    }
}
