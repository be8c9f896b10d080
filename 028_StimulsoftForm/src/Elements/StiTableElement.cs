/*
 * Defines a form table element whose settings live in a per-property store, paired with a shared
 * static table of defaults, and which serializes only the values that differ from those defaults.
 * Row labels and columns are coupled: each column is sized to the current label count whenever
 * columns are assigned or the label count changes. Loading therefore reads the columns only after
 * every label-related property is applied, so the loaded columns end up sized to the loaded
 * labels. The defaults supply five sample columns of three rows, three matching row labels, and
 * three totals fields built as expression trees.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Newtonsoft.Json;

using Stimulsoft.Form.Expressions.Ast;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Properties.Table;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    /// <summary>
    /// Every getter and setter hands defaultValues to the base store helpers. Every dictionary key
    /// is the property's nameof, which is also the name written by SaveToSerializedObject and
    /// matched by the load switch, so renaming a property changes its default lookup and its
    /// serialized name together.
    /// </summary>
    public class StiTableElement : StiElement
    {
        #region Overriden
        
        /// <summary>
        /// Writes base state first, then this element's settings. Each WriteXIfNotDefault call
        /// compares against the matching defaultValues entry, so an unchanged setting is left out
        /// of the output.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteBoolIfNotDefault(nameof(Required), Required, (bool)defaultValues[nameof(Required)]);
            // Written even when unchanged, so the column list that LoadFromSerializedObject reads
            // unconditionally after its loop is present in every object saved here.
            objectToSaveInto.WriteListOfStiFormObjects(nameof(ColumnCollection), ColumnCollection);

            objectToSaveInto.WriteBoolIfNotDefault(nameof(ShowRowLabels), ShowRowLabels, (bool)defaultValues[nameof(ShowRowLabels)]);
            objectToSaveInto.WriteListOfStringsIfNotDefault(nameof(RowLabels), RowLabels, (StiImmutableList<string>)defaultValues[nameof(RowLabels)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(RowLabelsHorizontalAlignment), RowLabelsHorizontalAlignment, (StiHorizontalAlignment)defaultValues[nameof(RowLabelsHorizontalAlignment)]);

            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(Border), Border, (StiOuterBorder)defaultValues[nameof(Border)]);
            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(ColumnHeadersBorder), ColumnHeadersBorder, (StiOuterBorder)defaultValues[nameof(ColumnHeadersBorder)]);
            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(RowHeadersBorder), RowHeadersBorder, (StiOuterBorder)defaultValues[nameof(RowHeadersBorder)]);
            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(GridLines), GridLines, (StiInnerBorder)defaultValues[nameof(GridLines)]);

            objectToSaveInto.WriteColorIfNotDefault(nameof(Background), Background, (Color)defaultValues[nameof(Background)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(ColumnHeadersBackground), ColumnHeadersBackground, (Color)defaultValues[nameof(ColumnHeadersBackground)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(ColumnHeadersTextColor), ColumnHeadersTextColor, (Color)defaultValues[nameof(ColumnHeadersTextColor)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(RowHeadersBackground), RowHeadersBackground, (Color)defaultValues[nameof(RowHeadersBackground)]);

            objectToSaveInto.WriteBoolIfNotDefault(nameof(AlternateRowColors), AlternateRowColors, (bool)defaultValues[nameof(AlternateRowColors)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(EvenRowsStyle), EvenRowsStyle, (Color)defaultValues[nameof(EvenRowsStyle)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(OddRowsStyle), OddRowsStyle, (Color)defaultValues[nameof(OddRowsStyle)]);

            objectToSaveInto.WriteBoolIfNotDefault(nameof(UseTotals), UseTotals, (bool)defaultValues[nameof(UseTotals)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(TotalsRowHeader), TotalsRowHeader, (string)defaultValues[nameof(TotalsRowHeader)]);
            // The cast unboxes the stored default, so the entry must be a boxed decimal; this is
            // why defaultValues holds 100m, since (decimal) applied to a boxed int throws
            // InvalidCastException.
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(TotalsValuesWidth), TotalsValuesWidth, (decimal)defaultValues[nameof(TotalsValuesWidth)]);
            // Like ColumnCollection, the totals fields are written whether or not they equal the
            // shared default list.
            objectToSaveInto.WriteListOfStiFormObjects(nameof(TotalsFields), TotalsFields);

            objectToSaveInto.WriteStringIfNotDefault(nameof(TableHeaderText), TableHeaderText, (string)defaultValues[nameof(TableHeaderText)]);
        }

        /// <summary>
        /// Applies stored properties by name in whatever order the source lists them, and names
        /// with no matching case are skipped. Setters run inside the loop, so the RowLabels setter
        /// may resize or replace whichever columns are current at that moment.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Required):
                        Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(ShowRowLabels):
                        ShowRowLabels = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(RowLabels):
                        // Copies the read strings into a new immutable list. On an element whose
                        // ColumnCollection is still the shared default, a label count other than
                        // three makes the RowLabels setter install fresh default columns; the
                        // column read after the loop then replaces them.
                        RowLabels = StiImmutableList<string>.Empty.AddRange(objectToLoadFrom.ReadAsListOfStrings(propertyName));
                        break;
                    case nameof(RowLabelsHorizontalAlignment):
                        RowLabelsHorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;

                    case nameof(Border):
                        Border = objectToLoadFrom.ReadAsSpecificFormObject<StiOuterBorder>(propertyName);
                        break;
                    case nameof(ColumnHeadersBorder):
                        ColumnHeadersBorder = objectToLoadFrom.ReadAsSpecificFormObject<StiOuterBorder>(propertyName);
                        break;
                    case nameof(RowHeadersBorder):
                        RowHeadersBorder = objectToLoadFrom.ReadAsSpecificFormObject<StiOuterBorder>(propertyName);
                        break;
                    case nameof(GridLines):
                        GridLines = objectToLoadFrom.ReadAsSpecificFormObject<StiInnerBorder>(propertyName);
                        break;

                    case nameof(Background):
                        Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(ColumnHeadersBackground):
                        ColumnHeadersBackground = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(ColumnHeadersTextColor):
                        ColumnHeadersTextColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(RowHeadersBackground):
                        RowHeadersBackground = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(AlternateRowColors):
                        AlternateRowColors = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(EvenRowsStyle):
                        EvenRowsStyle = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(OddRowsStyle):
                        OddRowsStyle = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(UseTotals):
                        UseTotals = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(TotalsRowHeader):
                        TotalsRowHeader = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(TotalsValuesWidth):
                        TotalsValuesWidth = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case nameof(TotalsFields):
                        // Copies the read totals fields into a new immutable list rather than
                        // keeping the reader's list.
                        TotalsFields = StiImmutableList<StiTotalsField>.Empty.AddRange(objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiTotalsField>(propertyName));
                        break;

                    case nameof(TableHeaderText):
                        TableHeaderText = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                }
            }

            // Read after the loop, not inside it, so RowLabels already holds its loaded value and
            // the ColumnCollection setter sizes every loaded column to that count. Read earlier,
            // the columns would be sized to the old label count first and resized again once the
            // labels changed.
            ColumnCollection = StiImmutableList<StiTableColumn>.Empty.AddRange(objectToLoadFrom.ReadAsListOfBaseFormObjects<StiTableColumn>(nameof(ColumnCollection)));

            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            // Returns the base clone typed as a table element; the cast throws
            // InvalidCastException if base.Clone yields any other type.
            return (StiTableElement)base.Clone();
        }

        #endregion

        #region General
        /// <summary>
        /// Built once when the type initializes, so the default ColumnCollection, RowLabels and
        /// TotalsFields objects are shared by every element that has not replaced them.
        /// TotalsRowHeader and the default labels keep the localization in effect at that moment.
        /// The three default labels and the three-row default columns are kept in step here.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(Required), false},
            {nameof(ColumnCollection), GetDefaultColumns()},

            {nameof(ShowRowLabels), true},
            {nameof(RowLabels), GetDefaultRows()},
            {nameof(RowLabelsHorizontalAlignment), StiHorizontalAlignment.Left},

            {nameof(Border), new StiOuterBorder(StiPen.DimGraySolid, true, true, true, true)},
            {nameof(ColumnHeadersBorder), new StiOuterBorder(StiPen.DimGraySolid, true, false, false, true)},
            {nameof(RowHeadersBorder), new StiOuterBorder(StiPen.DimGraySolid, false, true, true, false)},
            {nameof(GridLines), new StiInnerBorder(StiPen.DimGraySolid, true, true)},

            {nameof(Background), Color.Transparent},
            {nameof(ColumnHeadersBackground), Color.Transparent},
            {nameof(ColumnHeadersTextColor), Color.Black},
            {nameof(RowHeadersBackground), Color.Transparent},

            {nameof(AlternateRowColors), false},
            {nameof(EvenRowsStyle), Color.FromArgb(255, 249, 249, 249)},
            {nameof(OddRowsStyle), Color.FromArgb(255, 243, 243, 243)},

            {nameof(UseTotals), true},
            {nameof(TotalsRowHeader), StiLocalization.Get("PropertyMain", "Totals")},
            {nameof(TotalsValuesWidth), 100m},
            {nameof(TotalsFields), GetDefaultTotalsFields()},

            {nameof(TableHeaderText), ""}
        };

        /// <summary>
        /// Bounds for TotalsValuesWidth, whose default of 100 lies between them; they are mutable
        /// static fields shared across the process.
        /// </summary>
        public static decimal MinTotalsValuesWidth = 40;
        public static decimal MaxTotalsValuesWidth = 200;
        #endregion
        /// <summary>
        /// Gets or sets whether user should answer on current element before continuing (and before last page validation).
        /// </summary>
        [StiPropertyLabelKey("Required")]

        public bool Required
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("ColumnCollection")]
        public StiImmutableList<StiTableColumn> ColumnCollection
        {
            get => (StiImmutableList<StiTableColumn>)GetPropertyOrDefault(defaultValues);
            // Before storing, sizes each incoming column to the current label count; with three
            // labels, assigning two columns leaves both with three rows. SetRowCount is called on
            // the column objects themselves, so any other holder of those objects sees the new
            // count too.
            set
            {
                // Read before the new columns are stored, so labels must already be set when
                // columns are assigned, which is why loading assigns columns last.
                var rowCount = RowLabels.Count;

                foreach (var column in value)
                {
                    column.SetRowCount(rowCount);
                }

                SetPropertyTo(value, defaultValues);
            }
        }

        [StiPropertyLabelKey("Visible")]
        public bool ShowRowLabels
        {
            get => (bool)GetPropertyOrDefault(defaultValues); 
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("Labels")]
        public StiImmutableList<string> RowLabels
        {
            get => (StiImmutableList<string>)GetPropertyOrDefault(defaultValues);
            set
            {
                // Columns are resized only when the row count changes, so renaming labels keeps
                // the existing cell values. The stored ColumnCollection is resized here, before
                // the new labels are stored. Shared default columns are replaced by fresh copies
                // sized to the new labels instead of being resized.
                if (value.Count != RowLabels.Count)
                {
                    // The shared default columns belong to defaultValues and to every element
                    // still using them, so they are never resized; a fresh default set is assigned
                    // instead.
                    if (ReferenceEquals(ColumnCollection, defaultValues[nameof(ColumnCollection)]))
                    {
                        // Must come before the column assignment, because the ColumnCollection
                        // setter reads RowLabels.Count. Going from three to five labels, the new
                        // default columns are built with three rows and then resized to five by
                        // that setter.
                        SetPropertyTo(value, defaultValues);
                        ColumnCollection = GetDefaultColumns();
                        // Returns early because the labels are already stored and the fresh
                        // columns already sized.
                        return;
                    }

                    foreach (var column in ColumnCollection)
                    {
                        // Resizes the element's own columns to the new count; moving from three
                        // labels to two calls SetRowCount(2) on each column before the labels are
                        // stored.
                        column.SetRowCount(value.Count);
                    }
                }

                SetPropertyTo(value, defaultValues);
            }
        }
        [StiPropertyLabelKey("Alignment")]
        public StiHorizontalAlignment RowLabelsHorizontalAlignment
        {
            get => (StiHorizontalAlignment) GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Border")]
        public StiOuterBorder Border
        {
            get => (StiOuterBorder)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("Border")]
        public StiOuterBorder ColumnHeadersBorder
        {
            get => (StiOuterBorder)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("Border")]
        public StiOuterBorder RowHeadersBorder
        {
            get => (StiOuterBorder)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("GridLines")]
        public StiInnerBorder GridLines
        {
            get => (StiInnerBorder)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("BackColor")]
        public Color Background
        {
            get => (Color)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("BackColor")]
        public Color ColumnHeadersBackground
        {
            get => (Color)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("ForeColor")]
        public Color ColumnHeadersTextColor
        {
            get => (Color)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("BackColor")]
        public Color RowHeadersBackground
        {
            get => (Color)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("AlternateRowColors")]
        public bool AlternateRowColors
        {
            get => (bool)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("EvenRowsStyle")]
        public Color EvenRowsStyle
        {
            get => (Color)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("OddRowsStyle")]
        public Color OddRowsStyle
        {
            get => (Color)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Visible")]
        public bool UseTotals
        {
            get => (bool) GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("Header")]
        public string TotalsRowHeader
        {
            get => (string)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("Header")]
        public string TableHeaderText
        {
            get => (string)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("ValuesColumnWidth")]
        public decimal TotalsValuesWidth
        {
            get => (decimal)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }
        [StiPropertyLabelKey("TotalsFields")]
        public StiImmutableList<StiTotalsField> TotalsFields
        {
            get => (StiImmutableList<StiTotalsField>)GetPropertyOrDefault(defaultValues);
            set => SetPropertyTo(value, defaultValues);
        }

        #region Static Methods
        private static StiImmutableList<string> GetDefaultRows()
        {
            // Three localized labels; this count must equal the row count used in
            // GetDefaultColumns, or the default columns would not match the default labels.
            return StiImmutableList<string>.Empty.AddRange(new[]
            {
                StiLocalization.Get("PropertyMain", "First"),
                StiLocalization.Get("PropertyMain", "Second"),
                StiLocalization.Get("PropertyMain", "Third")
            });
        }

        private static StiImmutableList<StiTableColumn> GetDefaultColumns()
        {
            // Five sample columns, one of each column type listed, in fixed order; the number box
            // column is fifth, at zero-based index 4.
            var columns = StiImmutableList<StiTableColumn>.Empty.AddRange(new StiTableColumn[]
            {
                new StiCheckBoxColumn().WithLabel(StiLocalization.Get("PropertyMain", "First")),
                new StiComboBoxColumn().WithLabel(StiLocalization.Get("PropertyMain", "Second")),
                new StiRadioButtonColumn().WithLabel(StiLocalization.Get("PropertyMain", "Third")),
                new StiTextBoxColumn().WithLabel(StiLocalization.Get("PropertyMain", "Fourth")),
                new StiNumberBoxColumn().WithLabel(StiLocalization.Get("PropertyMain", "Fifth"))
            });

            foreach (var column in columns)
            {
                // The literal 3 matches the three labels from GetDefaultRows. These columns are
                // built before any element exists, so the ColumnCollection setter cannot size them
                // and it is done here.
                column.SetRowCount(3);
            }

            return columns;
        }

        private static StiImmutableList<StiTotalsField> GetDefaultTotalsFields()
        {
            // Each of the three trees gets its own StiParameterExpression of type StiTableElement,
            // bound by its own root StiFunctionExpression; no parameter is shared between trees.
            var countParameter = new StiParameterExpression(typeof(StiTableElement));
            // Nests a cell value expression over a cell expression with constant 0, over a number
            // column expression with constant 4; position 4 in the default column order holds the
            // number box column.
            var rootNumberCountExpression = new StiFunctionExpression(countParameter, new StiNumberCellValueExpression((new StiNumberCellExpression(new StiNumberColumnExpression(countParameter, new StiConstantExpression(4)), new StiConstantExpression(0)))));
            var maxParameter = new StiParameterExpression(typeof(StiTableElement));
            // Same column expression with constant 4, wrapped in a column maximum expression
            // instead of a cell lookup.
            var rootNumberMaxExpression = new StiFunctionExpression(maxParameter, (new StiNumberColumnMaxExpression(new StiNumberColumnExpression(maxParameter, new StiConstantExpression(4)))));
            var sumParameter = new StiParameterExpression(typeof(StiTableElement));
            // Same column expression with constant 4, wrapped in a column sum expression.
            var rootNumberSumExpression = new StiFunctionExpression(sumParameter, (new StiNumberColumnSumExpression(new StiNumberColumnExpression(sumParameter, new StiConstantExpression(4)))));

            var totalsfield = new StiTotalsField(StiLocalization.Get("PropertyMain", "First"), rootNumberCountExpression);
            var totalsfield1 = new StiTotalsField(StiLocalization.Get("PropertyMain", "Maximum"),rootNumberMaxExpression);
            var totalsfield2 = new StiTotalsField(StiLocalization.Get("PropertyMain", "Sum"), rootNumberSumExpression);    

            // Field order in the list follows the order the three expression trees are built.
            return StiImmutableList<StiTotalsField>.Empty.AddRange(new StiTotalsField[] { totalsfield, totalsfield1, totalsfield2 }); 
        }

        #endregion

        #region Ctors

        public StiTableElement()
        {
            // Only the label is assigned here; every other setting stays with its defaultValues
            // entry until a setter or LoadFromSerializedObject changes it.
            Label = StiLocalization.Get("Components", "StiTable");
        }

        #endregion
    }
}
