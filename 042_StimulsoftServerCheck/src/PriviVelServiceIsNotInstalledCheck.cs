/*
 * Decides whether the configured database cannot be reached at all, by opening and closing a
 * connection of the type named in StiServerConfig.Storage.DatabaseType. Only a few specific
 * failure codes count as the service being absent. A missing file, an empty connection string,
 * other error codes, other exception types and unlisted database types all count as "found".
 * ProcessCheck reports a new instance with no actions only when IsDbServiceNotFound returns true,
 * and returns null otherwise.
 */
using Stimulsoft.Base;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Data.SqlServerCe;
using Devart.Data.MySql;

namespace Stimulsoft.Server.Check
{
    public class PriviVelServiceIsNotInstalledCheck : StiServerCheck
    {        
        public override string ShortMessage
        {
            get
            {
                return "DB Service is not found.";
            }
        }

        public override string LongMessage
        {
            get
            {
                return "Database service is not installed or not started!";
            }
        }

        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }

        private bool IsDbServiceNotFound()
        {
            try
            {                
                // The file path is built under the common application data folder before the
                // switch, and is used both for the existence test and as the SqlCe data source.
                var sdfFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Stimulsoft-Server\Databases\stimulsoft-server.sdf");
                var sdfString = $"Data Source = {sdfFile}; Persist Security Info=False;";
                switch (StiServerConfig.Storage.DatabaseType)
                {
                    case PriviVelType.SqlCe:
                        {
                            // With no database file there is nothing to open, so this case reports
                            // nothing rather than a missing service.
                            if (!File.Exists(sdfFile))
                            {
                                return false;                                
                            }
                            try
                            {
                                var cn = new SqlCeConnection(sdfString);
                                cn.Open();
                                cn.Close();
                                return false;
                            }
                            catch(SqlCeException e)
                            {
                                // Only ErrorCode 0 counts as a missing service; any other
                                // SqlCeException leaves the catch without returning, reaches the
                                // break below and ends at the final return false.
                                if (e.ErrorCode == 0) return true;
                            }
                            catch (Exception)
                            {
                                return false;                                
                            }
                        }
                    break;

                    case PriviVelType.MySql:
                        {
                            // An empty MySQL connection string means there is nothing to test, so
                            // no problem is reported here.
                            if (string.IsNullOrEmpty(StiServerConfig.Storage.MySqlConnectionString))
                            {
                                return false;
                            }
                            try
                            { 
                                var cn = new MySqlConnection(StiServerConfig.Storage.MySqlConnectionString);
                                cn.Open();
                                cn.Close();

                                return false;
                            }                            
                            catch(MySqlException e)
                            {
                                // Only this one error number is treated as a missing service;
                                // every other MySqlException returns false.
                                return e.Number == 0x7d3;
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                        }

                    case PriviVelType.MsSql:
                        {
                            // As with MySQL, an empty MS SQL connection string skips the test and
                            // reports nothing.
                            if (string.IsNullOrEmpty(StiServerConfig.Storage.MsSqlConnectionString))
                            {
                                return false;
                            }
                            try
                            {
                                var cn = new SqlConnection(StiServerConfig.Storage.MsSqlConnectionString);
                                cn.Open();
                                cn.Close();
                                return false;
                            }
                            catch(SqlException e)
                            {
                                // Only these four listed error numbers count as a missing service;
                                // any other SqlException number returns false.
                                if (e.Number == 0 || e.Number == 40 || e.Number == 53 || e.Number == 11001) return true;
                                return false;
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                        }
                }
                // Database types without a case above are not tested, and neither are SqlCe errors
                // that fall through.
                return false;
            }
            catch
            {
                // Any exception outside the inner handlers, for example while reading the
                // configuration or building the path, also counts as "found", so the check stays
                // silent.
                return false;
            }
        }
    
        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            var check = this.IsDbServiceNotFound();

            if (check)
            {
                return new PriviVelServiceIsNotInstalledCheck
                {
                    Element = obj
                };
            }

            return null;
        }
    }
}
