/*
 * Base for all table column kinds. It carries the label, alignment and background color, while
 * each kind owns a typed cell list exposed through Cells. The With methods clone the column and
 * change one property. WithTypeChangedTo instead builds a column of another kind with the same
 * three properties and row count but fresh default cells, so cell values are not carried over.
 * Saving writes each property only when it differs from defaultValues, and loading assigns only
 * those present before calling the base loader.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Serialization;
using Stimulsoft.Form.Elements.Base;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public abstract class StiTableColumn : StiFormObject
    {
        #region Properties
        /// <summary>
        /// Properties absent from the input on load keep these initializer values, so they must
        /// agree with defaultValues.
        /// </summary>
        public string Label { get; private set; } = "Column";

        public StiHorizontalAlignment HorizontalAlignment { get; private set; } = StiHorizontalAlignment.Left;

        public Color BackgroundColor { get; private set; } = Color.Transparent;

        public abstract IReadOnlyList<StiTableCell> Cells { get; }
        #endregion

        #region Fields
        /// <summary>
        /// Saving compares against these values; keep them equal to the property initializers
        /// above.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            [nameof(Label)] = "Column",
            [nameof(HorizontalAlignment)] = StiHorizontalAlignment.Left,
            [nameof(BackgroundColor)] = Color.Transparent
        };
        #endregion

        #region Methods
        /// <summary>
        /// The result has the receiver's runtime type, since each subclass's Clone casts to its own
        /// type. Callers cast the result back to reach the subclass members.
        /// </summary>
        public StiTableColumn WithLabel(string newLabel)
        {
            var mutatedPropertyValue = (StiTableColumn) Clone();
            mutatedPropertyValue.Label = newLabel;
            return mutatedPropertyValue;
        }

        public StiTableColumn WithHorizontalAlignment(StiHorizontalAlignment newHorizontalAlignment)
        {
            var mutatedPropertyValue = (StiTableColumn) Clone();
            mutatedPropertyValue.HorizontalAlignment = newHorizontalAlignment;
            return mutatedPropertyValue;
        }

        public StiTableColumn WithBackgroundColor(Color newColor)
        {
            var mutatedPropertyValue = (StiTableColumn) Clone();
            mutatedPropertyValue.BackgroundColor = newColor;
            return mutatedPropertyValue;
        }

        /// <summary>
        /// Activator requires TColumn to have a public parameterless constructor, which each column
        /// kind here gets implicitly. For example, a three-row text column changed to check boxes
        /// yields a check-box column with the same label, alignment and color and three new cells.
        /// The receiver is left unchanged.
        /// </summary>
        public StiTableColumn WithTypeChangedTo<TColumn>()
            where TColumn : StiTableColumn
        {
            var newColumn = (StiTableColumn) Activator.CreateInstance(typeof(TColumn));
            newColumn.Label = Label;
            newColumn.HorizontalAlignment = HorizontalAlignment;
            newColumn.BackgroundColor = BackgroundColor;
            newColumn.SetRowCount(Cells.Count);
            return newColumn;
        }

        /// <summary>
        /// Each column kind resizes its own cell list. The method is internal, so only this
        /// assembly can change row counts.
        /// </summary>
        internal abstract void SetRowCount(int rowCount);
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Label), Label, (string)defaultValues[nameof(Label)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(HorizontalAlignment), HorizontalAlignment, (StiHorizontalAlignment)defaultValues[nameof(HorizontalAlignment)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(BackgroundColor), BackgroundColor, (Color)defaultValues[nameof(BackgroundColor)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Label):
                        Label = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(HorizontalAlignment):
                        HorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;
                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            return (StiTableColumn) base.Clone();
        }
        #endregion
    }
}
