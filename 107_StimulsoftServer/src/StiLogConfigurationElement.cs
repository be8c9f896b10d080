/*
 * Holds the switches read from the log element, one bool attribute per output target. Each switch
 * is read and written through the base indexer under the attribute name given in its
 * ConfigurationProperty. Only allowWriteToExceptionTable and allowWriteToMonitor default to true;
 * every other switch stays false unless the attribute sets it. The attribute string and both
 * indexer keys of a property must stay identical, so renaming one means renaming all three.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiLogConfigurationElement : ConfigurationElement
    {
        #region Properties
        /// <summary>
        /// Defaults to false like most switches here; the attribute accepts true or false text, and
        /// any other text makes the section fail to load.
        /// </summary>
        [ConfigurationProperty("allowWriteToDebug", DefaultValue = false)]
        public bool AllowWriteToDebug
        {
            get
            {
                return (bool)base["allowWriteToDebug"];
            }
            set
            {
                base["allowWriteToDebug"] = value;
            }
        }

        [ConfigurationProperty("allowWriteToConsole", DefaultValue = false)]
        public bool AllowWriteToConsole
        {
            get
            {
                return (bool)base["allowWriteToConsole"];
            }
            set
            {
                base["allowWriteToConsole"] = value;
            }
        }

        [ConfigurationProperty("allowWriteToEventLog", DefaultValue = false)]
        public bool AllowWriteToEventLog
        {
            get
            {
                return (bool)base["allowWriteToEventLog"];
            }
            set
            {
                base["allowWriteToEventLog"] = value;
            }
        }

        /// <summary>
        /// Defaults to true, so this target stays enabled unless the log element sets
        /// allowWriteToExceptionTable to false.
        /// </summary>
        [ConfigurationProperty("allowWriteToExceptionTable", DefaultValue = true)]
        public bool AllowWriteToExceptionTable
        {
            get
            {
                return (bool)base["allowWriteToExceptionTable"];
            }
            set
            {
                base["allowWriteToExceptionTable"] = value;
            }
        }

        [ConfigurationProperty("allowWriteToFile", DefaultValue = false)]
        public bool AllowWriteToFile
        {
            get
            {
                return (bool)base["allowWriteToFile"];
            }
            set
            {
                base["allowWriteToFile"] = value;
            }
        }

        [ConfigurationProperty("allowWriteToLogTable", DefaultValue = false)]
        public bool AllowWriteToLogTable
        {
            get
            {
                return (bool)base["allowWriteToLogTable"];
            }
            set
            {
                base["allowWriteToLogTable"] = value;
            }
        }

        /// <summary>
        /// Like the exception-table switch, this defaults to true; turning the monitor target off
        /// needs an explicit false attribute.
        /// </summary>
        [ConfigurationProperty("allowWriteToMonitor", DefaultValue = true)]
        public bool AllowWriteToMonitor
        {
            get
            {
                return (bool)base["allowWriteToMonitor"];
            }
            set
            {
                base["allowWriteToMonitor"] = value;
            }
        }

        [ConfigurationProperty("allowWriteToTrace", DefaultValue = false)]
        public bool AllowWriteToTrace
        {
            get
            {
                return (bool)base["allowWriteToTrace"];
            }
            set
            {
                base["allowWriteToTrace"] = value;
            }
        }

        /// <summary>
        /// An absent attribute yields the declared false default, never null, so the bool cast in
        /// the getter does not fail.
        /// </summary>
        [ConfigurationProperty("allowWriteToCommandErrors", DefaultValue = false)]
        public bool AllowWriteToCommandErrors
        {
            get
            {
                return (bool)base["allowWriteToCommandErrors"];
            }
            set
            {
                base["allowWriteToCommandErrors"] = value;
            }
        }

        [ConfigurationProperty("allowWriteToWorkspaceLog", DefaultValue = false)]
        public bool AllowWriteToWorkspaceLog
        {
            get
            {
                return (bool)base["allowWriteToWorkspaceLog"];
            }
            set
            {
                base["allowWriteToWorkspaceLog"] = value;
            }
        }
        #endregion
    }
}
