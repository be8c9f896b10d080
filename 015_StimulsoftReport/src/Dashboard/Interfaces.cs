/*
 * Declares the contracts for dashboard objects; none of these types hold code, so all behavior
 * lives in the classes that implement them. Small single-purpose interfaces cover margin, padding,
 * layout, key, group, style and interaction. Inheritance combines them into larger ones, such as
 * IStiDashboard, IStiPanel and the list box, number box and combo box elements, so one object can
 * be reached through several narrow views. Filter elements expose their selection state and a
 * parent key pair. The control elements manage meters through Add, Get, Remove and CreateNew
 * methods for each key, name or value slot.
 */
#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Surface;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Dashboard
{
    #region IStiDashboardWatermark
    /// <summary>
    /// Holds the watermark both as a typed StiAdvancedWatermark object and as a separate
    /// WatermarkStyle string; the interface does not link the two, so the implementer decides how
    /// they relate.
    /// </summary>
    public interface IStiDashboardWatermark
    {
        #region Properties
        StiAdvancedWatermark DashboardWatermark
        {
            get;
            set;
        }

        string WatermarkStyle
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get Dashboard application
        /// </summary>
        IStiApp GetApp();
        #endregion
    }
    #endregion

    #region IStiPanel
    #region IStiPanel Interface

    /// <summary>
    /// A panel is itself an IStiElement with a back color, so a panel can appear among the elements
    /// another panel returns. GetElements and GetMeters both take a nested flag and an optional
    /// group.
    /// </summary>
    public interface IStiPanel :
        IStiElement,
        IStiBackColor
    {
        #region Methods

        /// <summary>
        /// The group parameter defaults to null, so callers that pass only the nested flag call the
        /// same method; what a null group selects is left to the implementer.
        /// </summary>
        List<IStiElement> GetElements(bool nested, string group = null);

        List<IStiMeter> GetMeters(bool nested, string group = null);

        #endregion
    }
    #endregion
    #endregion

    #region IStiDashboard
    /// <summary>
    /// Because it inherits IStiPanel, a dashboard is also an IStiElement and an IStiBackColor, and
    /// it carries the style members of IStiDashboardElementStyle. GetUserFilters takes the element
    /// whose filters are wanted.
    /// </summary>
    public interface IStiDashboard :
        IStiSurface,
        IStiPanel,
        IStiDashboardElementStyle
    {
        #region Methods
        /// <summary>
        /// Gets user filters from grid, list or grouping.
        /// </summary>
        List<StiDataFilterRule> GetUserFilters(IStiElement element);
        #endregion

        #region Properties

        StiDashboardContentAlignment ContentAlignment
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both methods take no arguments and return nothing, so whatever they trigger lives in the
        /// implementer; the interface fixes no order between them.
        /// </summary>
        void InvokeRefreshing();
        void InvokeBeginRender();

        #endregion
    }
    #endregion

    #region IStiDashboardElementStyle

    /// <summary>
    /// Style and CustomStyleName are separate members; the interface does not say which one applies
    /// when both are set.
    /// </summary>
    public interface IStiDashboardElementStyle
    {
        #region Properties

        StiElementStyleIdent Style
        {
            get;
            set;
        }

        string CustomStyleName
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiPanelElement

    /// <summary>
    /// Also declares a property named Style, but typed string. A class implementing both this and
    /// IStiDashboardElementStyle must implement at least one Style explicitly, since C# cannot have
    /// two public properties of that name with different types.
    /// </summary>
    public interface IStiPanelElement
    {
        #region Properties

        /// <summary>
        /// style of boundary. Not for all controls
        /// </summary>
        string Style
        {
            get;
            set;
        }

        string WatermarkStyle
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiGroupElement

    public interface IStiGroupElement
    {
        #region Properties

        string Group
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiDashboardInteraction
    /// <summary>
    /// Inherits ICloneable, IStiDefault and IStiJsonReportObject, so every interaction object can
    /// be cloned and is handled as a report JSON object as well.
    /// </summary>
    public interface IStiDashboardInteraction :
        ICloneable,
        IStiDefault,
        IStiJsonReportObject
    {
        #region Properties

        /// <summary>
        /// Ident has only a getter, so callers cannot change an interaction's kind through this
        /// interface; only the implementing class sets it.
        /// </summary>
        StiInteractionIdent Ident
        {
            get;
        }

        StiInteractionOnHover OnHover
        {
            get;
            set;
        }

        StiInteractionOnClick OnClick
        {
            get;
            set;
        }

        StiInteractionOpenHyperlinkDestination HyperlinkDestination
        {
            get;
            set;
        }

        string ToolTip
        {
            get;
            set;
        }

        string Hyperlink
        {
            get;
            set;
        }

        string DrillDownPageKey
        {
            get;
            set;
        }

        #endregion

        #region Methods
        /// <summary>
        /// GetDrillDownParameters returns a typed list, but SetDrillDownParameters takes a
        /// non-generic ArrayList, so the compiler does not check item types on the way in.
        /// </summary>
        List<IStiDashboardDrillDownParameter> GetDrillDownParameters();

        void SetDrillDownParameters(ArrayList drillDownParameters);

        #endregion
    }
    #endregion

    #region IStiDashboardDrillDownParameter
    /// <summary>
    /// Pairs a Name with an Expression string; both are settable, and nothing here checks that
    /// names are unique within a parameter list.
    /// </summary>
    public interface IStiDashboardDrillDownParameter
    {
        #region Properties

        string Name
        {
            get;
            set;
        }

        string Expression
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiElementInteraction
    /// <summary>
    /// Lets an element carry one IStiDashboardInteraction; IStiPivotItem inherits it, so every
    /// pivot item exposes an interaction too.
    /// </summary>
    public interface IStiElementInteraction
    {
        #region Properties

        IStiDashboardInteraction DashboardInteraction
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiItemElement

    /// <summary>
    /// Inherited by both the list box and combo box interfaces, which take SelectionMode,
    /// ShowBlanks and ShowAllValue from here.
    /// </summary>
    public interface IStiItemElement
    {
        #region Properties

        StiItemSelectionMode SelectionMode
        {
            get;
            set;
        }

        bool ShowBlanks
        {
            get;
            set;
        }

        bool ShowAllValue
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiConvertibleElement
    public interface IStiConvertibleElement
    {
        #region Methods
        /// <summary>
        /// Takes any IStiElement and returns nothing, so the outcome shows only in the receiving
        /// element's own state; which element types it accepts is left to the implementer.
        /// </summary>
        void ConvertFrom(IStiElement element);
        #endregion
    }
    #endregion

    #region IStiFilterElement
    /// <summary>
    /// The parent key is read and written through GetParentKey and SetParentKey rather than a
    /// property. The selection is exposed four ways (value, key, label, index), and the interface
    /// does not keep them in step.
    /// </summary>
    public interface IStiFilterElement :
        IStiAppCell,
        IStiConvertibleElement
    {
        #region Methods
        string GetParentKey();

        void SetParentKey(string key);

        void ApplyDefaultFilters();

        List<StiDataFilterRule> GetIdentityFilters();
        #endregion

        #region Properties

        /// <summary>
        /// Typed object, so readers must cast; a boxed number, a string or null all compile as
        /// values.
        /// </summary>
        object SelectedValue
        {
            get;
            set;
        }

        string SelectedKey
        {
            get;
            set;
        }

        string SelectedLabel
        {
            get;
            set;
        }

        /// <summary>
        /// A plain int with no range stated here, so a reader should not assume it points inside
        /// any item list.
        /// </summary>
        int SelectedIndex
        {
            get;
            set;
        }

        StiFilterInclusionMode InclusionMode
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiInteractionLayout

    /// <summary>
    /// IsDefaultLayout has only a getter, unlike the other members, so its value is reported by the
    /// implementer rather than set by callers.
    /// </summary>
    public interface IStiInteractionLayout
    {
        #region Properties

        bool ShowFullScreenButton
        {
            get;
            set;
        }

        bool ShowSaveButton
        {
            get;
            set;
        }

        bool ShowViewDataButton
        {
            get;
            set;
        }

        string HeaderText
        {
            get;
            set;
        }

        string FooterText
        {
            get;
            set;
        }

        string FileName
        {
            get;
            set;
        }

        bool IsDefaultLayout
        {
            get;
        }

        #endregion
    }
    #endregion

    #region IStiInteractionPivotLayout

    public interface IStiInteractionPivotLayout
    {
        #region Properties

        bool ShowCollapseAllButton
        {
            get;
            set;
        }

        bool ShowExpandAllButton
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiPivotTable

    /// <summary>
    /// Four getters each return an IStiTableSection, one each for columns, data, rows and totals.
    /// </summary>
    public interface IStiPivotTableCells
    {
        #region Methods

        IStiTableSection GetColumns();

        IStiTableSection GetData();

        IStiTableSection GetRows();

        IStiTableSection GetTotals();

        #endregion
    }
    #endregion

    #region IStiPivotItem

    public interface IStiPivotItem :
        IStiElementInteraction
    {
        #region Properties

        /// <summary>
        /// Visibility is an enum and VisibilityExpression a string; both are settable
        /// independently, and the interface does not say which takes effect when both are set.
        /// </summary>
        StiTableColumnVisibility Visibility
        {
            get;
            set;
        }

        string VisibilityExpression
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiPivotTableCreator

    public interface IStiPivotTableCreator
    {
        #region Methods

        /// <summary>
        /// Returns nothing, so its output must land in the element or data table passed in, or in
        /// the creator's own state.
        /// </summary>
        void Create(IStiPivotTableElement element, StiDataTable dataTable);

        #endregion
    }
    #endregion

    #region IStiMargin

    public interface IStiMargin
    {
        #region Properties

        StiMargin Margin
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiPadding

    public interface IStiPadding
    {
        #region Properties

        StiPadding Padding
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiElementLayout

    public interface IStiElementLayout
    {
        #region Properties

        StiElementLayout Layout
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiElementKey

    public interface IStiElementKey
    {
        #region Properties

        /// <summary>
        /// Key is a settable string, so it can be replaced after creation; nothing here enforces
        /// uniqueness.
        /// </summary>
        string Key
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region Elements

    #region IStiListBoxElement

    /// <summary>
    /// Key and name each have their own Add, Get, Remove and CreateNew methods. Add accepts either
    /// a data cell or a ready meter. CreateNextMeter takes a cell without naming which slot it
    /// fills.
    /// </summary>
    public interface IStiListBoxElement :
        IStiControlElement, // IStiElement
        IStiItemElement,
        IStiFilterElement,
        IStiDataTransformationElement,
        IStiGroupElement
    {
        #region Methods
        /// <summary>
        /// The overloads differ only in input: one builds from an IStiAppDataCell, the other
        /// accepts an existing IStiMeter.
        /// </summary>
        void AddKeyMeter(IStiAppDataCell cell);
        void AddKeyMeter(Stimulsoft.Base.Meters.IStiMeter meter);
        Stimulsoft.Base.Meters.IStiMeter GetKeyMeter();
        void RemoveKeyMeter();
        void CreateNewKeyMeter();

        void AddNameMeter(IStiAppDataCell cell);
        void AddNameMeter(Stimulsoft.Base.Meters.IStiMeter meter);
        Stimulsoft.Base.Meters.IStiMeter GetNameMeter();
        void RemoveNameMeter();
        void CreateNewNameMeter();

        void CreateNextMeter(IStiAppDataCell cell);
        #endregion

        #region Properties
        StiItemOrientation Orientation
        {
            get;
            set;
        }

        StiListBoxSelectionType SelectionType
        {
            get;
            set;
        }

        string InitialValue
        {
            get;
            set;
        }

        /// <summary>
        /// A plain int with no range set here; IStiComboBoxElement declares the same member.
        /// </summary>
        int MaxSelectedItems
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiNumberBoxElement

    /// <summary>
    /// Unlike the list box and combo box, this does not inherit IStiItemElement, so its own
    /// SelectionMode of type StiNumberSelectionMode causes no name clash. It has a single value
    /// meter slot that follows the same Add, Get, Remove and CreateNew pattern.
    /// </summary>
    public interface IStiNumberBoxElement :
        IStiControlElement, // IStiElement
        IStiFilterElement,
        IStiTextFormat
    {
        #region Methods
        void AddValueMeter(IStiAppDataCell cell);
        void AddValueMeter(Stimulsoft.Base.Meters.IStiMeter meter);
        Stimulsoft.Base.Meters.IStiMeter GetValueMeter();
        void RemoveValueMeter();
        void CreateNewValueMeter();
        #endregion

        #region Properties

        StiNumberCondition Condition
        {
            get;
            set;
        }

        StiNumberSelectionMode SelectionMode
        {
            get;
            set;
        }

        StiNumberMinMaxMode MinMaxMode
        {
            get;
            set;
        }

        StiNumberViewMode ViewMode
        {
            get;
            set;
        }

        /// <summary>
        /// InitialValue, InitialToValue, Min and Max are all strings, so turning them into numbers
        /// is left to the implementer; DecimalDigits is kept separately as an int.
        /// </summary>
        string InitialValue
        {
            get;
            set;
        }

        string InitialToValue
        {
            get;
            set;
        }

        string Min
        {
            get;
            set;
        }

        string Max
        {
            get;
            set;
        }

        int DecimalDigits
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiComboBoxElement

    /// <summary>
    /// Repeats the list box's key and name meter methods and adds IStiTextFormat plus an
    /// AddKeyMeter overload that takes an IStiAppVariable instead of a data cell or meter.
    /// </summary>
    public interface IStiComboBoxElement :
        IStiControlElement, // IStiElement
        IStiItemElement,
        IStiFilterElement,
        IStiDataTransformationElement,
        IStiGroupElement,
        IStiTextFormat
    {
        #region Methods
        void AddKeyMeter(IStiAppVariable variable);
        void AddKeyMeter(IStiAppDataCell cell);
        void AddKeyMeter(Stimulsoft.Base.Meters.IStiMeter meter);
        Stimulsoft.Base.Meters.IStiMeter GetKeyMeter();
        void RemoveKeyMeter();
        void CreateNewKeyMeter();
        void AddNameMeter(IStiAppDataCell cell);
        void AddNameMeter(Stimulsoft.Base.Meters.IStiMeter meter);
        Stimulsoft.Base.Meters.IStiMeter GetNameMeter();
        void RemoveNameMeter();
        void CreateNewNameMeter();
        void CreateNextMeter(IStiAppDataCell cell);
        #endregion

        #region Properties

        string InitialValue
        {
            get;
            set;
        }

        /// <summary>
        /// Settable here, whereas IStiFixedHeightElement.IsFixedHeight has only a getter; the two
        /// are separate members.
        /// </summary>
        bool FixedHeight
        {
            get;
            set;
        }

        int MaxSelectedItems
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiGauge

    #region IStiGaugeLabels

    public interface IStiGaugeLabels
    {
        #region Properties

        bool Visible
        {
            get;
            set;
        }

        StiLabelPlacement Placement
        {
            get;
            set;
        }

        StiLabelRotationMode RotationMode
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiGaugeTarget

    public interface IStiGaugeTarget
    {
        #region Properties

        bool ShowLabel
        {
            get;
            set;
        }

        StiPlacement Placement
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region IStiGaugeRange

    /// <summary>
    /// Start and End are independent doubles; nothing here requires Start to be less than End.
    /// </summary>
    public interface IStiGaugeRange
    {
        #region Properties

        Color Color
        {
            get;
            set;
        }		

        double Start
        {
            get;
            set;
        }

        double End
        {
            get;
            set;
        }	

        #endregion
    }
    #endregion
    #endregion
    #endregion

    #region IStiNegativeSeriesColors
    public interface IStiNegativeSeriesColors
    {
        #region Properties
        /// <summary>
        /// Typed Color[] with no length stated, so callers must not assume a particular count of
        /// entries.
        /// </summary>
        Color[] NegativeSeriesColors
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiParetoSeriesColors
    public interface IStiParetoSeriesColors
    {
        #region Properties
        Color[] ParetoSeriesColors
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiOnlineMapGisSettings
    /// <summary>
    /// Color, Size and ShowPlacemark are independent settable values with no range given for Size.
    /// </summary>
    public interface IStiOnlineMapGisSettings
    {
        #region Properties
        Color Color
        {
            get;
            set;
        }

        double Size
        {
            get;
            set;
        }
        
        bool ShowPlacemark
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiManuallyEnteredData
    /// <summary>
    /// The raw input is kept in the ManuallyEnteredData string, while GetManuallyEnteredDataTable
    /// returns it as an StiDataTable; DataMode is a separate StiDataMode value.
    /// </summary>
    public interface IStiManuallyEnteredData
    {
        #region Methods
        StiDataTable GetManuallyEnteredDataTable();
        #endregion

        #region Properties
        StiDataMode DataMode
        {
            get;
            set;
        }

        string ManuallyEnteredData
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiHeatmapGradientRange
    /// <summary>
    /// Carries both a numeric Start and a StartExpression string; GetUniqueCode returns an int
    /// computed by the implementer.
    /// </summary>
    public interface IStiHeatmapGradientRange :
        ICloneable
    {
        #region Methods

        int GetUniqueCode();
   
        #endregion

        #region Properties
        Color Color
        {
            get;
            set;
        }

        double Start
        {
            get;
            set;
        }

        string StartExpression
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiIndicatorIconRange
    /// <summary>
    /// Unlike IStiGaugeRange, this range keeps its bounds only as StartExpression and EndExpression
    /// strings, with no numeric fields.
    /// </summary>
    public interface IStiIndicatorIconRange
    {
        #region Properties
        StiFontIcons Icon
        {
            get;
            set;
        }

        string StartExpression
        {
            get;
            set;
        }

        string EndExpression
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region IStiFixedHeightElement
    public interface IStiFixedHeightElement
    {
        #region Properties
        /// <summary>
        /// Only a getter, so the value is decided by the implementer.
        /// </summary>
        bool IsFixedHeight
        {
            get;
        }
        #endregion
    }
    #endregion

    #region IStiMeterRules
    public interface IStiMeterRules
    {
        #region Methods
        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome shows only in the implementer's
        /// state.
        /// </summary>
        void CheckRules();
        #endregion
    }
    #endregion
}
