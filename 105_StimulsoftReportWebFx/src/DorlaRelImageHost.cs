/*
 * Turns each bitmap passed to GetImageString into a URL back to the current page. The image is
 * encoded in the viewer's ImageFormat and stored under a new 32-character hex GUID key, either in
 * the page cache with a sliding expiry of ServerTimeout or in the session. That key becomes the
 * stimulreport_image query parameter.
 */
namespace Stimulsoft.Report.WebFx
{
public class DorlaRelImageHost : Stimulsoft.Report.Export.StiHtmlImageHost
{
    private DorlaRelViewerFx viewer;

    public override string GetImageString(System.Drawing.Bitmap bmp)
    {
        var guid = System.Guid.NewGuid().ToString().Replace("-", "");
        System.IO.MemoryStream memory = new System.IO.MemoryStream();
        bmp.Save(memory, viewer.ImageFormat);
        if (viewer.CacheMode == DorlaRelViewerFx.StiCacheMode.Page)
            viewer.Page.Cache.Add(guid.ToString(), memory.ToArray(), null, System.Web.Caching.Cache.NoAbsoluteExpiration,
                                  viewer.ServerTimeout, System.Web.Caching.CacheItemPriority.Low, null);
        else
            viewer.Page.Session.Add(guid.ToString(), memory.ToArray());

        string path = viewer.Page.Request.Url.AbsolutePath;
        string query = viewer.Page.Request.Url.Query;

        // Uri.Query includes its leading '?', so an existing query such as ?id=5 is extended with
        // '&' rather than given a second '?'.
        if (!string.IsNullOrEmpty(query))
            return string.Format("{0}{1}&stimulreport_image={2}", path, query, guid);
        else
            return string.Format("{0}?stimulreport_image={1}", path, guid);
    }

    public DorlaRelImageHost(DorlaRelViewerFx viewer) : base(null)
    {
        this.viewer = viewer;
    }
}
}
