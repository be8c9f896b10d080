namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The resources of the Flash designer's client that a Resource request asks for by name: as the viewer's, no
    /// part holds them.
    /// </summary>
    public class StiDesignerResourcesHelper
    {
        public static DorlaRelActionResult Get(StiRequestParams requestParams)
        {
            return StiViewerResourcesHelper.Get(requestParams);
        }
    }
}
