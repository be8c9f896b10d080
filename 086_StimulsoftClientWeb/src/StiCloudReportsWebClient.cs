/*
 * An ASP.NET web control that acts both as a page element and as a handler for its own resource
 * requests. During OnInit it checks the request for stiwebclient_ parameters or a GetImagesArray
 * command, and it answers with images, a JSON image map, SWF files, a theme stylesheet or a script
 * bundle read from embedded assembly resources. It also answers JSON-encoded AJAX commands. On a
 * normal page request it adds a full-size panel and registers header links that point back to the
 * same page with a stiwebclient_ parameter and a version tag. When rendering, it writes an inline
 * script that builds the client object from a JSON block of settings. Every handled resource
 * request goes out through ResponseBuffer or Response.End, which ends page processing.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

namespace Stimulsoft.Client.Web
{
    public class StiCloudReportsWebClient : System.Web.UI.WebControls.WebControl, System.Web.UI.INamingContainer
    {
        #region Paths
        /// <summary>
        /// Prefixes for manifest resource names, joined with a dot: for example SCRIPTS_PATH +
        /// ".Main.js" names the embedded Main.js script, and IMAGES_PATH + ".Office2013." prefixes
        /// every image lookup in this control.
        /// </summary>
        internal static string SCRIPTS_PATH = "Stimulsoft.Client.Web.Scripts";
        internal static string STYLES_PATH = "Stimulsoft.Client.Web.Css";
        internal static string IMAGES_PATH = "Stimulsoft.Client.Web.Images";
        internal static string SWF_UPLOADER_PATH = "Stimulsoft.Client.Web.fxupload";
        internal static string LOCALIZATIONS_PATH = "Stimulsoft.Client.Web.Localizations";
        internal static string INTERMEDIATE_VERSION = "12";
        #endregion

        #region Fields
        /// <summary>
        /// Backing fields for the public properties; the theme style field is declared further down
        /// with the initializer Blue, and the rest start at their type defaults.
        /// </summary>
        private DorlaRelClientThemeColorScheme themeColorScheme;
        private DorlaRelClientLocalization localization;
        private bool useRelativeUrls;
        private bool cacheGenerateScript;
        private bool cacheClientSide;
        #endregion

        #region Properties
        #region Common
        /// <summary>
        /// Gets or sets the current visual theme which is used for drawing visual elements of the CloudReportsWebClient.
        /// </summary>
        [
        DefaultValue(Stimulsoft.Client.Web.DorlaRelClientThemeColorScheme.Office2013White),
        Category("Appearance"),
        Description("Gets or sets the current visual theme which is used for drawing visual elements of the WebClient.")
        ]
        public DorlaRelClientThemeColorScheme ThemeColorScheme
        {
            get
            {
                return this.themeColorScheme;
            }
            set
            {
                this.themeColorScheme = value;
            }
        }

        /// <summary>
        /// Gets or sets the current visual theme which is used for drawing visual elements of the CloudReportsWebClient.
        /// </summary>
        [
        DefaultValue(Stimulsoft.Client.Web.DorlaRelClientThemeStyle.Blue),
        Category("Appearance"),
        Description("Gets or sets the current visual theme which is used for drawing visual elements of the WebClient.")
        ]
        public DorlaRelClientThemeStyle ThemeStyle
        {
            get
            {
                return this.themeStyle;
            }
            set
            {
                this.themeStyle = value;
            }
        }

        /// <summary>
        /// Joins the color scheme and style names, e.g. Office2013White + Blue gives
        /// "Office2013WhiteBlue", which RenderCssStyles sends as the stiwebclient_css value;
        /// ProcessCssStyleRequest maps any name starting with Office2013 to the Office2013 style
        /// folder.
        /// </summary>
        private string Theme
        {
            get
            {
                return this.ThemeColorScheme.ToString() + ThemeStyle.ToString();
            }
        }


        /// <summary>
        /// Gets or sets a localization for CloudReportsWebClient.
        /// </summary>
        [
        DefaultValue(DorlaRelClientLocalization.En),
        Category("Appearance"),
        Description("Gets or sets a localization for WebClient.")
        ]
        public DorlaRelClientLocalization Localization
        {
            get
            {
                return this.localization;
            }
            set
            {
                this.localization = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets a value which indicates that the web viewer will use relative or absolute URLs for getting images.
        /// </summary>
        [
        DefaultValue(true),
        Category("Behaviour"),
        Description("Gets or sets a value which indicates that the web viewer will use relative or absolute URLs for getting images.")
        ]
        public bool UseRelativeUrls
        {
            get
            {
                return this.useRelativeUrls;
            }
            set
            {
                this.useRelativeUrls = value;
            }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        [
        Browsable(false),
        Description("Internal use only.")
        ]
        public bool CacheGenerateScript
        {
            get
            {
                return this.cacheGenerateScript;
            }
            set
            {
                this.cacheGenerateScript = value;
            }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        [
        Browsable(false),
        Description("Internal use only.")
        ]
        public bool CacheClientSide
        {
            get
            {
                return this.cacheClientSide;
            }
            set
            {
                this.cacheClientSide = value;
            }
        }

        /// <summary>
        /// True when there is no current HTTP context, that is, when the code runs outside a web
        /// request.
        /// </summary>
        private bool IsDesignMode
        {
            get
            {
                return HttpContext.Current == null;
            }
        } 
        #endregion

        #region Graphic components
        /// <summary>
        /// Returns PNG or GIF bytes for an image name from the Office2013 image folder. If the
        /// scaling helper finds a scale suffix in the name, it removes the suffix and builds a
        /// scaled image from the base resource at that factor, then re-encodes it as PNG. Otherwise
        /// it returns the raw embedded bytes, or null when no resource has that name.
        /// </summary>
        internal byte[] GetImage(string resourceName)
        {
            Assembly _thisAssembly = typeof(StiCloudReportsWebClient).Assembly;

            var stream = new MemoryStream();
            var path = IMAGES_PATH + ".Office2013.";

            var suffix = Stimulsoft.Report.Web.StiScalingImagesHelper.GetScaleSuffixFromName(resourceName);
            if (!string.IsNullOrEmpty(suffix))
            {
                var scale = Stimulsoft.Report.Web.StiScalingImagesHelper.GetScaleFactorFromName(resourceName);
                // Drops the suffix just before the extension, e.g. "Arrow" + suffix + ".png"
                // becomes "Arrow.png".
                var imageName = resourceName.Replace(suffix + ".", ".");

                // Despite its name this is the last dot, so "Arrow.png" splits into name "Arrow"
                // and extension "png", which the helper uses to locate the base resource.
                var slashPos = imageName.LastIndexOf(".");
                var name = imageName.Substring(0, slashPos);
                var extension = imageName.Substring(slashPos + 1);

                var scalingImage = Stimulsoft.Report.Web.StiScalingImagesHelper.GetScalingImage(_thisAssembly, path, name, extension, scale);
                scalingImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                var bytes = stream.ToArray();
                stream.Dispose();

                return bytes;
            }

            var imagePath = path + resourceName;

            var imageStream = _thisAssembly.GetManifestResourceStream(imagePath);
            if (imageStream == null) return null;

            imageStream.CopyTo(stream);
            var _bytes = stream.ToArray();

            stream.Dispose();
            imageStream.Dispose();

            return _bytes;
        }

        /// <summary>
        /// Copies the rest of the stream into memory in 16 KB chunks until Read returns zero, so
        /// streams with no usable Length also work.
        /// </summary>
        private static byte[] StreamToByteArray(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Raw bytes from the Office2013 image folder with no scale handling; ProcessImageRequest
        /// uses it for .cur cursor files. Returns null when the resource is missing.
        /// </summary>
        internal byte[] GetByteArray(string resourseName)
        {
            Assembly _thisAssembly = typeof(StiCloudReportsWebClient).Assembly;

            Stream stream = _thisAssembly.GetManifestResourceStream(IMAGES_PATH + ".Office2013." + resourseName);
            if (stream != null)
            {
                return StreamToByteArray(stream);
            }

            return null;
        }
        #endregion

        #region Build request
        /// <summary>
        /// Returns Images Array. 
        /// </summary>
        public bool ProcessGetImagesRequest()
        {
            // Only the GetImagesArray command with a positive imagesScalingFactor produces a
            // response. Otherwise it returns false so OnInit can try the next handler.
            var command = GetRequestParam("command");

            if (command == "GetImagesArray")
            {
                var url = GetRequestParam("imagesUrl");
                var scalingFactor = Stimulsoft.Report.Web.StiReportEdit.StrToDouble(GetRequestParam("imagesScalingFactor"));

                if (scalingFactor > 0)
                {
                    var imagesArray = GetImagesArray(url, scalingFactor);

                    // Enums are written as names by StringEnumConverter; ResponseString ends the
                    // response, so nothing after this point of the page runs.
                    ResponseString(Newtonsoft.Json.JsonConvert.SerializeObject(imagesArray,
                        Newtonsoft.Json.Formatting.None, 
                        new Newtonsoft.Json.Converters.StringEnumConverter()));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns an Image. 
        /// </summary>
        public bool ProcessImageRequest()
        {
            // Serves one image named by stiwebclient_image: .cur files as raw bytes, .gif and .png
            // through GetImage, so scale-suffixed names are generated on demand.
            var imageName = GetRequestParam("stiwebclient_image");

            if (imageName == null) return false;

            // Any other extension, or a missing resource, leaves the buffer null, and an empty
            // body is sent with the headers below.
            byte[] buffer = null;
            if (imageName.EndsWith(".cur"))
            {
                buffer = GetByteArray(imageName);
            }
            else if (imageName.EndsWith(".gif") || imageName.EndsWith(".png"))
            {
                buffer = this.GetImage(imageName);
            }

            this.Page.Response.ClearContent();
            // Cursors go out as octet-stream; everything else, GIF included, is labelled
            // image/Png.
            this.Page.Response.ContentType = imageName.EndsWith(".cur") ? "application/octet-stream" : "image/Png";

            if (buffer != null)
                this.Page.Response.BinaryWrite(buffer);
            // Ends the request here, so the page never renders for image requests.
            this.Page.Response.End();

            return true;
        }

        /// <summary>
        /// Serves an embedded SWF file named SWF_UPLOADER_PATH + "." + the stiwebclient_swf value.
        /// GetFlexUploader requests "playerProductInstall.swf" and "bin.upload.swf" this way.
        /// </summary>
        private bool ProcessFlashRequest()
        {
            var swfName = GetRequestParam("stiwebclient_swf");

            if (swfName == null) return false;

            var swfResourceName = string.Format("{0}.{1}", SWF_UPLOADER_PATH, swfName);

            var _thisAssembly = typeof(StiCloudReportsWebClient).Assembly;

            var stream = _thisAssembly.GetManifestResourceStream(swfResourceName);

            // The buffer is sized from the resource length and filled with one Read call.
            byte[] buffer = new byte[stream.Length];

            stream.Read(buffer, 0, (int)stream.Length);

            this.ResponseBuffer(buffer, null, "application/x-shockwave-flash");

            return true;
        }

        /// <summary>
        /// Returns an Script. 
        /// </summary>
        public bool ProcessScriptRequest()
        {
            // Builds one JavaScript response from embedded .js resources. "WebClientScripts" gives
            // the six base scripts first, then every .js resource not ending in _NotLoad.js.
            // "AllNotLoadedScripts" gives every _NotLoad.js resource. Any other value is split on
            // ';', and for each part every resource ending in part + "_NotLoad.js" is added.
            var scriptName = GetRequestParam("stiwebclient_script");

            if (scriptName == null) return false;

            var script = string.Empty;

            var _thisAssembly = typeof(StiCloudReportsWebClient).Assembly;

            var resources = _thisAssembly.GetManifestResourceNames();

            // These six scripts are written first, in this order, only for WebClientScripts. The
            // second loop skips them by name so they are not written twice.
            var listScripsToNotOutput = new ArrayList();
            listScripsToNotOutput.AddRange(new string[] {
                "JSON.js",
                "jquery-1.8.3.min.js",
                "jquery-ui.min.js",
                "stupidtable.min.js",
                "Base64Helper.js",
                "Main.js"
            });

            // Data placeholders are filled in only for Main.js.
            if (scriptName == "WebClientScripts")
            {
                foreach (var resource in listScripsToNotOutput)
                {
                    using (var streamReader = new StreamReader(_thisAssembly.GetManifestResourceStream(SCRIPTS_PATH + "." + resource)))
                    {
                        var subscript = streamReader.ReadToEnd();

                        if ((string)resource == "Main.js")
                        {
                            // Each name marks a placeholder "this.options.<name> = {};" in
                            // Main.js. "images" has no case in the switch, so data stays null and
                            // the placeholder becomes "this.options.images = null;".
                            var replaces = new string[] {
                                "images",
                                "encodingDataCollection",
                                "holidaysCollection",
                                "calendarDatesCollection",
                                "timeZoneCollection",
                                "fontNames",
                                "defaultExportSettings"
                            };

                            for (int index = 0; index < replaces.Length; index++)
                            {
                                object data = null;
                                switch (replaces[index])
                                {
                                    case "holidaysCollection":
                                        data = Stimulsoft.Client.Web.StiHolidaysCollection.GetItems();
                                        break;

                                    case "calendarDatesCollection":
                                        data = Stimulsoft.Client.Web.StiCalendarDatesCollection.GetItems();
                                        break;

                                    case "timeZoneCollection":
                                        data = StiTimeZoneCollection.GetItems();
                                        break;

                                    case "fontNames":
                                        data = StiFontNames.GetItems();
                                        break;

                                    case "defaultExportSettings":
                                        data = StiDefaultExportSettings.GetDefaultExportSettingsJson();
                                        break;

                                    case "encodingDataCollection":
                                        data = StiEncodingDataCollection.GetItems();
                                        break;
                                }

                                // The export settings arrive already serialized as a JSON string
                                // and are inserted as they are. The other collections are
                                // serialized here with indentation and the shared serializer
                                // settings.
                                var json = (replaces[index] != "defaultExportSettings")
                                                            ? Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented, Stimulsoft.Base.StiJsonHelper.DefaultSerializerSettings)
                                                            : data as string;

                                // Plain text replacement: the placeholder must match exactly,
                                // spacing included, or Main.js is left unchanged for that name.
                                subscript = subscript.Replace("this.options." + replaces[index] + " = {};", "this.options." + replaces[index] + " = " + json + ";");
                            }
                        }

                        script = script + subscript + "\r\n";
                    }
                }
            }

            // Splits the requested name on ';'. For example "A;B" picks resources ending in
            // "A_NotLoad.js" and then "B_NotLoad.js", each followed by a CRLF. A name without ';'
            // gives a single pass.
            foreach (var scr in scriptName.Split(new char[] { ';' }))
            {
                foreach (var resource in resources)
                {
                    if (resource.EndsWith(".js"))
                    {
                        if (((scriptName == "WebClientScripts") && !resource.EndsWith("_NotLoad.js")) ||
                            (resource.EndsWith(scr + "_NotLoad.js")) || 
                            ((scriptName == "AllNotLoadedScripts") && (resource.EndsWith("_NotLoad.js"))))
                        {
                            using (var streamReader = new StreamReader(_thisAssembly.GetManifestResourceStream(resource)))
                            {
                                // Strips the scripts prefix so the name can be compared with the
                                // plain file names in the base list.
                                string resourceName = resource.Replace(SCRIPTS_PATH + ".", "");
                                if (((scriptName == "WebClientScripts") && listScripsToNotOutput.Contains(resourceName)))
                                {
                                    continue;
                                }
                                string subscript = streamReader.ReadToEnd();
                                script = script + subscript + "\r\n";
                            }
                        }
                    }
                }
            }

            this.ResponseString(script, "text/javascript");

            return true;
        }

        private Hashtable GetCssConstants(string cssText)
        {
            var result = new Hashtable();

            var constIndex = cssText.IndexOf('@');
            var cssConstants = cssText.Substring(constIndex, cssText.LastIndexOf(';') - constIndex).Split(new char[] { ';' });

            foreach (var cssConstant in cssConstants)
            {
                var param = cssConstant.Split(new char[] { '=' });
                if (param.Length == 2)
                {
                    result[param[0].Trim()] = param[1];
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an Css Style. 
        /// </summary>
        public bool ProcessCssStyleRequest()
        {
            // Combines every .css resource in the requested style folder, in manifest order, into
            // one stylesheet, then replaces constant names with their values across the whole
            // text.
            var cssStyleName = GetRequestParam("stiwebclient_css");
            if (cssStyleName == null) return false;

            var _thisAssembly = typeof(StiCloudReportsWebClient).Assembly;
            var resources = _thisAssembly.GetManifestResourceNames();
            var css = string.Empty;

            // Every name starting with Office2013, e.g. "Office2013WhiteBlue", shares the
            // Office2013 folder, so the prefix becomes STYLES_PATH + ".Office2013.".
            var triadaFolderName = cssStyleName.StartsWith("Office2013") ? "Office2013" : cssStyleName;
            var resourceName = string.Format("{0}.{1}.", STYLES_PATH, triadaFolderName);

            Hashtable constants = null;

            foreach (var resource in resources)
            {
                if ((resource.IndexOf(resourceName) == 0) && (resource.EndsWith(".css")))
                {
                    using (var keyStream = new StreamReader(_thisAssembly.GetManifestResourceStream(resource)))
                    {
                        var cssPart = keyStream.ReadToEnd();

                        // Only the constants file whose name ends with the full requested style
                        // name, e.g. "Office2013WhiteBlue.Constants.css", supplies the values.
                        // Other constants files in the folder are still added to the output as
                        // plain text.
                        if (resource.EndsWith(cssStyleName + ".Constants.css"))
                        {
                            constants = GetCssConstants(cssPart);
                        }

                        css = css + cssPart + "\r\n";
                    }
                }
            }

            if (constants != null)
            {
                // Hashtable order is not fixed, so when one constant name contains another, the
                // result depends on which is replaced first; keep constant names distinct.
                foreach (DictionaryEntry pair in constants)
                {
                    css = css.Replace((string)pair.Key, (string)pair.Value);
                }
            }

            this.ResponseString(css, "text/css");

            return true;
        }

        /// <summary>
        /// Processes AJAX requests
        /// </summary>
        public void ProcessRequest()
        {
            // Decodes stiwebclient_ajaxcommand as a JSON object and answers with a JSON object
            // that echoes "command" plus whatever fields the matching helper adds to _params.
            // Unknown or empty-handled commands return only the command.
            string hash = GetRequestParam("stiwebclient_ajaxcommand");

            if (hash != null)
            {
                var data = Stimulsoft.Report.Web.JSON.Decode(hash) as Hashtable;

                var command = data["command"];
                var _params = new Hashtable();
                _params["command"] = command;

                switch (command as string)
                {
                    case "AssociatedGoogleAuthWithYourAccount":
                        break;

                    case "SaveReportThumbnail":
                        StiShareHelper.SaveReportThumbnail(data, _params);
                        break;

                    case "EncryptMachineName":
                        StiCIDHelper.EncryptMachineName(data, _params);
                        break;
                }

                // The reply is sent as text/html through the shared report response helper.
                Stimulsoft.Report.Web.StiReportResponse.ResponseString(
                    Stimulsoft.Report.Web.JSON.Encode(_params), "text/html", false, null, true);
            }
        }
        #endregion

        #region Rendering
        /// <summary>
        /// Adds a stylesheet link such as
        /// "/Page.aspx?stiwebclient_css=Office2013WhiteBlue&amp;cloudnavigator_version=&lt;short
        /// version&gt;" to the page header. The version changes the URL whenever the assembly
        /// version changes.
        /// </summary>
        private void RenderCssStyles()
        {
            var styleUrl = GetRequestUrl("stiwebclient_css", Theme);
            // GetRequestUrl has already added a query parameter here, so this normally appends
            // with '&'.
            styleUrl += styleUrl.IndexOf("?") > 0 ? "&" : "?";
            styleUrl += "cloudnavigator_version=" + GetShortProductVersion();

            var script = string.Format("<link id=\"stiwebclient_stylesheet\" rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />", styleUrl);
            // The URL is the registration key, so several controls on one page add the link only
            // once.
            RegisterClientScriptBlockIntoHeader(styleUrl, script);
        }

        /// <summary>
        /// Same pattern as RenderCssStyles for the WebClientScripts bundle served by
        /// ProcessScriptRequest.
        /// </summary>
        private void RenderScripts()
        {
            var scriptsUrl = GetRequestUrl("stiwebclient_script", "WebClientScripts");
            scriptsUrl += scriptsUrl.IndexOf("?") > 0 ? "&" : "?";
            scriptsUrl += "cloudnavigator_version=" + GetShortProductVersion();

            var script = string.Format("<script type=\"text/javascript\" src=\"{0}\"></script>", scriptsUrl);
            RegisterClientScriptBlockIntoHeader(scriptsUrl, script);
        }

        /// <summary>
        /// Adds the markup to Page.Header once per request, using an HttpContext.Items entry named
        /// "scriptblock_" + key as the marker. Page.Header is available only when the page head is
        /// a server control.
        /// </summary>
        private void RegisterClientScriptBlockIntoHeader(string key, string script)
        {
            if (HttpContext.Current.Items.Contains("scriptblock_" + key)) return;

            HttpContext.Current.Items.Add("scriptblock_" + key, string.Empty);

            int? scriptIndex = HttpContext.Current.Items["__ScriptResourceIndex"] as int?;
            if (scriptIndex == null)
            {
                scriptIndex = 0;
            }

            this.Page.Header.Controls.Add(new LiteralControl(script));
            HttpContext.Current.Items["__ScriptResourceIndex"] = scriptIndex;
        }

        /// <summary>
        /// The StiEmptyObject type is passed only so that ClientScriptManager knows which assembly
        /// holds the named web resource.
        /// </summary>
        private string GetWebResourceUrl(string resourceName)
        {
            return this.Page.ClientScript.GetWebResourceUrl(this.emptyObject.GetType(), resourceName);
        }
        #endregion

        /// <summary>
        /// Checks the resource handlers in a fixed order, and the first one that handles the
        /// request stops initialization. Most of them also end the response. A request with none of
        /// their parameters falls through to the AJAX check and then to normal initialization.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (ProcessGetImagesRequest()) return;
            if (ProcessImageRequest()) return;
            if (ProcessFlashRequest()) return;
            if (ProcessCssStyleRequest()) return;
            if (ProcessScriptRequest()) return;

            this.ProcessRequest();

            base.OnInit(e);
        }

        /// <summary>
        /// Builds the single container panel; the clear keeps a repeated call from adding a second
        /// panel.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();

            Panel mainPanel = new Panel();
            // Inside this naming container the panel's client id is prefixed with the control's
            // own id.
            mainPanel.ID = "MainPanel";
            mainPanel.CssClass = "stiCloudReportsWebClientMainPanel";
            this.Controls.Add(mainPanel);

            // Absolute positioning at zero offsets stretches the control over its nearest
            // positioned ancestor.
            Style.Add("position", "absolute");
            Style.Add("top", "0px");
            Style.Add("left", "0px");
            Style.Add("right", "0px");
            Style.Add("bottom", "0px");

            base.CreateChildControls();
        }

        /// <summary>
        /// Child controls must exist before rendering, and the header links have to be added here,
        /// before the page header is rendered.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            this.EnsureChildControls();

            this.RenderCssStyles();
            this.RenderScripts();

            base.OnPreRender(e);
        }

        /// <summary>
        /// Maps each Office2013 image key to either a data URI or a download URL. The key is the
        /// file name without scale suffix and without "_FirstLoadingImages." A variant is used if
        /// its suffix matches the requested scale, or as a fallback when no variant for that scale
        /// exists. With an empty resourcesUrl, every image except the _FirstLoadingImages ones is
        /// embedded. Otherwise only the _FirstLoadingImages ones are embedded, and the rest become
        /// URLs.
        /// </summary>
        public Hashtable GetImagesArray(string resourcesUrl, double scaleFactor = 1)
        {
            var result = new Hashtable();
            var thisAssembly = typeof(StiCloudReportsWebClient).Assembly;
            var resources = new List<string>(thisAssembly.GetManifestResourceNames());
            string path = IMAGES_PATH + ".Office2013.";
            var suffix = Stimulsoft.Report.Web.StiScalingImagesHelper.GetScaleSuffix(scaleFactor);
            var firstLoagingImages = string.IsNullOrEmpty(resourcesUrl);

            foreach (var resource in resources)
            {
                if (resource.IndexOf(path) == 0)
                {
                    if (resource.EndsWith(".png") || resource.EndsWith(".gif") || resource.EndsWith(".cur"))
                    {
                        var imageResourceName = resource.Replace(path, string.Empty);

                        var resScaleSuffix = Stimulsoft.Report.Web.StiScalingImagesHelper.GetScaleSuffixFromName(imageResourceName);
                        // Unsuffixed names pass through unchanged because an empty suffix makes
                        // the search text just ".".
                        var imageWithoutSuffixResourceName = imageResourceName.Replace(resScaleSuffix + ".", ".");

                        var dottosPos = imageWithoutSuffixResourceName.LastIndexOf(".");
                        var resImageName = imageWithoutSuffixResourceName.Substring(0, dottosPos);
                        var imageExtension = imageWithoutSuffixResourceName.Substring(dottosPos + 1);

                        // Name the requested scale's variant would have, used to check whether
                        // such a resource exists.
                        var resScaleSuffixImageResourceName = path + resImageName + suffix + "." + imageExtension;
                        // For example "_FirstLoadingImages.Logo.png" becomes the key "Logo.png",
                        // while "Arrow.png" stays "Arrow.png".
                        var resNonScalingSmallImageResourceName = imageWithoutSuffixResourceName.Replace("_FirstLoadingImages.", "");

                        if ((resScaleSuffix == suffix) || (resources.IndexOf(resScaleSuffixImageResourceName) < 0))
                        {
                            if (string.IsNullOrEmpty(resourcesUrl) || imageResourceName.IndexOf("_FirstLoadingImages") >= 0)
                            {
                                if (!firstLoagingImages || imageWithoutSuffixResourceName.IndexOf("_FirstLoadingImages") < 0)
                                {
                                    // An unsuffixed PNG with a factor above 1 got past the earlier
                                    // check only because no variant exists for that scale, so a
                                    // scaled copy is generated and embedded. If scaling throws,
                                    // the original bytes are embedded instead.
                                    if (resource.EndsWith(".png") && (scaleFactor > 1) && string.IsNullOrEmpty(resScaleSuffix))
                                    {
                                        try
                                        {
                                            var scalingImage = Stimulsoft.Report.Web.StiScalingImagesHelper.GetScalingImage(thisAssembly, path, resImageName, imageExtension, scaleFactor);

                                            using (MemoryStream stream = new MemoryStream())
                                            {
                                                scalingImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                                                result[resNonScalingSmallImageResourceName] = "data:image/png;base64," + Convert.ToBase64String(stream.ToArray());
                                            }

                                            continue;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine(ex.Message);
                                            var imageStream = thisAssembly.GetManifestResourceStream(resource);

                                            if (imageStream != null)
                                            {
                                                using (MemoryStream stream = new MemoryStream())
                                                {
                                                    imageStream.CopyTo(stream);
                                                    result[resNonScalingSmallImageResourceName] = "data:image/png;base64," + Convert.ToBase64String(stream.ToArray());
                                                    imageStream.Dispose();
                                                }
                                            }

                                            continue;
                                        }
                                    }

                                    // An exact suffix match is embedded as it is. The MIME type
                                    // comes from the key's last three characters, e.g. "Logo.png"
                                    // gives image/png, and "Hand.cur" gives application/cur.
                                    if (resScaleSuffix == suffix)
                                    {
                                        var imageStream = thisAssembly.GetManifestResourceStream(resource);

                                        if (imageStream != null)
                                        {
                                            using (MemoryStream stream = new MemoryStream())
                                            {
                                                imageStream.CopyTo(stream);
                                                result[resNonScalingSmallImageResourceName] = $"data:{(resource.EndsWith(".cur") ? "application/" : "image/")}{resNonScalingSmallImageResourceName.Substring(resNonScalingSmallImageResourceName.Length - 3)};base64," + Convert.ToBase64String(stream.ToArray());
                                                imageStream.Dispose();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For a factor above 1 the URL asks for the suffixed name, e.g.
                                // "Logo" + suffix + ".png", which GetImage can generate on
                                // request. Otherwise it asks for the plain key. The URL is
                                // resourcesUrl followed by that name.
                                string downloadImageName = scaleFactor > 1
                                    ? resImageName + Stimulsoft.Report.Web.StiScalingImagesHelper.GetScaleSuffix(scaleFactor) + "." + imageExtension
                                    : resNonScalingSmallImageResourceName;

                                result[resNonScalingSmallImageResourceName] = resourcesUrl + downloadImageName;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Puts "(id)/" before the last path segment. For example "/app/dir/Page.aspx" with id S
        /// becomes "/app/dir/(S)/Page.aspx": the split gives "", "app", "dir" and "Page.aspx", and
        /// the earlier segments are rebuilt with trailing slashes.
        /// </summary>
        internal string InsertSessionId(string url, string sessionId)
        {
            var urlSegments = url.Split('/');
            var newUrl = string.Empty;

            var i = 0;
            foreach (var segment in urlSegments)
            {
                i++;
                if (i < urlSegments.Length)
                {
                    newUrl = string.Format("{0}{1}/", newUrl, segment);
                }
                else
                {
                    newUrl = string.Format("{0}({1})/{2}", newUrl, sessionId, segment);
                }
            }

            return newUrl;
        }

        /// <summary>
        /// Returns url for getting resources.
        /// </summary>
        internal string GetImageUrl(string imageName)
        {
            var url = string.Empty;

            url = Page.Request.Url.AbsolutePath;

            // With relative URLs, RawUrl is used, and a session id from the AspFilterSessionId
            // header is inserted before the last path segment.
            if (this.UseRelativeUrls)
            {
                url = Page.Request.RawUrl;

                // Insert session id into url
                var sessionId = Page.Request.Headers.Get("AspFilterSessionId");
                if (!string.IsNullOrEmpty(sessionId) && sessionId.Length > 0)
                {
                    url = InsertSessionId(url, sessionId);
                }
            }

            // The current query string is carried over so the image request reaches the same page
            // with its parameters, and ProcessImageRequest picks up the added key.
            var queryString = Page.Request.Url.Query;
            if (!string.IsNullOrEmpty(queryString))
            {
                url = string.Format("{0}{1}&stiwebclient_image={2}", url, queryString, imageName);
            }
            else
            {
                url = string.Format("{0}?stiwebclient_image={1}", url, imageName);
            }

            // Normalize url that could be placed into HTML
            url = url.Replace("'", "\\'").Replace("\"", "&quot;");

            return url;
        }

        public string GetBaseUrl()
        {
            var uri = HttpContext.Current.Request;
            var appPath = HttpRuntime.AppDomainAppVirtualPath;
            var appPathModifier = string.Empty;

            return $"{uri.Url.Scheme}://{uri.Url.Authority}{appPathModifier}{appPath}";
        }

        public void CheckGoogleAuthParams(Hashtable parameters)
        {
            var code = GetRequestParam("code");
            var state = GetRequestParam("state");
            if (code == null && state == null)
            {
                var error = GetRequestParam("error");
            }
        }

        /// <summary>
        /// Collects the settings the client object is built from and returns them as a JSON string,
        /// which Render embeds in the page. The values come from the control properties, the
        /// request, local time zone data, server commands, client configuration and the server UI
        /// settings.
        /// </summary>
        private string GetParameters()
        {
            var paramsurl = new Hashtable();

            paramsurl["cloudReportsWebClientId"] = this.ClientID;
            paramsurl["baseUrl"] = this.GetBaseUrl();
            paramsurl["themeColorScheme"] = this.ThemeColorScheme.ToString();
            paramsurl["themeStyle"] = this.ThemeStyle.ToString();
            paramsurl["localizationsList"] = this.GetLocalizationsList();
            paramsurl["localTimeZoneId"] = TimeZoneInfo.Local.Id;

            // Tick count of the Unix epoch, 621355968000000000, passed as a constant.
            long dateTime1970 = new DateTime(1970, 1, 1).Ticks;
            paramsurl["const_dateTime1970InTicks"] = dateTime1970;

            // The configured timeout converted to milliseconds.
            double signalTimeOut = Stimulsoft.Client.StiClientConfiguration.System.SignalTimeOut.TotalMilliseconds;
            paramsurl["signalTimeOut"] = signalTimeOut;

            // These values are decrypted on each render and placed in the page parameters.
            var dropboxApiKey = Stimulsoft.Base.Licenses.StiCryptHelper.Decrypt("<encrypted-dropbox-api-key>", null);
            var dropboxAppSecret = Stimulsoft.Base.Licenses.StiCryptHelper.Decrypt("<encrypted-dropbox-app-secret>", null);
            var oneDriveClientId = Stimulsoft.Base.Licenses.StiCryptHelper.Decrypt("<encrypted-onedrive-client-id>", null);
            var oneDriveScopeAccess = "wl.skydrive_update%2C%20wl.offline_access";

            paramsurl["dropboxApiKey"] = dropboxApiKey;
            paramsurl["dropboxAppSecret"] = dropboxAppSecret;
            paramsurl["oneDriveClientId"] = oneDriveClientId;
            paramsurl["oneDriveScopeAccess"] = oneDriveScopeAccess;

            paramsurl["runingReportName"] = this.GetRequestParam("runingreportname");
            paramsurl["dVers"] = Stimulsoft.Report.StiVersionX.IsSvr;
            // Image base URL ending in "stiwebclient_image=", built by GetImageUrl.
            paramsurl["imagesPath"] = this.GetImageUrl(string.Empty);
            paramsurl["googleAuthRedirectUrl"] = "https://portal.example/Main.aspx";
            paramsurl["version"] = GetShortProductVersion();

            this.CheckGoogleAuthParams(paramsurl);

            // Same URL pattern as RenderScripts, with the name "WebClientScriptName".
            // ProcessScriptRequest treats any name other than its two keywords as a list of
            // _NotLoad script names.
            var scriptUrl = GetRequestUrl("stiwebclient_script", "WebClientScriptName");
            scriptUrl += scriptUrl.IndexOf("?") > 0 ? "&" : "?";
            scriptUrl += "cloudnavigator_version=" + GetShortProductVersion();
            paramsurl["scriptsUrl"] = scriptUrl;

            paramsurl["userAny"] = GetUserAny();

            // Menu and sign-up visibility flags read from the server configuration and nested
            // under parametersUI.
            var parametersUi = new Hashtable();
            parametersUi["showSignUp"] = Stimulsoft.Server.StiServerConfig.LoginUi.ShowSignUp;
            parametersUi["showMenuItemNew"] = Stimulsoft.Server.StiServerConfig.NavigationUi.ShowNew;
            parametersUi["showMenuItemAllElements"] = Stimulsoft.Server.StiServerConfig.NavigationUi.ShowAllElements;
            parametersUi["showMenuItemData"] = Stimulsoft.Server.StiServerConfig.NavigationUi.ShowData;
            parametersUi["showMenuItemReports"] = Stimulsoft.Server.StiServerConfig.NavigationUi.ShowReports;
            parametersUi["showMenuItemSystem"] = Stimulsoft.Server.StiServerConfig.NavigationUi.ShowSystem;
            parametersUi["showMenuItemSchedulers"] = Stimulsoft.Server.StiServerConfig.NavigationUi.ShowSchedulers;
            parametersUi["showMenuItemUsers"] = Stimulsoft.Server.StiServerConfig.NavigationUi.ShowUsers;
            paramsurl["parametersUI"] = parametersUi;

            var mainUi = new Hashtable();
            mainUi["showAccessKey"] = Stimulsoft.Server.StiServerConfig.MainUi.ShowAccessKey;
            mainUi["showDownload"] = Stimulsoft.Server.StiServerConfig.MainUi.ShowDownload;
            mainUi["showMore"] = Stimulsoft.Server.StiServerConfig.MainUi.ShowMore;
            mainUi["showUpload"] = Stimulsoft.Server.StiServerConfig.MainUi.ShowUpload;
            mainUi["showUsing"] = Stimulsoft.Server.StiServerConfig.MainUi.ShowUsing;
            mainUi["showVersions"] = Stimulsoft.Server.StiServerConfig.MainUi.ShowVersions;
            paramsurl["mainUI"] = mainUi;

            return Stimulsoft.Base.StiJsonHelper.SaveToJsonString(paramsurl);
        }

        public static string GetShortProductVersion()
        {
            return GetProductVersion(true);
        }

        /// <summary>
        /// Builds "Major.Minor" from the assembly that defines the report type, adding ".Build"
        /// only when Build is not zero. For example 2022.3.1 gives "2022.3.1" and 2022.3.0 gives
        /// "2022.3". The long form also appends a fixed build date text.
        /// </summary>
        static string GetProductVersion(bool isShort)
        {
            var version = System.Reflection.Assembly.GetAssembly(typeof(Report.StiReport)).GetName().Version;
            var result = string.Format("{0}.{1}", version.Major.ToString(), version.Minor.ToString());

            if (version.Build != 0) 
                result += string.Format(".{0}", version.Build.ToString());

            if (!isShort)
            {
                if (version.Build != 0) 
                    result += string.Format(" from {0:D}", "29 August 2022");
            }

            return result;
        }

        /// <summary>
        /// True only when the command came back as the expected type, succeeded and returned true.
        /// </summary>
        private bool GetUserAny()
        {
            var command = Server.StiCommandToServer.RunCommand(new Server.Objects.StiUserCommands.Any()) as Server.Objects.StiUserCommands.Any;
            return (command != null) && command.ResultSuccess && command.ResultValue;
        }

        /// <summary>
        /// Turns each localization resource into a hashtable with culture, name and localizedName.
        /// A failed command gives an empty list.
        /// </summary>
        private ArrayList GetLocalizationsList()
        {
            var command = Server.StiCommandToServer.RunCommand(new Server.Objects.StiLocalizationCommands.GetList()) as Server.Objects.StiLocalizationCommands.GetList;
            var arr = new ArrayList();

            if (command.ResultSuccess)
            {
                foreach (var res in command.ResultResources)
                {
                    var hash = new Hashtable();
                    hash["culture"] = res.Culture;
                    hash["name"] = res.Name;
                    hash["localizedName"] = res.LocalizedName;

                    arr.Add(hash);
                }
            }

            return arr;
        }

        /// <summary>
        /// Returns markup for a hidden uploader container and a script. In the format string,
        /// doubled braces are literal braces; {0} is the installer SWF URL, {1} the upload endpoint
        /// built from GetBaseUrl, and {2} the uploader SWF URL. Both SWF URLs are served by
        /// ProcessFlashRequest.
        /// </summary>
        protected string GetFlexUploader()
        {
            var upload = GetRequestUrl("stiwebclient_swf", "playerProductInstall.swf");
            var swf = GetRequestUrl("stiwebclient_swf", "bin.upload.swf");
            return string.Format("<div id=\"stiFlexUploaderContainer\" style=\"visibility:hidden\"><div id=\"stiFlexUploader\" style=\"visibility:hidden\"></div></div>\n" +
                "<script type=\"text/javascript\">\n" +
                "var divId = \"stiFlexUploader\" \n" +
                "var swfVersionStr = \"11.0.0\";\n" +
                "var xiSwfUrlStr = \"{0}\";\n" +
                "var flashvars = {{}};\n" +
                "flashvars.uploadUrl = \"{1}\";\n" +
                "var params = {{}};\n" +
                "params.quality = \"high\";\n" +
                "params.bgcolor = \"#ffffff\";\n" +
                "params.allowscriptaccess = \"sameDomain\";\n" +
                "params.allowfullscreen = \"true\";\n" +
                "var attributes = {{}};\n" +
                "attributes.id = \"stiFlexUploader\";\n" +
                "attributes.name = \"stiFlexUploader\";\n" +
                "attributes.align = \"middle\";\n " +
                "if (!window.FileReader && swfobject.hasFlashPlayerVersion(swfVersionStr))\n " +
                    "swfobject.embedSWF(\"{2}\", divId, \"0\", \"0\", swfVersionStr, null, flashvars, params, attributes);\n " +
                "function stiFileUploadProgress(id, p) {{" +
                    "if ($(id)[0]) $(id)[0].progress.progress(p);" +
                "}} \n " +
                "function stiCheckUploadError(dataS){{ " +
                    "var data = eval('(' + dataS + ')'); \n " +
                    "if (!data.ResultSuccess){{ " +
                        "var msg = document.getElementById('stiFlexUploaderContainer').controller.formatResultMsg(data); \n " +
                        "if (msg != '') document.getElementById('stiFlexUploaderContainer').controller.onErrorUpload(data, msg);" +
                    "}}" +
                "}} \n</script>", upload, GetBaseUrl() + "1/file/upload", swf);
        }
        #region Paint
        /// <summary>
        /// Renders the panel first, then an inline script that creates the client object in a
        /// global variable named js + ClientID.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);

            var _params = this.GetParameters().Replace("<", "\\u003c");

            var renderedString = string.Format("<script language=\"javascript\" type=\"text/javascript\">var js{0} = new StiCloudReportsWebClient({1});</script>", this.ClientID, _params);

            output.Write(renderedString);
        }
        #endregion

        #region Output
        /// <summary>
        /// UTF-8 encodes the text and sends it as text/plain.
        /// </summary>
        private void ResponseString(string message)
        {
            var buffer = Encoding.UTF8.GetBytes(message);
            this.ResponseBuffer(buffer, null, "text/plain");
        }

        private void ResponseString(string message, string contentType)
        {
            var buffer = Encoding.UTF8.GetBytes(message);
            this.ResponseBuffer(buffer, null, contentType);
        }
        private void ResponseBuffer(byte[] buffer)
        {
            this.ResponseBuffer(buffer, null, null);
        }

        private void ResponseBuffer(byte[] buffer, string fileName)
        {
            this.ResponseBuffer(buffer, fileName, null);
        }

        /// <summary>
        /// Replaces whatever the response held with this buffer and ends the request. Content and
        /// headers are cleared first, and Content-Length is set from the buffer. Without a file
        /// name, caching is chosen by CacheClientSide. The content type falls back to
        /// application/octet-stream when none is given.
        /// </summary>
        private void ResponseBuffer(byte[] buffer, string fileName, string contentType)
        {
            this.Page.Response.Buffer = true;
            this.Page.Response.ClearContent();
            this.Page.Response.ClearHeaders();
            this.Page.Response.AddHeader("Content-Length", buffer.Length.ToString());

            if (fileName != null)
            {
                // For user agents containing MSIE or "like Gecko", the file name is URI-escaped
                // before it goes into the Content-Disposition header.
                if ((this.Page.Request.Headers["user-agent"] != null) && 
                    (this.Page.Request.Headers["user-agent"].IndexOf("MSIE") >= 0) || 
                    (this.Page.Request.Headers["user-agent"].IndexOf("like Gecko") >= 0))
                {
                    fileName = System.Uri.EscapeUriString(fileName);
                }
                this.Page.Response.AddHeader("Content-Disposition", string.Format("attachment;filename=\"{0}\"", fileName));
            }
            else
            {
                // When CacheClientSide is true, responses are marked no-cache and already expired.
                // When it is false, they are public and expire after one year.
                this.Page.Response.Cache.SetExpires(this.CacheClientSide ? DateTime.MinValue : DateTime.Now.AddYears(1));
                this.Page.Response.Cache.SetCacheability(this.CacheClientSide ? HttpCacheability.NoCache : HttpCacheability.Public);
                this.Page.Response.ContentEncoding = System.Text.Encoding.UTF8;
            }

            if (contentType != null)
            {
                this.Page.Response.ContentType = contentType;
            }
            else
            {
                this.Page.Response.ContentType = "application/octet-stream";
            }
            this.Page.Response.BinaryWrite(buffer);
            try
            {
                // Flushes only when the report options allow it. Response.End then stops page
                // processing, and the empty catch suppresses anything thrown by Flush or End.
                if (Stimulsoft.Report.StiOptions.Web.AllowUseResponseFlush)
                    this.Page.Response.Flush();

                this.Page.Response.End();
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Starts at Blue, the value named in the property's DefaultValue attribute.
        /// </summary>
        private DorlaRelClientThemeStyle themeStyle = DorlaRelClientThemeStyle.Blue;

        /// <summary>
        /// Looks in the query string first, then in Request.Params, which also covers form fields,
        /// cookies and server variables. Returns null when the key is absent everywhere.
        /// </summary>
        private string GetRequestParam(string key)
        {
            var param = Page.Request.QueryString[key];

            if (param == null)
                param = Page.Request.Params[key];

            return param;
        }

        /// <summary>
        /// Rebuilds the current page URL with its query, drops every stiwebclient_ key except the
        /// one being set, and escapes keys and values. For example
        /// "/Page.aspx?id=5&amp;stiwebclient_css=X" with (stiwebclient_script, WebClientScripts)
        /// gives "/Page.aspx?id=5&amp;stiwebclient_script=WebClientScripts".
        /// </summary>
        private string GetRequestUrl(string parameter, string value)
        {
            var path = Page.Request.Url.AbsolutePath;

            // ApplyAppPathModifier adds the cookieless session segment when the application uses
            // one.
            if (UseRelativeUrls)
                path = Page.Response.ApplyAppPathModifier(path);

            var query = new System.Collections.Specialized.NameValueCollection(Page.Request.QueryString);

            // NameValueCollection.Add appends a value to an existing key, and Get joins values
            // with commas, so a parameter already in the query comes out as "old,new".
            if ((parameter != null) && (value != null))
                query.Add(parameter, value);

            var queryString = string.Empty;
            foreach (string key in query)
            {
                // A query item with no '=' has a null key and is skipped.
                if (key != null)
                {
                    if (!key.StartsWith("stiwebclient_") || (key == parameter))
                    {
                        queryString += string.IsNullOrEmpty(queryString) ? "?" : "&";
                        queryString += string.Format("{0}={1}", Uri.EscapeDataString(key), Uri.EscapeDataString(query.Get(key) ?? string.Empty));
                    }
                }
            }

            return path + queryString;
        }

        /// <summary>
        /// Used only to supply a type to GetWebResourceUrl.
        /// </summary>
        private StiEmptyObject emptyObject = new StiEmptyObject();
    }
}
