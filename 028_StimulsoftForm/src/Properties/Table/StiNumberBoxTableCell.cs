/*
 * A numeric cell holding one decimal, Number, on top of the shared cell base. Saving skips the
 * value when it equals the default 0. Loading assigns it only when the entry is present, so a cell
 * saved as zero is restored as zero by the property's implicit default.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiNumberBoxTableCell : StiTableCell
    {
        #region Fields
        /// <summary>
        /// 0M is also the auto-property's implicit value. For example, a cell with Number 0 is
        /// saved with no Number entry and still loads back as 0.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            [nameof(Number)] = 0M
        };
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(Number), Number, (decimal) defaultValues[nameof(Number)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Number):
                        Number = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            return (StiNumberBoxTableCell)base.Clone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter is public because the column sets this value directly on cells of its cloned
        /// list.
        /// </summary>
        public decimal Number { get; set; }
        #endregion
    }
}
