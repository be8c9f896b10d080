/*
 * Holds report settings from the reports element: two bool switches that default to true and a QR
 * code ECI mode enum.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiReportsConfigurationElement : ConfigurationElement
    {
        #region Properties
        [ConfigurationProperty("allowReportCompilation", DefaultValue = true)]
        public bool AllowReportCompilation
        {
            get
            {
                return (bool)base["allowReportCompilation"];
            }
            set
            {
                base["allowReportCompilation"] = value;
            }
        }

        [ConfigurationProperty("allowReportEngine", DefaultValue = true)]
        public bool AllowReportEngine
        {
            get
            {
                return (bool)base["allowReportEngine"];
            }
            set
            {
                base["allowReportEngine"] = value;
            }
        }

        /// <summary>
        /// The enum default is the Win1251 member. When the section loads, the attribute text is
        /// converted to StiQRCodeECIMode by member name, and a name outside the enum makes loading
        /// fail.
        /// </summary>
        [ConfigurationProperty("qrCodeECIMode", DefaultValue = Stimulsoft.Report.BarCodes.StiQRCodeECIMode.Win1251)]
        public Report.BarCodes.StiQRCodeECIMode QRCodeECIMode
        {
            get
            {
                return (Report.BarCodes.StiQRCodeECIMode)base["qrCodeECIMode"];
            }
            set
            {
                base["qrCodeECIMode"] = value;
            }
        }
        #endregion
    }
}
