using System;
using System.IO;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves the dictionary as XML (.dct), the root named "StiDictionary", and loads and merges it back.
    /// </summary>
    public class StiXmlDictionarySLService : StiDictionarySLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiXmlDictionarySLService);
        #endregion

        #region Methods
        public override void Save(StiDictionary dictionary, Stream stream)
        {
            var serializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                serializing.Serializing += this.OnSaving;
                serializing.Serialize(dictionary, stream, nameof(StiDictionary));
            }
            finally
            {
                serializing.Serializing -= this.OnSaving;
            }
        }

        public override void Load(StiDictionary dictionary, Stream stream)
        {
            var deserializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                deserializing.Deserializing += this.OnLoading;
                deserializing.Deserialize(dictionary, stream, nameof(StiDictionary));
            }
            finally
            {
                deserializing.Deserializing -= this.OnLoading;
            }
        }

        public override StiSLActions GetAction()
        {
            return StiSLActions.Save | StiSLActions.Load | StiSLActions.Merge;
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("DictionaryFiles", "*.dct");
        }
        #endregion
    }
}
