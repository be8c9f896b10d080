/*
 * A drop-down cell holding only a selected option index, with -1 as both its starting value and
 * the default that saving skips. Loading assigns the index only when the entry is present. A cell
 * saved at -1 therefore comes back at -1 through the property initializer, not from the data.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiComboBoxTableCell : StiTableCell
    {
        #region Fields
        /// <summary>
        /// Must match the property initializer below. Saving omits values equal to this default,
        /// and loading relies on the initializer to supply it.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            [nameof(SelectedIndex)] = -1
        };
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteIntIfNotDefault(nameof(SelectedIndex), SelectedIndex, (int) defaultValues[nameof(SelectedIndex)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(SelectedIndex):
                        SelectedIndex = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            return (StiComboBoxTableCell)base.Clone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// An index into the owning column's ComboBoxOptions; the cell has no reference to the
        /// options itself.
        /// </summary>
        public int SelectedIndex { get; set; } = -1;
        #endregion
    }
}
