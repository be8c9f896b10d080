/*
 * Keeps a hierarchical band's settings. Alongside the data band set of layout, data source,
 * relation, filter, sort, column and style fields, it holds key and master key column names, a
 * parent value, an indent, and Headers and Footers strings. ConvertFrom builds a new
 * StiHierarchicalBand and gives this object to SetUndoRedoState. A license check in the static
 * constructor runs before the type is first used.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoHierarchicalBandInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        public bool ResetPageNumber;
        public double MinHeight;
        public double MaxHeight;
        public bool PrintAtBottom;
        public bool NewPageBefore;
        public bool NewPageAfter;
        public bool NewColumnBefore;
        public bool NewColumnAfter;
        public bool SkipFirst;
        public float BreakIfLessThan;
        public bool StartNewPage;
        public float StartNewPageIfLessThan;
        public bool KeepGroupTogether;
        public bool KeepHeaderTogether;
        public bool KeepFooterTogether;
        public bool KeepChildTogether;
        /// <summary>
        /// Some enum fields carry the full Stimulsoft.Report.Components prefix; they name types in
        /// that same namespace.
        /// </summary>
        public Stimulsoft.Report.Components.StiKeepDetails KeepDetails;
        public string[] Sort;
        public bool PrintOnAllPages;
        public bool PrintIfDetailEmpty;
        public string DataSourceName;
        public string BusinessObjectGuid;
        public string DataRelationName;
        public Stimulsoft.Report.Components.StiFilterMode FilterMode;
        public Stimulsoft.Report.Components.StiFilterEngine FilterEngine;
        public StiFilterInfo[] Filters;
        public bool FilterOn;
        public string EvenStyle;
        public string OddStyle;
        public bool RightToLeft;
        public double ColumnGaps;
        public double ColumnWidth;
        public int Columns;
        public int MinRowsInColumn;
        public StiColumnDirection ColumnDirection;
        public int LineThrough;
        public int Line;
        public int SelectedLine;
        public bool ResetDataSource;
        public bool CalcInvisible;
        public int CountData;
        /// <summary>
        /// KeyDataColumn, MasterKeyDataColumn, ParentValue, Headers and Footers are plain strings,
        /// null until assigned, and nothing here validates them.
        /// </summary>
        public string KeyDataColumn;
        public string MasterKeyDataColumn;
        public string ParentValue;
        /// <summary>
        /// Indent is a double like the size fields, and no range is enforced on it.
        /// </summary>
        public double Indent;
        public string Headers;
        public string Footers;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiHierarchicalBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        static StiUndoRedoHierarchicalBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoHierarchicalBandInfo));
        }
        #endregion
    }
}
