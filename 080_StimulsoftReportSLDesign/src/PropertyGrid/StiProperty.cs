using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// Base of a row of the Silverlight designer's property grid: the property's name in the first column and the
    /// subclass's editor in the second; it holds the selected objects, the property it edits and how the designer
    /// is redrawn after a change.
    /// </summary>
    public abstract partial class StiProperty : ContentControl, IStiProperty
    {
        #region Constants
        private const double FirstColumnWidth = 120d;
        #endregion

        #region Fields
        protected IStiPropertyGrid propertyGrid;
        protected object[] objs;
        protected string propertyName;
        protected string localizeName;
        protected bool updatePage;
        protected bool updateOnlyComponents;
        protected bool updatePropertyGrid;

        /// <summary>
        /// When true, a written value is reported to the grid's owner (InvokeChangeValue).
        /// </summary>
        protected bool startEvent;
        #endregion

        #region Methods
        /// <summary>
        /// Writes the edited value into the selected objects; the rows that edit a value override it.
        /// </summary>
        protected virtual void SetNewValue(object value)
        {
        }

        protected void UpdateReport()
        {
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }

        protected void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }

        protected void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool updateSelection)
        {
            propertyGrid.UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, updateSelection);
        }

        /// <summary>
        /// Reports the written value to the grid's owner when the row was made to start the event.
        /// </summary>
        protected void InvokeChangeValue()
        {
            if (startEvent)
                propertyGrid.OnChangeValue();
        }

        /// <summary>
        /// Gives the keyboard back to the designer after a row's editor has written its value.
        /// </summary>
        protected void DesignerResetFocus()
        {
            propertyGrid.DesignerControl?.ResetFocus();
        }

        /// <summary>
        /// The shown name of a property: localized when the grid localizes, else the property's own name.
        /// </summary>
        protected string GetLocalizedName(string name)
        {
            return propertyGrid != null && propertyGrid.IsLocalizePropertyGrid ? StiLocalization.Get("PropertyMain", name) : name;
        }

        /// <summary>
        /// Makes the row's grid (name, editor column), puts it as the row's content and returns it for the editor.
        /// </summary>
        protected Grid CreateGrid(string text, double height)
        {
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            var grid = MakeGrid(text ?? GetLocalizedName(localizeName ?? propertyName), height);
            this.Content = grid;
            return grid;
        }

        /// <summary>
        /// Makes the grid of a sub-row (the named part of the property, then its editor's column), which the caller
        /// places in its expander.
        /// </summary>
        protected Grid AddGrid(string name, double height)
        {
            return MakeGrid(GetLocalizedName(name), height);
        }

        private static Grid MakeGrid(string text, double height)
        {
            var grid = new Grid { Height = height };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(FirstColumnWidth, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            grid.Children.Add(new TextBlock
            {
                Text = text,
                TextTrimming = TextTrimming.WordEllipsis,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(4, 0, 0, 0)
            });
            return grid;
        }

        protected Grid CreateGrid(double height)
        {
            return CreateGrid(null, height);
        }

        protected Grid CreateGrid(string text)
        {
            return CreateGrid(text, 22);
        }

        protected Grid CreateGrid()
        {
            return CreateGrid(null, 22);
        }
        #endregion

        protected StiProperty(IStiPropertyGrid propertyGrid, object[] objs, string localizeName, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.propertyGrid = propertyGrid;
            this.objs = objs;
            this.localizeName = localizeName;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        protected StiProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : this(propertyGrid, objs, null, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
        }

        protected StiProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : this(propertyGrid, objs, null, propertyName, false, false, false)
        {
        }
    }
}
