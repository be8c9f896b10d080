/*
 * Turns a file path into a name for a new report resource or database connection. The bare file
 * name is tried first, and a generated name is used when that one is taken.
 */
using System;
using System.IO;

using Stimulsoft.Report;

namespace Stimulsoft.Report.Design
{
    public static class StiNameHelper
    {
        public static string GetNewResourceName(string file, StiReport report)
        {
            // Normalize with no argument uses Unicode form C, so composed and decomposed spellings
            // of the same name compare equal.
            string newName = Path.GetFileNameWithoutExtension(file).Normalize();

            if (StiNameCreation.IsResourceNameExists(report, newName))
            {
                // At most two generated names are tried, and the second one is returned without a
                // further check. The same pattern is used for connections below.
                newName = StiNameCreation.CreateResourceName(report, newName);
                if (StiNameCreation.IsResourceNameExists(report, newName))
                    newName = StiNameCreation.CreateResourceName(report, newName);
            }

            return newName;
        }

        public static string GetNewDatabaseName(string file, StiReport report)
        {
            string newName = Path.GetFileNameWithoutExtension(file).Normalize();

            if (StiNameCreation.IsConnectionNameExists(report, newName))
            {
                newName = StiNameCreation.CreateConnectionName(report, newName);
                if (StiNameCreation.IsConnectionNameExists(report, newName))
                    newName = StiNameCreation.CreateConnectionName(report, newName);
            }

            return newName;
        }
    }
}
