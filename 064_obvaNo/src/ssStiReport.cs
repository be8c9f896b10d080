/*
 * Loads a Stimulsoft report file and connects its single database to SQL Server, using the data
 * source from a UDL file and the caller's user ID and password. It then fills the report
 * variables, renders the report and exports it to a file. The connection settings pass through
 * static fields (sConnRep, then sConnDataSource), which keep their values between calls. The steps
 * run in a fixed order: load, replace the database, set variables, compile, render, export.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Report;
using System.Web;
using Stimulsoft.Report.Dictionary;

namespace obvaNo
{
    public class ssStiReport
    {
        /// <summary>
        /// Parsed by SqlConnectionStringBuilder, which then overwrites User ID, Password and Data
        /// Source, so only Initial Catalog and Persist Security Info are kept.
        /// </summary>
        private static string sConnAzi = "Password=|2;Persist Security Info=True;User ID=|1;Initial Catalog=ss_report;Data Source=|3";
        /// <summary>
        /// Resolved in the static initializer, so the first use of the class needs a live HTTP
        /// request context.
        /// </summary>
        private static string sUDL = HttpContext.Current.Server.MapPath(@"~\ss_custom\aziende\__server__\azi_connessione\ss_report_connessione.udl");
        private static string sConnRep;
        private static string sConnDataSource;

        public static void exportFromTab(string pathFileReport, string nomeFileReport, int Formato,string pathFileEsportazione, string sDOCID, string sCODAZI, string sID, string sPWD, string sIntestazione, string sPiede,string sDataReport)
        {
            StiReport report = new StiReport();
            report.Load(pathFileReport + nomeFileReport);
            
            string sConn;

            //legge i parametri di connessione da file udl (Data Source)
            int cont = 0;
            System.IO.StreamReader ConnStrIniPath = new System.IO.StreamReader(sUDL);
            while ((sConn = ConnStrIniPath.ReadLine()) != null)
            {
                cont++;
                // Only the third line of the UDL is used, with its OLE DB Provider key removed, a
                // keyword that SqlConnectionStringBuilder does not accept.
                if (cont == 3)
                {
                    sConnRep = sConn.Replace("Provider=SQLOLEDB.1;", "");
                }
            }
            ConnStrIniPath.Close();
            System.Data.SqlClient.SqlConnectionStringBuilder ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder(sConnRep);
            sConnDataSource = ConnectionString.DataSource;

            //passa i parametri di connessione
            System.Data.SqlClient.SqlConnectionStringBuilder ConnTo = new System.Data.SqlClient.SqlConnectionStringBuilder(sConnAzi);
            ConnTo.UserID = sID;
            ConnTo.Password = sPWD;
            ConnTo.DataSource = sConnDataSource;
            string sConnTo = ConnTo.ConnectionString;

            //rimuove tutti i database dal report
            report.Dictionary.Databases.Clear();

            //sovrascrive il database di report con quello ricevuto dal chiamante
            var database1 = new StiSqlDatabase("ss_report", sConnTo);
            report.Dictionary.Databases.Add(database1);

            //Passa parametri/variabili
            report.Dictionary.Variables["sDOCID"].Value = sDOCID;
            report.Dictionary.Variables["sCODAZI"].Value = sCODAZI;
            report.Dictionary.Variables["sIntestazione"].Value = sIntestazione;
            report.Dictionary.Variables["sPiede"].Value = sPiede;
            report.Dictionary.Variables["sNomeReport"].Value = nomeFileReport;
            report.Dictionary.Variables["sDataReport"].Value = sDataReport;

            // Compiling before rendering makes the values set above take effect, and Formato is
            // cast directly to StiExportFormat.
            report.Compile();
            report.Render(false);
            report.ExportDocument((StiExportFormat)Formato, pathFileEsportazione);

            report = null;
        }
    }
}
