#if SERVER
using System;
using System.Data.SqlClient;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Newtonsoft.Json.Linq;
#elif DESKTOP
using System;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Newtonsoft.Json.Linq;
#else
using System;
using Stimulsoft.Base.Server;
using Newtonsoft.Json.Linq;
#endif

#if SERVER || DESKTOP
using Stimulsoft.Server.Objects;
#endif

namespace Stimulsoft.Server
{
    public abstract class StiConnectionHelper
    {
        #region Properties

        public string ConnectionString { get; set; }

        public abstract StiConnectionIdent ConnectionIdent { get; }

        #endregion

        #region Methods

        public static StiConnectionHelper GetHelper(StiConnectionIdent connectionIdent, string connectionString = null)
        {
            if (StiSqlDataConnector.Get(connectionIdent, connectionString) != null)
                return StiSqlConnectionHelper.Get(connectionIdent, connectionString);
            if (StiFileDataConnector.Get(connectionIdent) != null)
                return StiFileConnectionHelper.Get(connectionIdent, connectionString);

            string ident;
            if (connectionIdent == StiConnectionIdent.DynamicsNav)
                ident = "DynamicsNav";
            else if (connectionIdent == StiConnectionIdent.Dropbox)
                ident = "Dropbox";
            else if (connectionIdent == StiConnectionIdent.GoogleDrive)
                ident = "GoogleDrive";
            else if (connectionIdent == StiConnectionIdent.SharePoint)
                ident = "SharePoint";
            else if (connectionIdent == StiConnectionIdent.OneDrive)
                ident = "OneDrive";
            else
                throw StiNotRecognizedException.Get(connectionIdent);

            return GetHelper(ident, connectionString);
        }

        public abstract StiTestConnectionResult TestConnection();

        private static StiConnectionHelper GetHelper(string ident, string connectionString = null)
        {
            if (string.IsNullOrEmpty(ident))
                throw new StiServerException(StiNotice.IsNotCorrect("Provider"));

            var assemblyName = $"Stimulsoft.Server.Sti{ident}ConnectionHelper, Stimulsoft.Server.{ident}, Version=2022.3.5.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a";
            
            var type = Type.GetType(assemblyName);
            if (type == null)
                throw new StiServerException(StiNotice.IsNotFound($"Assembly 'Stimulsoft.Server.{ident}'"));

            if (!(StiActivator.CreateObject(type, new object[] { connectionString }) is StiConnectionHelper result))
                throw new StiServerException(StiNotice.IsNotFound(type.ToString()));

            return result;
        }

        protected string GetConnectionKey(string part)
        {
            part = part.ToLowerInvariant();
            foreach (string param in ConnectionString.Split(';'))
            {
                var keyValue = param.Split(new[] { '=' }, 2);
                if (keyValue != null && keyValue.Length >= 2 && keyValue[1] != null && param.ToLower().Contains(part))
                    return keyValue[1];
            }
            return null;
        }

        protected StiConnectionHelper(string connectionString)
        {
            ConnectionString = connectionString;
        }

        #endregion
    }
}
