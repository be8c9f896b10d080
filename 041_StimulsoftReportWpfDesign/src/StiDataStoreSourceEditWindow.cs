using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The editor of a data store source (new or edited; the dictionary holds it already): its name, alias, name in
    /// source (the database's name for it) and, for a SQL source, its query. OK writes the fields into the source.
    /// </summary>
    public class StiDataStoreSourceEditWindow : StiWindow
    {
        #region Fields
        private readonly StiDataStoreSource dataSource;
        private readonly TextBox textBoxName = new TextBox();
        private readonly TextBox textBoxAlias = new TextBox();
        private readonly TextBox textBoxQuery = new TextBox { AcceptsReturn = true, AcceptsTab = true, TextWrapping = TextWrapping.Wrap, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        #endregion

        #region Properties
        public TextBox buttonEditNameInSource { get; } = new TextBox();
        #endregion

        #region Methods
        private static void AddRow(Grid grid, string label, UIElement element)
        {
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = element is TextBox box && box.AcceptsReturn ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });

            var text = new TextBlock { Text = label, Margin = new Thickness(0, 4, 8, 4), VerticalAlignment = VerticalAlignment.Top };
            Grid.SetRow(text, row);
            grid.Children.Add(text);

            ((FrameworkElement)element).Margin = new Thickness(0, 2, 0, 2);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            grid.Children.Add(element);
        }

        private void Save()
        {
            dataSource.Name = textBoxName.Text;
            dataSource.Alias = textBoxAlias.Text;
            dataSource.NameInSource = buttonEditNameInSource.Text;
            if (dataSource is StiSqlSource sqlSource)
                sqlSource.SqlCommand = textBoxQuery.Text;
        }
        #endregion

        public StiDataStoreSourceEditWindow(StiWpfDesignerControl designer, StiDictionary dictionary, StiDataAdapterService adapter, StiDataStoreSource dataSource, bool isNew)
        {
            this.dataSource = dataSource;
            this.Title = StiLocalization.Get("FormDictionaryDesigner", isNew ? "DataSourceNew" : "DataSourceEdit");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(500, 400), true);

            textBoxName.Text = dataSource.Name;
            textBoxAlias.Text = dataSource.Alias;
            buttonEditNameInSource.Text = dataSource.NameInSource;

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(grid, StiLocalization.Get("PropertyMain", "Name"), textBoxName);
            AddRow(grid, StiLocalization.Get("PropertyMain", "Alias"), textBoxAlias);
            AddRow(grid, StiLocalization.Get("PropertyMain", "NameInSource"), buttonEditNameInSource);
            if (dataSource is StiSqlSource sqlSource)
            {
                textBoxQuery.Text = sqlSource.SqlCommand;
                AddRow(grid, StiLocalization.Get("FormDictionaryDesigner", "QueryText"), textBoxQuery);
            }

            StiCodeWindowHelper.SetContent(this, grid, () => Save(), new System.Drawing.Size(500, 400));
        }
    }
}
