/*
 * Turns each bitmap the HTML export hands it into bytes in the designer's image format and stores
 * them under a fresh random key. The bytes go either into the page cache or into the session. It
 * returns a URL for the current page that carries that key, so a later request for that URL can
 * find the bytes.
 */
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;

namespace Stimulsoft.Report.Web
{
	public class DorlaRelDesignerImageHost : StiHtmlImageHost
	{
        #region StiImageHost override
        /// <summary>
        /// Supplies the image format, cache mode, timeout and the current page.
        /// </summary>
        private DorlaRelDesigner designer;

        public override string GetImageString(System.Drawing.Bitmap bmp)
        {
        	// A GUID without hyphens gives a 32-character hex key that is unique per image.
        	string key = Guid.NewGuid().ToString().Replace("-", "");

            MemoryStream stream = new MemoryStream();
            bmp.Save(stream, designer.ImageFormat);

            // In ObjectCache mode the entry expires after ServerTimeout without access and is
            // evicted first under memory pressure; otherwise it lives as long as the session.
            if (this.designer.CacheMode == StiCacheMode.ObjectCache)
            {
                designer.Page.Cache.Add(key.ToString(),
                    stream.ToArray(),
                    null,
                    System.Web.Caching.Cache.NoAbsoluteExpiration,
                    designer.ServerTimeout,
                    System.Web.Caching.CacheItemPriority.Low,
                    null);
            }
            else
            {
                designer.Page.Session.Add(key.ToString(), stream.ToArray());
            }

            string url = designer.Page.Request.Url.AbsolutePath;
            string query = designer.Page.Request.Url.Query;

            // For example, "/Designer.aspx" with query "?id=5" gives
            // "/Designer.aspx?id=5&stimulreport_image=KEY", while an empty query gives
            // "/Designer.aspx?stimulreport_image=KEY".
            if (!string.IsNullOrEmpty(query))
            {
                return string.Format("{0}{1}&stimulreport_image={2}",
                    url,
                    query,
                    key);
            }
            else
            {
                return string.Format("{0}?stimulreport_image={1}",
                    url,
                    key);
            }
        }
        #endregion

        /// <summary>
        /// The base receives null; every setting this host uses comes from the designer.
        /// </summary>
        public DorlaRelDesignerImageHost(DorlaRelDesigner designer)
            : base(null)
        {
            this.designer = designer;
        }
	
	}
}
