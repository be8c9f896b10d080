/*
 * Holds the resource path prefixes for the designer's embedded images, one per image folder, plus
 * a parameterless delegate that produces a ComboBoxItem. Each constant uses the Silverlight
 * "/Assembly;component/..." form. A caller appends an image file name to get a URI that resolves
 * inside this assembly.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Resources;
using System.Windows.Markup;

namespace Stimulsoft.Report.SLDesign.Helpers
{
    /// <summary>
    /// Takes no arguments and returns a ComboBoxItem; which item is built depends entirely on the
    /// method bound to it.
    /// </summary>
    public delegate ComboBoxItem DelegateGetComboBoxItem();

    internal static class StiImagePathConst
    {
        #region Members
        public const string Context = "/Stimulsoft.Report.SLDesign;component/Images/ContextMenu/";
        public const string Tools = "/Stimulsoft.Report.SLDesign;component/Images/Tools/";
        public const string Panels = "/Stimulsoft.Report.SLDesign;component/Images/Panels/";
        public const string Component = "/Stimulsoft.Report.SLDesign;component/Images/Component/";
        public const string Chart = "/Stimulsoft.Report.SLDesign;component/Images/Chart/";
        public const string Check = "/Stimulsoft.Report.SLDesign;component/Images/Check/";
        public const string Ribbon = "/Stimulsoft.Report.SLDesign;component/Images/Ribbon/";
        public const string Dictionary = "/Stimulsoft.Report.SLDesign;component/Images/Dictionary/";
        public const string Wizards = "/Stimulsoft.Report.SLDesign;component/Images/Wizards/";
        public const string StyleDesigner = "/Stimulsoft.Report.SLDesign;component/Images/StyleDesigner/";
        public const string CrossTab = "/Stimulsoft.Report.SLDesign;component/Images/CrossTab/";
        public const string Globalization = "/Stimulsoft.Report.SLDesign;component/Images/Globalization/";

        public const string PropertyGrid = "/Stimulsoft.Report.SLDesign;component/Images/PropertyGrid/";
        /// <summary>
        /// The Office2013 folder sits one level below PropertyGrid, so this prefix extends that
        /// one.
        /// </summary>
        public const string PropertyGrid2013 = "/Stimulsoft.Report.SLDesign;component/Images/PropertyGrid/Office2013/"; 
        #endregion
    }
}
