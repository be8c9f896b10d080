using System;
using System.IO;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves a page as XML (.pg); the root names the kind of page ("StiPage", "StiForm"), which the
    /// designer reads to tell a form from a page before it loads the file.
    /// </summary>
    public class StiXmlPageSLService : StiPageSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiXmlPageSLService);
        #endregion

        #region Methods
        public override void Save(StiPage page, Stream stream)
        {
            var serializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                serializing.Serializing += this.OnSaving;
                serializing.Serialize(page, stream, GetApplication(page));
            }
            finally
            {
                serializing.Serializing -= this.OnSaving;
            }
        }

        public override void Load(StiPage page, Stream stream)
        {
            var deserializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                deserializing.Deserializing += this.OnLoading;
                deserializing.Deserialize(page, stream, GetApplication(page));
            }
            finally
            {
                deserializing.Deserializing -= this.OnLoading;
            }
        }

        private static string GetApplication(StiPage page)
        {
            return page is IStiForm ? "StiForm" : nameof(StiPage);
        }

        public override StiSLActions GetAction()
        {
            return StiSLActions.Save | StiSLActions.Load;
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("PageFiles", "*.pg");
        }
        #endregion
    }
}
