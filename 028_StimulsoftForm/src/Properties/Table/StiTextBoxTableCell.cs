/*
 * A text cell holding one string, Text, on top of the shared cell base. Saving skips the value
 * when it equals the empty-string default. Loading assigns it only when the entry is present, so a
 * cell saved empty loads back empty through the property initializer.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiTextBoxTableCell : StiTableCell
    {
        #region Fields
        /// <summary>
        /// Must match the Text initializer below. For example, a cell whose text is empty writes no
        /// Text entry and is still restored as empty.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            [nameof(Text)] = string.Empty
        };
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteStringIfNotDefault(nameof(Text), Text, (string) defaultValues[nameof(Text)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Text):
                        Text = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            return (StiTextBoxTableCell)base.Clone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter is public because the column sets text directly on cells of its cloned list.
        /// </summary>
        public string Text { get; set; } = string.Empty;
        #endregion
    }
}
