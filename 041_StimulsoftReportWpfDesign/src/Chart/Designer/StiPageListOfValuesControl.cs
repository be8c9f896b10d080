/*
 * Edits a list of chart points as two parallel stacks of text boxes, one for arguments and one for
 * values, kept row for row in step with the DataTable set through DTPoints. FillTable rebuilds
 * both stacks from that table, so DTPoints must be set before it is called. The add and remove
 * buttons append or drop the last point in both stacks and in the table together. Edits typed into
 * a box are caught by handlers on the two panels and written back into the table row at the same
 * position. After every change the control raises ValuesChanged with the current texts joined by
 * semicolons.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign.Chart.Designer
{
    /// <summary>
    /// Interaction logic for StiPageListOfValuesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiPageListOfValuesControl : System.Windows.Controls.UserControl
    {
        #region Routed Events
        /// <summary>
        /// Bubbling event whose arguments carry, as their Source, a two-element StringBuilder
        /// array: the joined arguments first, the joined values second.
        /// </summary>
        public static readonly RoutedEvent ValuesChangedEvents = EventManager.RegisterRoutedEvent(
            "ValuesChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(StiPageListOfValuesControl));

        public event RoutedEventHandler ValuesChanged
        {
            add
            {
                base.AddHandler(ValuesChangedEvents, value);
            }
            remove
            {
                base.RemoveHandler(ValuesChangedEvents, value);
            }
        }
        #endregion

        #region Fields
        private DataTable dtPoints;
        #endregion

        #region Properties
        public DataTable DTPoints
        {
            get
            {
                return this.dtPoints;
            }
            set
            {
                this.dtPoints = value;
            }
        }
        #endregion

        #region Methods
        private void InitImage()
        {
            this.imageAdd.Source = this.GetBitmapImage("Add");
            this.imageRemove.Source = this.GetBitmapImage("Remove");
        }

        private BitmapImage GetBitmapImage(string path)
        {
            // Picks the Office2013 image folder when that theme is active, so "Add" resolves to
            // .../Images/Office2013/Chart/Add.png, and otherwise to .../Images/Chart/Add.png.
            var pref = Stimulsoft.Report.StiOptions.Wpf.CurrentTheme == Stimulsoft.Report.StiOptions.Wpf.Themes.Office2013Theme ? "Office2013/" : string.Empty;
            var imageUri = string.Format(@"/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", pref, path);
            return new BitmapImage(new Uri(imageUri, UriKind.Relative));
        }

        private void Localize()
        {
            this.tbAddValue.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Add");
            this.tbRemoveValue.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Remove");
        }

        /// <summary>
        /// Appends one box to each panel, so box i in both panels matches row i of the table.
        /// Remove is enabled here, and FillTable corrects this after a full rebuild.
        /// </summary>
        private void AddItem(string argument, string value)
        {
            var tbArg = new TextBox()
            {
                Margin = new Thickness(2),
                Text = argument
            };
            this.spArguments.Children.Add(tbArg);

            var tbValue = new TextBox()
            {
                Margin = new Thickness(2),
                Text = value
            };
            this.spValues.Children.Add(tbValue);
            this.btRemoveValues.IsEnabled = true;
        }

        internal void FillTable()
        {
            this.spArguments.Children.Clear();
            this.spValues.Children.Clear();
            // A null table throws here, which is why DTPoints must be assigned first.
            foreach (DataRow dataRow in this.dtPoints.Rows)
            {
                this.AddItem(dataRow[0].ToString(), dataRow[1].ToString());
            }
            // Remove stays disabled at one row or none, so the buttons cannot empty the list.
            this.btRemoveValues.IsEnabled = this.spArguments.Children.Count > 1 ? true : false;
        }

        /// <summary>
        /// Joins each panel's texts with ';' and no trailing separator, so boxes "A" and "B" give
        /// "A;B", and an empty panel gives an empty builder. Each child is cast to TextBox, so the
        /// panels must hold only text boxes.
        /// </summary>
        private StringBuilder[] GetValues()
        {
            StringBuilder args = new StringBuilder();
            StringBuilder vals = new StringBuilder();

            int i = 0;
            foreach (TextBox tb in this.spArguments.Children)
            {
                args.Append(tb.Text);
                if (i != this.spArguments.Children.Count -1)
                    args.Append(";");
                i++;
            }
            i = 0;
            foreach (TextBox tb in this.spValues.Children)
            {
                vals.Append(tb.Text);
                if (i != this.spValues.Children.Count - 1)
                    vals.Append(";");
                i ++;
            }

            return new StringBuilder[] { args, vals };
        }
        #endregion

        #region Handlers

        private void btAddValuesClick(object sender, RoutedEventArgs e)
        {
            // A new point starts with an empty argument and the value 0.
            DataRow dataRow = this.dtPoints.NewRow();
            dataRow[0] = "";
            dataRow[1] = 0;

            this.AddItem(dataRow[0].ToString(), dataRow[1].ToString());

            this.dtPoints.Rows.Add(dataRow);

            RoutedEventArgs routedEventArgs = new RoutedEventArgs(ValuesChangedEvents,
                this.GetValues());
            this.RaiseEvent(routedEventArgs);

        }

        private void btRemoveValuesClick(object sender, RoutedEventArgs e)
        {
            // Drops the last box from each panel and the last table row together to keep positions
            // aligned. This relies on the button being disabled when fewer than two rows remain.
            this.spArguments.Children.RemoveAt(this.spArguments.Children.Count - 1);
            this.spValues.Children.RemoveAt(this.spValues.Children.Count - 1);
            this.dtPoints.Rows.RemoveAt(this.dtPoints.Rows.Count - 1);
            this.btRemoveValues.IsEnabled = this.spArguments.Children.Count > 1;

            RoutedEventArgs routedEventArgs = new RoutedEventArgs(ValuesChangedEvents,
                this.GetValues());
            this.RaiseEvent(routedEventArgs);
        }

        private void tbArgument_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The edited box's position in its panel is taken as the table row index. It is -1
            // when the source is not a direct child.
            var index = this.spArguments.Children.IndexOf(e.OriginalSource as UIElement);
            if (index != -1)
            {
                this.dtPoints.Rows[index][0] = ((TextBox)e.OriginalSource).Text;
            }

            RoutedEventArgs routedEventArgs = new RoutedEventArgs(ValuesChangedEvents,
                this.GetValues());

            this.RaiseEvent(routedEventArgs);
        }

        private void tbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var index = this.spValues.Children.IndexOf(e.OriginalSource as UIElement);
            double val;
            // Only text that parses as a double under the current culture is stored. "12.5" stores
            // 12.5, while "abc" keeps the row's previous number; the event is still raised with
            // the raw text.
            if (index != -1 && double.TryParse(((TextBox)e.OriginalSource).Text, out val))
            {
                this.dtPoints.Rows[index][1] = val;
            }

            RoutedEventArgs routedEventArgs = new RoutedEventArgs(ValuesChangedEvents,
               this.GetValues());

            this.RaiseEvent(routedEventArgs);
        }
        #endregion


        #region Constructor
        public StiPageListOfValuesControl()
        {
            InitializeComponent();

            // In a visual designer, images, localization and edit handlers are skipped.
            bool isDesignTime = System.ComponentModel.DesignerProperties.GetIsInDesignMode(this);
            if (isDesignTime)
                return;

            this.InitImage();
            this.Localize();

            // Handlers sit on the panels rather than on each box, so boxes added later by AddItem
            // are covered through the bubbling TextChanged event.
            this.spArguments.AddHandler(TextBox.TextChangedEvent, new TextChangedEventHandler(this.tbArgument_TextChanged));
            this.spValues.AddHandler(TextBox.TextChangedEvent, new TextChangedEventHandler(this.tbValue_TextChanged));
        }
        #endregion
    }
}
