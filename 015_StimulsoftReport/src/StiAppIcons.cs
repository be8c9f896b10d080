using System.Drawing;
using System.IO;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The icons of the program's windows. The pictures are not in the tree: each is a blank placeholder.
    /// </summary>
    public static class StiAppIcons
    {
        #region Consts
        private const string AssemblyName = "Stimulsoft.Report";
        #endregion

        #region Methods
        /// <summary>
        /// Returns the icon of the designer's windows.
        /// </summary>
        public static Icon GetDesignerIcon()
        {
            return StiIconUtils.GetIcon(AssemblyName, "Stimulsoft.Report.Images.App.Designer.ico");
        }

        /// <summary>
        /// Returns the icon of the program.
        /// </summary>
        public static Icon GetIcon()
        {
            return StiIconUtils.GetIcon(AssemblyName, "Stimulsoft.Report.Images.App.Icon.ico");
        }

        /// <summary>
        /// Returns the icon of the services configurator.
        /// </summary>
        public static Icon GetServiceConfiguratorIcon()
        {
            return StiIconUtils.GetIcon(AssemblyName, "Stimulsoft.Report.Images.App.ServiceConfigurator.ico");
        }

        /// <summary>
        /// Returns the program's icon as a stream of an .ico file.
        /// </summary>
        public static Stream GetIconStream()
        {
            var stream = new MemoryStream();
            GetIcon().Save(stream);
            stream.Position = 0;
            return stream;
        }
        #endregion
    }
}
