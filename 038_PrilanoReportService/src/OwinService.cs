/*
 * Reads a JSON config holding the listen address and runs the OWIN web app on that address until
 * stopped. The config is looked for under ./config first, then under the common application data
 * folder.
 */
using Microsoft.Owin.Hosting;
using System;
using System.IO;
using Newtonsoft.Json;

namespace Prilano.ReportService
{
    public class OwinService
    {

        private IDisposable _webService;
        public void Start()
        {
            string configPath = "/config/ReportServiceConfig.json";
            string filePath = "." + configPath;

            // The relative path resolves against the current working directory, and the fallback
            // path is used without checking that it exists.
            if (!File.Exists(filePath))
            {
                filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                    + "/PRILANO/Report Service" + configPath;
            }

            StartOptions startOptions = null;
            using (StreamReader reader = new StreamReader(filePath))
            {
                string configFileText = reader.ReadToEnd();
                ReportServiceConfig reportServiceConfig = JsonConvert.DeserializeObject<ReportServiceConfig>(configFileText);
                startOptions = new StartOptions(reportServiceConfig.hostAdress);
            }
            _webService = WebApp.Start<StartOwin>(startOptions);

        }
        public void Stop()
        {
            // Stop and Shutdown both dispose the host created in Start, so Start must have run
            // first.
            _webService.Dispose();
        }
        public void Shutdown()
        {
            Stop();
        }

    }
}
