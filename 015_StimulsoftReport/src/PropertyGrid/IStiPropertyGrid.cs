/*
 * Declares what the property grid offers the designer: localization, the owning designer, change
 * notification and a report refresh.
 */
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.PropertyGrid;

public partial interface IStiPropertyGrid
{
    bool IsLocalizePropertyGrid { get; set; }

    IStiDesignerBase DesignerControl { get; }

    void OnChangeValue(string propertyName, object oldValue, object newValue, object[] objs);

    /// <summary>
    /// allowAnimation defaults to false, so calls that pass only the four flags refresh without
    /// animation.
    /// </summary>
    void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool updateSelection, bool allowAnimation = false);
}
