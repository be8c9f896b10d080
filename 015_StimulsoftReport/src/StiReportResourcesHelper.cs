/*
 * Moves images out of a report into temporary files while the helper is alive, and puts them back
 * when it is disposed. If resource use is allowed and the report holds qualifying images, the
 * constructor creates a unique folder and saves the images. Each page watermark image, image
 * component image and large image variable is written there as a PNG or EMF file and registered in
 * report.ReportResources, and its property is set to null. The removed objects are kept in
 * Resources, and Dispose uses them to reassign each one to its component and then deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Drawing;
using System.Drawing.Imaging;
using Stimulsoft.Base;

namespace Stimulsoft.Report
{
    public class StiReportResourcesHelper : IDisposable
    {
        #region Classes
        /// <summary>
        /// Pairs the component an object was taken from with that object and one of the Ident*
        /// property identifiers; RestoreResources picks the target property from the component's
        /// type, not from property.
        /// </summary>
        public class ResourceItem
        {
            #region Fields
            public object component;
            public object resource;
            public string property;
            #endregion

            #region Methods
            public ResourceItem(object component, object resource, string property)
            {
                this.component = component;
                this.resource = resource;
                this.property = property;
            }
            #endregion
        }
        #endregion

        #region Fields
        private string path;
        private StiReport report;
        #endregion

        #region Properties
        /// <summary>
        /// Created on first access, so the getter never returns null.
        /// </summary>
        public List<ResourceItem> Resources
        {
            get
            {
                return this.resources ?? (this.resources = new List<ResourceItem>());
            }
        }
        private List<ResourceItem> resources;

        /// <summary>
        /// Full paths of the files written by SaveResource; DeleteResourcesFolder discards the
        /// whole list instead of removing single entries.
        /// </summary>
        public List<string> Files
        {
            get
            {
                return this.files ?? (this.files = new List<string>());
            }
        }
        private List<string> files;
        /// <summary>
        /// These identifiers are stored as the property of each ResourceItem and StiReportResource
        /// to mark which component property the resource came from.
        /// </summary>
        public const string IdentResourceWatermark = "Watermark";
        public const string IdentResourceImage = "Image";
        public const string IdentResourceVariable = "ValueObject";

        /// <summary>
        /// A globalization manager other than StiNullGlobalizationManager always disables
        /// resources. Otherwise platforms are checked in the order web, WinForms, WPF, and the
        /// first platform whose flag and matching Allow option are both set returns
        /// report.StoreImagesInResources. If IsWeb is set but its option is off, the WinForms and
        /// WPF checks still run.
        /// </summary>
        internal bool AllowUseResources
        {
            get
            {
                if (this.report.GlobalizationManager != null && !(this.report.GlobalizationManager is StiNullGlobalizationManager))
                    return false;

                if (StiOptions.Configuration.IsWeb && StiOptions.Engine.ReportResources.AllowUseResourcesInWeb)
                    return this.report.StoreImagesInResources;

                if (StiOptions.Configuration.IsWinForms && StiOptions.Engine.ReportResources.AllowUseResourcesInWinForms)
                    return this.report.StoreImagesInResources;

                if (StiOptions.Configuration.IsWPF && StiOptions.Engine.ReportResources.AllowUseResourcesInWPF)
                    return this.report.StoreImagesInResources;

                return false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base is ResourcesPath, or local application data when that option is empty. Under it
        /// come a fixed StimulsoftReportsResources folder and then a new GUID-named subfolder, so
        /// each helper writes into its own directory. The result is kept in path for SaveResource
        /// and DeleteResourcesFolder.
        /// </summary>
        internal string GetResourcesFolder()
        {
            var folder = string.IsNullOrEmpty(StiOptions.Engine.ReportResources.ResourcesPath) ?
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) : StiOptions.Engine.ReportResources.ResourcesPath;

            folder = Path.Combine(folder, "StimulsoftReportsResources");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            folder = Path.Combine(folder, StiGuidUtils.NewGuid());
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            this.path = folder;
            return folder;
        }

        /// <summary>
        /// The recursive delete removes every file written into the folder.
        /// </summary>
        internal void DeleteResourcesFolder()
        {
            if (Directory.Exists(this.path))
                Directory.Delete(this.path, true);

            this.files = null;
        }

        /// <summary>
        /// A Metafile is tested before Bitmap, and any other object type throws. For example, a
        /// page named Page1 with a bitmap watermark is written to folder/Page1.png and registered
        /// as Page1.png with name Page1. The ResourceItem is added before the type test.
        /// </summary>
        private void SaveResource(string resourceName, object component, object resource, string property)
        {
            this.Resources.Add(new ResourceItem(component, resource, property));

            StiReportResourceType resourceType;

            if (resource is Metafile)
                resourceType = StiReportResourceType.Metafile;

            else if (resource is Bitmap)
                resourceType = StiReportResourceType.Bitmap;

            else
                throw new NotSupportedException();
            
            string resourceExt = null;
            string localPath = Path.Combine(this.path, resourceName);

            switch (resourceType)
            {
                case StiReportResourceType.Bitmap:
                    resourceExt = ".png";
                    break;

                case StiReportResourceType.Metafile:
                    resourceExt = ".emf";
                    break;

                default:
                    throw new NotSupportedException(resourceType + " is not supported!");
            }

            localPath += resourceExt;

            this.report.ReportResources.Add(new StiReportResource(resourceName + resourceExt, resourceName, property, resourceType));

            // FileMode.CreateNew throws if the file already exists, for example when two
            // components with the same Name both hold bitmaps.
            using (var resourceStream = new FileStream(localPath, FileMode.CreateNew))
            {
                switch (resourceType)
                {
                    case StiReportResourceType.Bitmap:
                        var image = resource as System.Drawing.Image;
                        image.Save(resourceStream, System.Drawing.Imaging.ImageFormat.Png);
                        break;

                    case StiReportResourceType.Metafile:
                        var image2 = resource as System.Drawing.Image;
                        StiMetafileSaver.Save(resourceStream, image2 as Metafile);
                        break;

                    default:
                        throw new NotSupportedException(resourceType + " is not supported!");
                }
            }

            this.Files.Add(localPath);
        }

        /// <summary>
        /// Both lists are cleared first so a repeated call does not duplicate entries. Pages, then
        /// image components, then variables are saved, and each property is set to null afterwards;
        /// the original object stays reachable only through its ResourceItem.
        /// </summary>
        internal void SaveResources()
        {
            if (this.Resources != null)
                this.Resources.Clear();

            if (this.report.ReportResources != null)
                this.report.ReportResources.Clear();

            //save pages watermarks
            GetResourcePages().ForEach(p =>
            {
                SaveResource(p.Name, p, p.Watermark.Image, IdentResourceWatermark);
                p.Watermark.Image = null;
            });

            //save ImageBox
            GetResourceImageComponents().ForEach(i =>
            {
                SaveResource(i.Name, i, i.Image, IdentResourceImage);
                i.Image = null;
            });

            GetResourceVariables().ForEach(v =>
            {
                SaveResource(v.Name, v, v.ValueObject, IdentResourceVariable);
                v.ValueObject = null;
            });
        }

        /// <summary>
        /// Each item is type-tested against every component kind it may belong to. A
        /// StiFileDatabase component gets its EmbeddedData back as a DataSet. The list is then
        /// cleared and released, so a second call finds nothing to restore.
        /// </summary>
        internal void RestoreResources()
        {
            if (this.Resources == null)
                return;

            foreach (var item in this.Resources)
            {
                var page = item.component as StiPage;
                if (page != null)
                    page.Watermark.Image = item.resource as Image;
                
                var img = item.component as StiImage;
                if (img != null)
                    img.Image = item.resource as Image;

                var variable = item.component as StiVariable;
                if (variable != null)
                    variable.ValueObject = item.resource;

                var fileDb = item.component as StiFileDatabase;
                if (fileDb != null)
                    fileDb.EmbeddedData = item.resource as System.Data.DataSet;

            }

            this.Resources.Clear();
            this.resources = null;
        }

        private List<StiPage> GetResourcePages()
        {
            return this.report.Pages.ToList().Where(p => p.Watermark.Image != null).ToList();
        }

        private List<StiImage> GetResourceImageComponents()
        {
            // GetComponents yields components from all pages; only StiImage instances with a
            // non-null Image qualify.
            return this.report.GetComponents().ToList().Where(c => c is StiImage).Cast<StiImage>().Where(c => c.Image != null).ToList();
        }

        private List<StiVariable> GetResourceVariables()
        {
            // A variable qualifies only if its string Value is longer than 1000 characters and its
            // ValueObject is an Image; a Value of exactly 1000 characters is skipped.
            return this.report.Dictionary.Variables.ToList().Where(v => !string.IsNullOrEmpty(v.Value) && v.Value.Length > 1000 && v.ValueObject is Image).ToList();
        }

        /// <summary>
        /// Runs the same three queries SaveResources uses, returning true at the first one that
        /// finds anything.
        /// </summary>
        internal bool CheckResources()
        {
            if (GetResourcePages().Any())
                return true;

            if (GetResourceImageComponents().Any())
                return true;

            if (GetResourceVariables().Any())
                return true;

            return false;
        }

        #region IDisposable Members
        /// <summary>
        /// AllowUseResources is evaluated again here, so options or report settings changed since
        /// construction decide whether restoring and folder deletion happen.
        /// </summary>
        public void Dispose()
        {
            if (this.AllowUseResources)
            {
                if (this.report != null)
                    RestoreResources();

                DeleteResourcesFolder();
            }

            this.report = null;
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// A folder is created and images are moved only when resources are allowed and at least
        /// one qualifying image exists; otherwise the report is left untouched.
        /// </summary>
        public StiReportResourcesHelper(StiReport report)
        {
            this.report = report;

            if (this.AllowUseResources && this.CheckResources())
            {
                GetResourcesFolder();
                SaveResources();
            }
        }
        #endregion
    }
}
