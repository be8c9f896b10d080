namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The resources of the designers' clients that a Resource request asks for by name. The web designer's script
    /// (src/Scripts/DorlaRelDesigner.js, a plain stand-in written here) is held by this assembly; the Flash designer's
    /// files are in no part and answer empty.
    /// </summary>
    public class StiDesignerResourcesHelper
    {
        public static DorlaRelActionResult Get(StiRequestParams requestParams)
        {
            return StiViewerResourcesHelper.Get(requestParams);
        }
    }
}
