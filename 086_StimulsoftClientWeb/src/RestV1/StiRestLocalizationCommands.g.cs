using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiLocalizationCommands;

namespace Stimulsoft.Client.Web.RestV1
{
    #region StiRestLocalizationCommands
    internal static class StiRestLocalizationCommands
    {
        #region Methods
        internal static StiCommand FetchAll(string headerData)
        {
            var getListCommand = new GetList();
            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, getListCommand);

            return StiCommandToServer.RunCommand(getListCommand);
        }

        internal static StiCommand Get(string name, string headerData)
        {
            var getCommand = new Get();
            if (!string.IsNullOrEmpty(headerData))
                Newtonsoft.Json.JsonConvert.PopulateObject(headerData, getCommand);

            if (!string.IsNullOrEmpty(name))
                getCommand.Name = name;
                
            return StiCommandToServer.RunCommand(getCommand);
        }
        #endregion
    }
    #endregion
}
