/*
 * Provides a WPF numeric filter that shows either one input with spin buttons or a From/To pair of
 * inputs with a thin vertical line between them, all placed in a Grid that serves as the control's
 * content. The constructor stores the colors, element and selection mode, creates the From input,
 * the separator and the To input in that order, and then lays them out from SelectionMode. Each
 * input takes its decimal places, thousands separator and step size from the element's number
 * format. Both inputs share the same limits and pass their change notifications out through
 * FromValueChanged and ToValueChanged.
 */
#region Usings
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Panel = System.Windows.Controls.Panel;
#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.NumberBox;

public sealed class StiNumberBoxControl : ContentControl
{
    #region Fields
    private Grid grid;
    private StiNumberBoxInput numberBoxFrom;
    private System.Windows.Shapes.Rectangle separator;
    private StiNumberBoxInput numberBoxTo;

    private StiControlColorCollection colors;
    #endregion

    #region Properties
    public DecimalRange SelectionRange
    {
        get
        {
            // A null SelectionTo becomes 0 in the returned range.
            return new DecimalRange(this.SelectionFrom, this.SelectionTo.GetValueOrDefault());
        }
        set
        {
            this.SelectionFrom = value.From;
            this.SelectionTo = value.To;
        }
    }

    public StiNumberSelectionMode SelectionMode { get; set; }

    private StiNumberBoxElement Element { get; set; }

    public StiControlColorCollection Colors
    {
        get
        {
            return this.colors;
        }
        set
        {
            // The constructor assigns Colors before any input or the separator exists, so the
            // null-conditional calls and the separator check let that first assignment store the
            // value without touching children.
            if (value != this.colors)
            {
                this.colors = value;
                this.numberBoxFrom?.UpdateTheme(value);
                this.numberBoxTo?.UpdateTheme(value);

                if (this.separator != null)
                    this.separator.Fill = this.Colors.GetForeColor(false, false).ToWpfBrush();
            }
        }
    }

    /// <summary>
    /// Reads and writes go straight to the From input, so they work only after the constructor has
    /// created it.
    /// </summary>
    public decimal SelectionFrom
    {
        get => this.numberBoxFrom.Value;
        set => this.numberBoxFrom.Value = value;
    }

    public decimal? SelectionTo
    {
        get => this.numberBoxTo.Value;
        // Assigning null stores 0 in the To input, so a later read returns 0 rather than null.
        set => this.numberBoxTo.Value = value.GetValueOrDefault();
    }
    #endregion

    #region Events
    /// <summary>
    /// Subscriptions are attached directly to the input's own event, so handlers fire on that
    /// input's changes without any relay in this class.
    /// </summary>
    public event EventHandler FromValueChanged
    {
        add => this.numberBoxFrom.ValueChanged += value;
        remove => this.numberBoxFrom.ValueChanged -= value;
    }

