/*
 * Holds a table column whose cell values are numbers computed from Expression by
 * StiCalculatedNumberListComponent, with prefix, suffix, decimal digits and thousand-separator
 * settings saved beside them. The column stores no numbers itself: emptyCells keeps one null per
 * row and sets CellCount. InsertCellAt and RemoveCellAt keep the component's RequiredListSize in
 * step with that count. Cells falls back to those nulls whenever the computed list does not match
 * the row count.
 */
namespace Stimulsoft.Form.Items;

using Stimulsoft.Form.Serialization;


using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using Stimulsoft.Form.Components;

/// <summary>
/// A column with labels.
/// </summary>
public sealed class StiLabelColumnItem : StiColumnItem
{
    /// <summary>
    /// Every entry is null; only its length matters, as it is the column's row count.
    /// </summary>
    private List<decimal?> emptyCells = [];
    /// <summary>
    /// A live read-only view of emptyCells, so it reflects adds and removes without being rebuilt.
    /// </summary>
    private ReadOnlyCollection<decimal?> readonlyEmptyCells;
    
    /// <summary>
    /// Save all item properties to the serialized object.
    /// </summary>
    /// <param name="objectToSaveInto">Serialized object</param>
    public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        base.SaveToSerializedObject(objectToSaveInto);
        objectToSaveInto.WriteString("Expression", this.Expression);
        objectToSaveInto.WriteString("Prefix", this.Prefix);
        objectToSaveInto.WriteString("Suffix", this.Suffix);
        objectToSaveInto.WriteInt("DecimalDigits", this.DecimalDigits);
        objectToSaveInto.WriteEnum("ThousandSeparator", this.ThousandSeparator);
        // Writes the values as Cells currently reports them, nulls included.
        objectToSaveInto.WriteListOfNullableDecimals("Cells", this.Cells);
    }

    /// <summary>
    /// Load all known properties from the serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">The serialized object.</param>
    public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
        foreach (var propName in objectToLoadFrom.PropertyNames)
        {
            switch (propName)
            {
                case "Expression":
                    this.Expression = objectToLoadFrom.ReadAsString(propName);
                    break;
                case "Prefix":
                    this.Prefix = objectToLoadFrom.ReadAsString(propName);
                    break;
                case "Suffix":
                    this.Suffix = objectToLoadFrom.ReadAsString(propName);
                    break;
                case "DecimalDigits":
                    this.DecimalDigits = objectToLoadFrom.ReadAsInt(propName);
                    break;
                // Either property name sets ThousandSeparator.
                case "Separator":
                case "ThousandSeparator":
                    this.ThousandSeparator = objectToLoadFrom.ReadAsEnum<StiThousandSeparator>(propName);
                    break;
            }
        }

        base.LoadFromSerializedObject(objectToLoadFrom);
    }

    public override object Clone()
    {
        var clone = (StiLabelColumnItem)base.Clone();
        // Gives the copy its own null list and a view over it, so adding or removing rows on one
        // column leaves the other's CellCount unchanged.
        clone.emptyCells = new List<decimal?>(emptyCells);
        clone.readonlyEmptyCells = clone.emptyCells.AsReadOnly();
        return clone;
    }

    /// <summary>
    /// Count of cells in the column.
    /// </summary>
    internal override int CellCount => readonlyEmptyCells.Count;

    /// <summary>
    /// Expression.
    /// </summary>
    public string Expression
    {
        get => Component<StiCalculatedNumberListComponent>().Expression;
        set => Component<StiCalculatedNumberListComponent>().Expression = value;
    }
    
    /// <summary>
    /// Expression evalutation order of the column.
    /// </summary>
    public int EvaluationOrder => Component<StiCalculatedNumberListComponent>().EvaluationOrder;
    
    /// <summary>
    /// Cells of the column.
    /// </summary>
    public IReadOnlyList<decimal?> Cells
    {
        get
        {
            var comp = Component<StiCalculatedNumberListComponent>();
            var value = comp.Value;
            // Computed numbers are used only when there are exactly CellCount of them; with 3 rows
            // and a computed list of 2, Cells returns three nulls.
            return value != null && value.Length == CellCount ? value.Select(number => (decimal?)number).ToArray() : readonlyEmptyCells;
        }
    }
    
    /// <summary>
    /// Prefix.
    /// </summary>
    public string Prefix
    {
        get => Component<StiPrefixComponent>().Text;
        set => Component<StiPrefixComponent>().Text = value;
    }

    /// <summary>
    /// Suffix.
    /// </summary>
    public string Suffix
    {
        get => Component<StiSuffixComponent>().Text;
        set => Component<StiSuffixComponent>().Text = value;
    }
    
    /// <summary>
    /// Decimal digits.
    /// </summary>
    public int DecimalDigits
    {
        get => Component<StiIntValueComponent>().Value;
        set => Component<StiIntValueComponent>().Value = value;
    }
    
    /// <summary>
    /// Thousand separator.
    /// </summary>
    public StiThousandSeparator ThousandSeparator
    {
          get => Component<StiThousandSeparatorComponent>().Value;
          set => Component<StiThousandSeparatorComponent>().Value = value;
    }

    /// <summary>
    /// rowIndex is not used: all entries are null, so appending one adds a row as well as inserting
    /// would, and the required list size rises to match the new count.
    /// </summary>
    internal override void InsertCellAt(int rowIndex)
    {
        emptyCells.Add(null);
        Component<StiCalculatedNumberListComponent>().RequiredListSize += 1;
    }
    
    internal override void RemoveCellAt(int rowIndex)
    {
        // Removes the last entry whatever rowIndex is; with no rows CellCount - 1 is -1 and
        // List.RemoveAt throws ArgumentOutOfRangeException.
        emptyCells.RemoveAt(CellCount - 1);
        Component<StiCalculatedNumberListComponent>().RequiredListSize -= 1;
    }
    
    /// <summary>
    /// Create a new readonly instance of the component <see cref="StiLabelColumnItem"/>.
    /// </summary>
    public StiLabelColumnItem()
    {
        // Composition
        Register(new StiCalculatedNumberListComponent());
        Register(new StiPrefixComponent(string.Empty));
        Register(new StiSuffixComponent(string.Empty));
        // Defaults: no prefix or suffix, 2 decimal digits, dot as thousand separator.
        Register(new StiIntValueComponent(2));
        Register(new StiThousandSeparatorComponent(StiThousandSeparator.Dot));
        // Created over the still empty list, so CellCount starts at zero.
        readonlyEmptyCells = emptyCells.AsReadOnly();
    }
}
