using System.Data;
using System.Diagnostics;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Traces what the connectors do with a database (connections opened and closed, commands run,
    /// adapters filled) while Enable is set. The lines go to the trace listeners under the category
    /// "StiDataMonitor".
    /// </summary>
    public static class StiDataMonitor
    {
        #region Consts
        private const string Category = "StiDataMonitor";
        #endregion

        #region Properties
        public static bool Enable { get; set; }
        #endregion

        #region Methods
        private static void Write(string message)
        {
            if (Enable)
                Trace.WriteLine(message, Category);
        }

        public static void Open(IDbConnection connection)
        {
            if (Enable && connection != null)
                Write($"Open connection {connection.GetType().Name}: {connection.Database}");
        }

        public static void Close(IDbConnection connection)
        {
            if (Enable && connection != null)
                Write($"Close connection {connection.GetType().Name}: {connection.Database}");
        }

        public static void Create(IDbCommand command)
        {
            Create(command, CommandBehavior.Default);
        }

        public static void Create(IDbCommand command, CommandBehavior behavior)
        {
            if (Enable && command != null)
                Write($"Execute {command.CommandType} ({behavior}): {command.CommandText}");
        }

        public static void Create(IDbDataAdapter adapter)
        {
            if (Enable && adapter != null)
                Write($"Fill adapter {adapter.GetType().Name}: {adapter.SelectCommand?.CommandText}");
        }
        #endregion
    }
}
