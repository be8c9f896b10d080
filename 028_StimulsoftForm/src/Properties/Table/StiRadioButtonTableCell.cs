/*
 * A radio-button cell adding one flag, IsChecked, to the shared cell base. Saving writes the flag
 * only when it differs from the default false in defaultValues. Loading assigns it only when the
 * entry is present, so an absent entry leaves the cell unchecked.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiRadioButtonTableCell : StiTableCell
    {
        #region Fields
        /// <summary>
        /// Saving compares against this default. It must match the auto-property's implicit false,
        /// or stored values would be dropped or misread.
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
            return (StiRadioButtonTableCell)base.Clone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter is public because the column sets this flag directly on every cell of its
        /// cloned list.
        /// </summary>
        public bool IsChecked { get; set; }
        #endregion
    }
}
