/*
 * A check-box cell adding one flag, IsChecked, to the shared cell base. Saving writes the flag
 * only when it differs from the default false kept in defaultValues. Loading assigns it only when
 * the entry is present, so a cell saved as unchecked comes back unchecked through the property's
 * default.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiCheckBoxTableCell : StiTableCell
    {
        #region Fields
        /// <summary>
        /// Saving compares against this default. It must match the auto-property's implicit false;
        /// if the two drift apart, stored values would be dropped or misread.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            [nameof(IsChecked)] = false
        };
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(IsChecked), IsChecked, (bool) defaultValues[nameof(IsChecked)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(IsChecked):
                        IsChecked = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            return (StiCheckBoxTableCell)base.Clone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter is public because columns set this flag directly on the cells of their cloned
        /// lists.
        /// </summary>
        public bool IsChecked { get; set; }
        #endregion
    }
}
