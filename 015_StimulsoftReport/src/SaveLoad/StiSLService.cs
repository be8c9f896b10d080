using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// The base class of the services that save and load report files. Each service names the
    /// actions it allows (GetAction) and the file-dialog filter of its format (GetFilter).
    /// </summary>
    public abstract class StiSLService : StiService
    {
        #region StiService override
        public override string ServiceCategory => "SaveLoad";
        #endregion

        #region Events
        /// <summary>
        /// Occurs for each object while the service saves; a handler that throws stops the saving.
        /// </summary>
        public event EventHandler Saving;

        /// <summary>
        /// Occurs for each object while the service loads; a handler that throws stops the loading.
        /// </summary>
        public event EventHandler Loading;

        /// <summary>
        /// Called by the serializer for each object before its properties are written.
        /// </summary>
        protected virtual void OnSaving(object sender, EventArgs e)
        {
            Saving?.Invoke(sender, e);
        }

        /// <summary>
        /// Called by the serializer for each object before its properties are read.
        /// </summary>
        protected virtual void OnLoading(object sender, EventArgs e)
        {
            Loading?.Invoke(sender, e);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the actions (save, load) the service allows.
        /// </summary>
        public abstract StiSLActions GetAction();

        /// <summary>
        /// Returns the file-dialog filter of the format of the service.
        /// </summary>
        public abstract string GetFilter();

        /// <summary>
        /// Returns true when the service allows every action of the given ones.
        /// </summary>
        public bool IsAllowed(StiSLActions action)
        {
            return (GetAction() & action) == action;
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the enabled template services that allow the action, in the order XML, JSON,
        /// packed, encrypted; a file dialog's filter index (1-based) follows this order.
        /// </summary>
        public static List<StiReportSLService> GetReportSLServices(StiSLActions action)
        {
            var services = new StiReportSLService[]
            {
                new StiXmlReportSLService(),
                new StiJsonReportSLService(),
                new CydeRoedReportSLService(),
                new StiEncryptedReportSLService()
            };

            return services.Where(s => s.ServiceEnabled && s.IsAllowed(action)).ToList();
        }

        /// <summary>
        /// Returns the filters of the template services that allow the action, joined for a
        /// file dialog.
        /// </summary>
        public static string GetReportFilters(StiSLActions action)
        {
            return string.Join("|", GetReportSLServices(action).Select(s => s.GetFilter()));
        }

        /// <summary>
        /// Returns the enabled page services that allow the action; a file dialog's filter index
        /// (1-based) follows this order.
        /// </summary>
        public static List<StiPageSLService> GetPageSLServices(StiSLActions action)
        {
            var services = new StiPageSLService[]
            {
                new StiXmlPageSLService()
            };

            return services.Where(s => s.ServiceEnabled && s.IsAllowed(action)).ToList();
        }

        /// <summary>
        /// Returns the filters of the page services that allow the action, joined for a file dialog.
        /// </summary>
        public static string GetPageFilters(StiSLActions action)
        {
            return string.Join("|", GetPageSLServices(action).Select(s => s.GetFilter()));
        }

        /// <summary>
        /// Returns the enabled dictionary services that allow the action; a file dialog's filter index (1-based)
        /// follows this order.
        /// </summary>
        public static List<StiDictionarySLService> GetDictionarySLServices(StiSLActions action)
        {
            var services = new StiDictionarySLService[]
            {
                new StiXmlDictionarySLService()
            };

            return services.Where(s => s.ServiceEnabled && s.IsAllowed(action)).ToList();
        }

        /// <summary>
        /// Returns the filters of the dictionary services that allow the action, joined for a file dialog.
        /// </summary>
        public static string GetDictionaryFilters(StiSLActions action)
        {
            return string.Join("|", GetDictionarySLServices(action).Select(s => s.GetFilter()));
        }

        /// <summary>
        /// Returns the enabled document services that allow the action, in the order XML,
        /// packed, encrypted, JSON; a file dialog's filter index (1-based) follows this order.
        /// </summary>
        public static List<StiDocumentSLService> GetDocumentSLServices(StiSLActions action)
        {
            var services = new StiDocumentSLService[]
            {
                new StiXmlDocumentSLService(),
                new CydeRoedDocumentSLService(),
                new StiEncryptedDocumentSLService(),
                new StiJsonDocumentSLService()
            };

            return services.Where(s => s.ServiceEnabled && s.IsAllowed(action)).ToList();
        }

        /// <summary>
        /// Returns the filters of the document services that allow the action, joined for a
        /// file dialog.
        /// </summary>
        public static string GetDocumentFilters(StiSLActions action)
        {
            return string.Join("|", GetDocumentSLServices(action).Select(s => s.GetFilter()));
        }
        #endregion
    }
}