    public event EventHandler ToValueChanged
    {
        add => this.numberBoxTo.ValueChanged += value;
        remove => this.numberBoxTo.ValueChanged -= value;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Values of any other type are ignored. Only the values and SelectionMode change here, and the
    /// layout built by the constructor stays as it is.
    /// </summary>
    public void SetSelectionValue(object valueObj)
    {
        if (valueObj is DecimalRange valueRange)
        {
            this.SelectionRange = valueRange;
            this.SelectionMode = StiNumberSelectionMode.Range;
        }
        else if (valueObj is decimal val)
        {
            this.SelectionFrom = val;
            this.SelectionMode = StiNumberSelectionMode.Value;
        }
    }

    private void CreateNumberBoxFrom()
    {
        this.numberBoxFrom = new StiNumberBoxInput(this.Element, this.colors);
        this.SetFormatService(this.numberBoxFrom);
        this.grid.Children.Add(this.numberBoxFrom);
    }

    private void CreateNumberBoxTo()
    {
        this.numberBoxTo = new StiNumberBoxInput(this.Element, this.colors);
        this.SetFormatService(this.numberBoxTo);
        this.grid.Children.Add(this.numberBoxTo);
    }

    /// <summary>
    /// With no text format, or with a format that is not a number format, the input keeps its own
    /// defaults.
    /// </summary>
    private void SetFormatService(StiNumberBoxInput input)
    {
        if (this.Element.TextFormat == null)
            return;

        if (this.Element.TextFormat is StiNumberFormatService numberFormatService)
        {
            input.DecimalPlaces = numberFormatService.DecimalDigits;
            input.ThousandsSeparator = !string.IsNullOrEmpty(numberFormatService.GroupSeparator);

            // The step is divided by 10 once per decimal place. For example, with 2 digits and a
            // starting Increment of 1, the step goes to 0.1 and then to 0.01.
            for (var i = input.DecimalPlaces; i > 0; i--)
                input.Increment /= 10;
        }
    }

    private void CreateSeparator()
    {
        // The margin is 5 on the left and right and 4 on the top and bottom.
        this.separator = new System.Windows.Shapes.Rectangle
        {
            Fill = this.Colors.GetForeColor(false, false).ToWpfBrush(),
            Width = StiWpfV3Helper.SeparatorLine,
            Margin = new Thickness(5, 4, 5, 4)
        };
        this.grid.Children.Add(this.separator);
    }

    private void RefreshLocations()
    {
        // Value mode clears the columns so the From input fills the grid alone and keeps its spin
        // buttons.
        if (this.SelectionMode == StiNumberSelectionMode.Value)
        {
            this.grid.ColumnDefinitions.Clear();
            this.numberBoxFrom.HorizontalContentAlignment = this.GetHorAlign(this.Element.HorAlignment);
            this.numberBoxFrom.Visibility = Visibility.Visible;
            this.separator.Visibility = Visibility.Collapsed;
            this.numberBoxTo.Visibility = Visibility.Collapsed;
            this.numberBoxFrom.ShowButtons = true;
        }
        else
        {
            // The three columns are star, auto and star, so both inputs split the free width
            // evenly around the separator. Columns are only added here, and this method runs only
            // from the constructor, while the grid has no columns yet.
            this.grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            this.grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
            this.grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // The From input is never given a column, so it stays in the default column 0.
            this.separator.SetValue(Grid.ColumnProperty, 1);
            this.numberBoxTo.SetValue(Grid.ColumnProperty, 2);

            this.numberBoxFrom.Visibility = Visibility.Visible;
            this.separator.Visibility = Visibility.Visible;
            this.numberBoxTo.Visibility = Visibility.Visible;

            this.numberBoxFrom.ShowButtons = false;
            this.numberBoxTo.ShowButtons = false;

            this.numberBoxFrom.HorizontalContentAlignment = this.GetHorAlign(this.Element.HorAlignment);
            this.numberBoxTo.HorizontalContentAlignment = this.GetHorAlign(this.Element.HorAlignment);
        }
    }

    private HorizontalAlignment GetHorAlign(StiHorAlignment horAlignment)
    {
        if (horAlignment == StiHorAlignment.Left)
            return HorizontalAlignment.Left;
        if (horAlignment == StiHorAlignment.Right)
            return HorizontalAlignment.Right;
        // Every value other than Left or Right, Center included, maps to Center.
        return HorizontalAlignment.Center;
    }

    public void SetMinMaxRange(DecimalRange range)
    {
        // Both inputs get the same bounds, so the To input can accept values below the From value.
        this.numberBoxFrom.Minimum = range.From;
        this.numberBoxTo.Minimum = range.From;

        this.numberBoxFrom.Maximum = range.To;
        this.numberBoxTo.Maximum = range.To;
    }
    #endregion

    public StiNumberBoxControl(StiControlColorCollection colors, StiNumberBoxElement element, StiNumberSelectionMode mode)
    {
        this.grid = new Grid();
        this.Content = this.grid;
        this.Colors = colors;
        // Element must be set before the inputs are created, because SetFormatService reads its
        // TextFormat. Colors must be set before CreateSeparator, which reads its fore color.
        this.Element = element;
        this.SelectionMode = mode;
        this.CreateNumberBoxFrom();
        this.CreateSeparator();
        this.CreateNumberBoxTo();
        this.Height = 24;
        this.RefreshLocations();
    }
}
