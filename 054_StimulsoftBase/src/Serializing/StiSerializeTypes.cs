using System;

namespace Stimulsoft.Base.Serializing
{
    [Flags]
    public enum StiSerializeTypes
    {
        /// <summary>
        /// The operands are distinct bits, so + works like |: SerializeToAll is 15, AllExceptCode
        /// is 14 and AllExceptDocument is 7.
        /// </summary>
        SerializeToAll = SerializeToCode + SerializeToDesigner + SerializeToSaveLoad + SerializeToDocument,
        SerializeToCode = 1,
        SerializeToDesigner = 2,
        SerializeToSaveLoad = 4,
        SerializeToDocument = 8,
        SerializeToAllExceptCode = SerializeToDesigner + SerializeToSaveLoad + SerializeToDocument,
        SerializeToAllExceptDocument = SerializeToCode + SerializeToDesigner + SerializeToSaveLoad,
        /// <summary>
        /// The saving and loading of a report (in XML or JSON) and its copy to the clipboard are all its save-load.
        /// </summary>
        SerializeToSaveLoadReport = SerializeToSaveLoad,
        SerializeToSaveReportJson = SerializeToSaveLoad,
        SerializeToClipboard = SerializeToSaveLoad,
        SerializeToSaveUndoRedo = SerializeToSaveLoad
    }
}
