/*
 * Caches the WPF designer's toolbox contents. It holds the tool and control service lists, and two
 * parallel sets marked V1 and V2, each with a component list, a category-to-service table and a
 * category name list. It also keeps a category-to-image table and the settings the toolbox was
 * last built with.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Wpf.Designer;
using Wf = System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDesignerControl : UserControl, IStiWpfDesignerControl
    {
        #region Class.ToolboxClass
        public class ToolboxClass
        {
            #region Methods
            /// <summary>
            /// Sets every collection field to null rather than emptying it, so each must be
            /// reassigned before its next use. The stored settings and isInitialized keep their
            /// values.
            /// </summary>
            public void Clear()
            {
                this.toolsList = null;
                this.controlsOnToolbox = null;
                this.componentsOnToolboxEngineV1 = null;
                this.componentsOnToolboxEngineV2 = null;
                this.servicesInCategoryV1 = null;
                this.servicesInCategoryV2 = null;
                this.categoriesToImage = null;
                this.categoryNamesListV1 = null;
                this.categoryNamesListV2 = null;
            }
            #endregion

            #region Fields
            public List<StiService> toolsList = [];
            public List<StiService> controlsOnToolbox = [];
            public List<StiService> componentsOnToolboxEngineV1 = [];
            public List<StiService> componentsOnToolboxEngineV2 = [];
            /// <summary>
            /// These are untyped Hashtables, so keys and values come out as object and readers must
            /// cast them.
            /// </summary>
            public Hashtable servicesInCategoryV1 = new Hashtable();
            public Hashtable servicesInCategoryV2 = new Hashtable();
            public Hashtable categoriesToImage = new Hashtable();
            public List<string> categoryNamesListV1 = [];
            public List<string> categoryNamesListV2 = [];
            public bool? storedIsForm = false;
            public bool? storedEnabled = false;
            public string storedLocalization;
            public StiEngineVersion? storedEngineVersion = null;
            public bool isInitialized;
            #endregion
        }
        #endregion
    }
}
