using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// What the designer's toolbox has built, kept with the designer between its builds: the tools, the components
    /// placed on the toolbox (by engine version), the dialog controls, the components of each category (by engine
    /// version) with the category names in order and their pictures, and the state it was built for (form mode,
    /// a report present, engine version, culture), by which the toolbox service knows whether to build again.
    /// </summary>
    public class StiWpfToolboxInfo
    {
        public bool isInitialized;

        public List<StiService> toolsList = new List<StiService>();
        public List<StiComponent> controlsOnToolbox = new List<StiComponent>();
        public List<StiComponent> componentsOnToolboxEngineV1 = new List<StiComponent>();
        public List<StiComponent> componentsOnToolboxEngineV2 = new List<StiComponent>();

        public Hashtable servicesInCategoryV1 = new Hashtable();
        public Hashtable servicesInCategoryV2 = new Hashtable();
        public Hashtable categoriesToImage = new Hashtable();
        public List<string> categoryNamesListV1 = new List<string>();
        public List<string> categoryNamesListV2 = new List<string>();

        public bool storedIsForm;
        public bool storedEnabled;
        public StiEngineVersion storedEngineVersion;
        public string storedLocalization;
    }
}
