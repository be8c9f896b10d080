using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Holds one StiPermissions value per item kind; a new instance has every kind set to None.
    /// </summary>
    public class StiCommandPermissions : StiObject
    {
        #region StiObject override

        /// <summary>
        /// Two instances are equal only when all eleven item permissions match; any
        /// non-StiCommandPermissions argument, null included, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            //validate params
            if (!(obj is StiCommandPermissions))
                return false;

            //convert
            var elem = obj as StiCommandPermissions;

            //compare
            if (ItemCalendars != elem.ItemCalendars) return false;
            // Every permission property must be listed here, or two objects that differ only in it
            // would compare equal.
            if (ItemCloudStorages != elem.ItemCloudStorages) return false;
            if (ItemContactLists != elem.ItemContactLists) return false;
            if (ItemDashboards != elem.ItemDashboards) return false;
            if (ItemDataConnections != elem.ItemDataConnections) return false;
            if (ItemDataSources != elem.ItemDataSources) return false;
            if (ItemFiles != elem.ItemFiles) return false;
            if (ItemFolders != elem.ItemFolders) return false;
            if (ItemReportSnapshots != elem.ItemReportSnapshots) return false;
            if (ItemReportTemplates != elem.ItemReportTemplates) return false;
            if (ItemSchedulers != elem.ItemSchedulers) return false;

            return true;
        }

        /// <summary>
        /// The hash comes from the base and not from the compared properties, so equal objects may
        /// hash differently and should not be relied on as dictionary keys by value.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets permissions to operations with calendars.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemCalendars { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with cloud storages.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemCloudStorages { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with contact lists.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemContactLists { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with dashboards.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemDashboards { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with data connections.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemDataConnections { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with data sources.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemDataSources { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with files.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemFiles { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with folders.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemFolders { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with report snapshots.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemReportSnapshots { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with report templates.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemReportTemplates { get; set; }

        /// <summary>
        /// Gets or sets permissions to operations with schedulers.
        /// </summary>
        [DefaultValue(StiPermissions.None)]
        public StiPermissions ItemSchedulers { get; set; }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Command permissions for command processing (the NOLOGIN PROCESSOR, TASK PROCESSORS)
        /// </summary>
        public static StiCommandPermissions CommandProcessing = new StiCommandPermissions();

        /// <summary>
        /// System command permissions
        /// </summary>
        public static StiCommandPermissions SystemOnly = new StiCommandPermissions();

        /// <summary>
        /// SUPERVISORS command permissions
        /// </summary>
        public static StiCommandPermissions SupervisorOnly = new StiCommandPermissions();

        /// <summary>
        /// ADMINISTRATORS command permissions
        /// </summary>
        public static StiCommandPermissions AdministratorOnly = new StiCommandPermissions();

        /// <summary>
        /// STANDART USERS and will be more command permissions
        /// </summary>
        public static StiCommandPermissions UserOrHigher = new StiCommandPermissions();

        #endregion
    }
}
