using System;
using System.IO;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// The base class of the services that save the dictionary of a report to a file (.dct) and load it back.
    /// </summary>
    public abstract class StiDictionarySLService : StiSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiDictionarySLService);
        #endregion

        #region Methods
        /// <summary>
        /// Saves the dictionary's items to the stream.
        /// </summary>
        public abstract void Save(StiDictionary dictionary, Stream stream);

        /// <summary>
        /// Loads the items from the stream into the dictionary.
        /// </summary>
        public abstract void Load(StiDictionary dictionary, Stream stream);
        #endregion
    }
}
