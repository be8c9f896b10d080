/*
 * Holds a number-box column of a form table. Its cells are kept in an item list component. Each
 * formatting setting lives in its own registered component: prefix, suffix, decimal digits,
 * thousand separator, number type, currency label and unit label. Saving writes the base data,
 * then the cells, then every setting under its property name. Loading goes through the stored keys
 * in whatever order they come and assigns each one it recognises, ignoring the rest. Keys that are
 * missing keep their constructor defaults, and the base load runs last. InsertCellAt and
 * RemoveCellAt are the internal overrides that add a default cell or drop one at a row index.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items;

public sealed class StiNumberBoxColumnItem : StiColumnItem
{
    /// <summary>
    /// The registered list component is handed out as the IList itself, so edits made through Cells
    /// change the column's stored cells directly.
    /// </summary>
    public IList<StiNumberBoxCellItem> Cells => Component<StiItemListComponent<StiNumberBoxCellItem>>();

    /// <summary>
    /// CellCount tracks Cells.Count, so it changes with every insert, removal or reload.
    /// </summary>
    internal override int CellCount => Cells.Count;

    public string Prefix
    {
        get => Component<StiPrefixComponent>().Text;
        set => Component<StiPrefixComponent>().Text = value;
    }

    public string Suffix
    {
        get => Component<StiSuffixComponent>().Text;
        set => Component<StiSuffixComponent>().Text = value;
    }

    public int DecimalDigits
    {
        get => Component<StiIntValueComponent>().Value;
        set => Component<StiIntValueComponent>().Value = value;
    }

    public StiThousandSeparator ThousandSeparator
    {
        get => Component<StiThousandSeparatorComponent>().Value;
        set => Component<StiThousandSeparatorComponent>().Value = value;
    }

    /// <summary>
    /// NumberType is stored in StiNumberBoxSettingsComponent, which is also built with separator
    /// and digit values; the ThousandSeparator and DecimalDigits properties here read separate
    /// components, not that one.
    /// </summary>
    public StiNumberType NumberType
    {
        get => Component<StiNumberBoxSettingsComponent>().NumberType;
        set => Component<StiNumberBoxSettingsComponent>().NumberType = value;
    }

    /// <summary>
    /// CurrencyLabelFormat and Currency are two fields of one shared component.
    /// </summary>
    public StiDisplayCurrencyAs CurrencyLabelFormat
    {
        get => Component<StiCurrencyLabelComponent>().ShowAs;
        set => Component<StiCurrencyLabelComponent>().ShowAs = value;
    }

    public string Currency
    {
        get => Component<StiCurrencyLabelComponent>().Code;
        set => Component<StiCurrencyLabelComponent>().Code = value;
    }

    /// <summary>
    /// UnitAlignment, UnitLabel and UnitForeground all read and write the same
    /// StiUnitLabelComponent.
    /// </summary>
    public StiUnitAlignment UnitAlignment
    {
        get => Component<StiUnitLabelComponent>().Alignment;
        set => Component<StiUnitLabelComponent>().Alignment = value;
    }

    public string UnitLabel
    {
        get => Component<StiUnitLabelComponent>().Label;
        set => Component<StiUnitLabelComponent>().Label = value;
    }

    public Color UnitForeground
    {
        get => Component<StiUnitLabelComponent>().Color;
        set => Component<StiUnitLabelComponent>().Color = value;
    }

    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);

        // Cells are written as a list of nested form objects, and load reads them back as
        // StiNumberBoxCellItem under the same name.
        objectToSaveInto.WriteListOfStiFormObjects(nameof(Cells), Cells);
        objectToSaveInto.WriteString(nameof(StiNumberBoxColumnItem.Prefix), Prefix);
        objectToSaveInto.WriteString(nameof(StiNumberBoxColumnItem.Suffix), Suffix);
        objectToSaveInto.WriteInt(nameof(DecimalDigits), DecimalDigits);
        objectToSaveInto.WriteEnum(nameof(ThousandSeparator), ThousandSeparator);
        objectToSaveInto.WriteString(nameof(StiNumberBoxColumnItem.UnitLabel), UnitLabel);
        objectToSaveInto.WriteColor(nameof(StiNumberBoxColumnItem.UnitForeground), UnitForeground);
        objectToSaveInto.WriteEnum(nameof(StiNumberBoxColumnItem.NumberType), NumberType);
        objectToSaveInto.WriteEnum(nameof(StiNumberBoxColumnItem.CurrencyLabelFormat), CurrencyLabelFormat);
        objectToSaveInto.WriteString(nameof(StiNumberBoxColumnItem.Currency), Currency);
        objectToSaveInto.WriteEnum(nameof(StiNumberBoxColumnItem.UnitAlignment), UnitAlignment);
    }

    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        // Walking the stored names, rather than reading fixed keys, makes key order irrelevant and
        // leaves values untouched when their key is absent.
        foreach (string propertyName in objectToLoadFrom.PropertyNames)
        {
            switch (propertyName)
            {
                case nameof(Cells):
                    // The clear and the re-adds run inside the scope returned by GetSingleChange,
                    // which is disposed when the block ends.
                    using (GetSingleChange())
                    {
                        // Clearing first makes the loaded list replace the current cells instead
                        // of appending, e.g. a column with 2 cells that loads 3 ends with 3, not
                        // 5.
                        Cells.Clear();

                        var loadedCells = objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiNumberBoxCellItem>(propertyName);

                        foreach (StiNumberBoxCellItem cell in loadedCells)
                            Cells.Add(cell);
                    }
                    break;

                case nameof(StiNumberBoxColumnItem.Prefix):
                    Prefix = objectToLoadFrom.ReadAsString(propertyName);
                    break;

                case nameof(StiNumberBoxColumnItem.Suffix):
                    Suffix = objectToLoadFrom.ReadAsString(propertyName);
                    break;

                case nameof(DecimalDigits):
                    DecimalDigits = objectToLoadFrom.ReadAsInt(propertyName);
                    break;

                // NOTE: Left for backwards compatibility.
                case "Separator":
                case nameof(ThousandSeparator):
                    // If both the old and the current key are present, whichever comes later in
                    // PropertyNames wins; saving writes only ThousandSeparator.
                    ThousandSeparator = objectToLoadFrom.ReadAsEnum<StiThousandSeparator>(propertyName);
                    break;

                case nameof(StiNumberBoxColumnItem.UnitLabel):
                    UnitLabel = objectToLoadFrom.ReadAsString(propertyName);
                    break;

                case nameof(StiNumberBoxColumnItem.UnitForeground):
                    UnitForeground = objectToLoadFrom.ReadAsColor(propertyName);
                    break;

                case nameof(StiNumberBoxColumnItem.NumberType):
                    NumberType = objectToLoadFrom.ReadAsEnum<StiNumberType>(propertyName);
                    break;

                case nameof(StiNumberBoxColumnItem.CurrencyLabelFormat):
                    CurrencyLabelFormat = objectToLoadFrom.ReadAsEnum<StiDisplayCurrencyAs>(propertyName);
                    break;

                case nameof(StiNumberBoxColumnItem.Currency):
                    Currency = objectToLoadFrom.ReadAsString(propertyName);
                    break;

                case nameof(StiNumberBoxColumnItem.UnitAlignment):
                    UnitAlignment = objectToLoadFrom.ReadAsEnum<StiUnitAlignment>(propertyName);
                    break;
            }
        }

        // Here the base load runs after this class's keys have been applied.
        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    /// <summary>
    /// A new cell is always a default-constructed StiNumberBoxCellItem; a rowIndex equal to
    /// Cells.Count places it at the end.
    /// </summary>
    internal override void InsertCellAt(int rowIndex) => Cells.Insert(rowIndex, new StiNumberBoxCellItem());

    internal override void RemoveCellAt(int rowIndex) => Cells.RemoveAt(rowIndex);

    /// <summary>
    /// Defaults are an empty prefix, suffix and unit label, 2 decimal digits, a Dot separator, the
    /// unit as a prefix in black, the Decimal number type and the currency shown as the code "USD".
    /// </summary>
    public StiNumberBoxColumnItem()
    {
        // The list component is given this column and the name "Cells".
        Register(new StiItemListComponent<StiNumberBoxCellItem>(this, nameof(Cells)));
        Register(new StiPrefixComponent(string.Empty));
        Register(new StiSuffixComponent(string.Empty));
        // This 2 is the value DecimalDigits reads; the 2 and Dot passed to the settings component
        // below are held separately.
        Register(new StiIntValueComponent(2));
        Register(new StiThousandSeparatorComponent(StiThousandSeparator.Dot));
        Register(new StiUnitLabelComponent(string.Empty, StiUnitAlignment.Prefix, Color.Black));
        Register(new StiNumberBoxSettingsComponent(false, StiNumberType.Decimal, StiThousandSeparator.Dot, 2));
        Register(new StiCurrencyLabelComponent(StiDisplayCurrencyAs.Code, "USD"));
    }
}
