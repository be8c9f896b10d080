/*
 * Declares the abstract bases of the command families and a tracing helper. The account, data,
 * developer, processor and monitor bases add nothing to StiCommand itself. Task commands carry
 * user and task keys, thread commands add a notification key, and item operation commands add
 * notification and signal switches plus a range. StiReportCommand fixes the permissions its
 * subclasses report, and StiCommandTracer writes a type and JSON text into a table.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using Stimulsoft.Base.Services;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region AccountCommands
    #region StiAccountCommand
    public abstract class StiAccountCommand : StiCommand
    {
    }
    #endregion
    #endregion

    #region DataCommands
    #region StiDataCommand
    public abstract class StiDataCommand : StiCommand
    {
    }
    #endregion
    #endregion

    #region DeveloperCommands
    #region StiDeveloperCommand
    public abstract class StiDeveloperCommand : StiCommand
    {
    }
    #endregion
    #endregion

    #region TaskCommands
    #region StiTaskCommand
    /// <summary>
    /// ResultTaskKey has the Result prefix, so ClearResults resets it and ClearArguments keeps it.
    /// UserKey, TaskKey and TaskOwner have no DefaultValueAttribute and are set to null by
    /// ClearArguments.
    /// </summary>
    public abstract class StiTaskCommand : StiCommand, IStiTaskCommand
    {
        #region Properties
        public string UserKey { get; set; }

        public string TaskKey { get; set; }

        /// <summary>
        /// Browsable(false) keeps the owner task out of property grids.
        /// </summary>
        [StiIgnoreTableField]
        [Browsable(false)]
        public StiTask TaskOwner { get; set; }

        public string ResultTaskKey { get; set; }
        #endregion
    }
    #endregion

    #region StiThreadCommand
    public abstract class StiThreadCommand : StiTaskCommand
    {
        #region Properties
        public string NotificationKey { get; set; }
        #endregion
    }
    #endregion
    #endregion

    #region ProcessorCommands
    #region StiProcessorCommand
    public abstract class StiProcessorCommand : StiTaskCommand
    {
    }
    #endregion
    #endregion

    #region ReportCommands
    #region StiReportCommand
    public abstract class StiReportCommand : StiCommand
    {
        #region Properties
        /// <summary>
        /// Every report command reports CommandProcessing unless a subclass overrides this again.
        /// </summary>
        public override StiCommandPermissions Permissions
        {
            get
            {
                return StiCommandPermissions.CommandProcessing;
            }
        }
        #endregion
    }
    #endregion
    #endregion

    #region StiMonitorCommands
    #region StiMonitorCommand
    internal abstract class StiMonitorCommand : StiCommand
    {
    }
    #endregion
    #endregion

    #region OperationCommands
    #region StiItemOperationCommand
    public abstract class StiItemOperationCommand : StiThreadCommand
    {
        #region Properties
        /// <summary>
        /// The attribute and the constructor both give true. The constructor sets a new instance,
        /// while ClearArguments reads the attribute, so changing one without the other makes a
        /// fresh command and a cleared one differ.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowCreateWaitNotification { get; set; }

        /// <summary>
        /// With no DefaultValueAttribute, ClearArguments passes null to these switches.
        /// </summary>
        public bool AllowNotifications { get; set; }

        public bool AllowSchedulerSignals { get; set; }

        public bool AllowSignals { get; set; }

        public bool AllowRemovingSource { get; set; }


        [DefaultValue(true)]
        public bool NotificationVisibility { get; set; }


        /// <summary>
        /// These are nullable, so ClearArguments returns them to null.
        /// </summary>
        public float? Maximum { get; set; }

        public float? Minimum { get; set; }
        #endregion

        #region Methods
        public StiItemOperationCommand()
        {
            AllowCreateWaitNotification = true;
            NotificationVisibility = true;
        }
        #endregion
    }
    #endregion
    #endregion

    public static class StiCommandTracer
    {
        private const string ConnectionString = "";

        #region Methods
        /// <summary>
        /// Inserts one row holding the caller's type, the local time from DateTime.Now and the JSON
        /// text, using parameters rather than concatenated SQL. The catch swallows any connection
        /// or insert failure, so the caller gets no sign of whether a row was written.
        /// </summary>
        public static void Write(string type, string json)
        {
            try
            {
                var sql = @"insert into Tracer(Type, Created, Json) values (@Type, @Created, @Json)";

                using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
                {
                    connection.Open();

                    using (var command = new System.Data.SqlClient.SqlCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@Type", type);
                        command.Parameters.AddWithValue("@Created", DateTime.Now);
                        command.Parameters.AddWithValue("@Json", json);
                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
