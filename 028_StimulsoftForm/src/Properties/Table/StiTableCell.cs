/*
 * Common base for all table cells. It deletes the type id entry from each cell's saved form after
 * the base save, and gives each instance an identifier that is created the first time it is read.
 */
using System;
using Stimulsoft.Form.Serialization;
using Stimulsoft.Form.Elements.Base;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public abstract class StiTableCell : StiFormObject
    {
        #region Field
        /// <summary>
        /// On first read of Id, a new GUID is formatted as 32 hex digits with no hyphens. This
        /// class does not write the identifier on save.
        /// </summary>
        private readonly Lazy<string> id = new Lazy<string>(() => Guid.NewGuid().ToString("N"));
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
        }
        #endregion

        #region Methods.Clone overrides
        public override object Clone()
        {
            return (StiTableCell) base.Clone();
        }
        #endregion

        #region Properties
        public string Id => id.Value;
        #endregion
    }
}
