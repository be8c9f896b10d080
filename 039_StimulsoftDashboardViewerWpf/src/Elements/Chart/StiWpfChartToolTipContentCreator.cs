/*
 * Holds the values shown in a chart tooltip and builds its content on demand: either a plain
 * string, or a small panel with a coloured series marker, the value, the argument and an optional
 * weight. Each setter raises IsChanged only when the value actually differs, and Reset clears it,
 * so a caller can rebuild the tooltip only after something has changed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using ColorSystem = System.Drawing.Color;
using TextAlignment = System.Windows.TextAlignment;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Chart
{
    internal sealed class StiWpfChartToolTipContentCreator
    {
        #region Fields

        private ColorSystem colorSeries = ColorSystem.Transparent;

        private string valueStr;

        private string argument;

        private string weight;

        private string tooltipStr;

        #endregion

        #region Properties

        /// <summary>
        /// Stays true after any real change until Reset is called; setting a property to its
        /// current value leaves it untouched.
        /// </summary>
        public bool IsChanged { get; private set; }

        public ColorSystem ColorSeries 
        {
            get
            {
                return colorSeries;
            }
            set
            {
                if (colorSeries != value)
                {
                    colorSeries = value;
                    IsChanged = true;
                }
            }
        }

        public string Value
        {
            get
            {
                return valueStr;
            }
            set
            {
                if (valueStr != value)
                {
                    valueStr = value;
                    IsChanged = true;
                }
            }
        }

        public string Argument
        {
            get
            {
                return argument;
            }
            set
            {
                if (argument != value)
                {
                    argument = value;
                    IsChanged = true;
                }
            }
        }

        public string Weight
        {
            get
            {
                return weight;
            }
            set
            {
                if (weight != value)
                {
                    weight = value;
                    IsChanged = true;
                }
            }
        }

        public string TooltipStr
        {
            get
            {
                return tooltipStr;
            }
            set
            {
                if (tooltipStr != value)
                {
                    tooltipStr = value;
                    IsChanged = true;
                }
            }
        }

        #endregion

        #region Methods

        public void Reset()
        {
            IsChanged = false;
        }

        /// <summary>
        /// Builds new visuals on every call, so the result never shares elements with an earlier
        /// tooltip.
        /// </summary>
        public object Get()
        {
            // Any non-null TooltipStr, even an empty one, is returned as is instead of the panel.
            if (this.tooltipStr != null)
            {
                return this.tooltipStr;
            }

            // Not hit-testable, so the panel takes no mouse input of its own.
            var panel = new StackPanel {
                Margin = new Thickness(10, 10, 10, 10),
                IsHitTestVisible = false
            };
            
            // First row: a 10x10 square in the series colour, then the value in semibold Arial at
            // size 14; a null value shows as empty text.
            var p = new StackPanel { Orientation = Orientation.Horizontal };
            var rect = new Rectangle { Width = 10, Height = 10, StrokeThickness = 0, Fill = this.ColorSeries.ToWpfBrush() };
            var tbV = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 0, 0, 0),
                FontFamily = new FontFamily("Arial"),
                FontSize = 14,
                FontWeight = FontWeights.SemiBold,
                Text = this.Value ?? string.Empty
            };
            
            p.Children.Add(rect);
            p.Children.Add(tbV);
            
            // The argument sits 10 units below the first row at size 12; a null argument also
            // shows as empty text.
            var tbA = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 10, 0, 0),
                FontFamily = new FontFamily("Arial"),
                FontSize = 12,
                Text = this.Argument ?? string.Empty
            };

            panel.Children.Add(p);
            panel.Children.Add(tbA);

            // The weight line appears only when Weight is neither null nor empty.
            if (!string.IsNullOrEmpty(this.Weight))
            {
                var tbW = new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 10, 0, 0),
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 12,
                    Text = this.Weight
                };
                
                panel.Children.Add(tbW);
            }

            return panel;
        }

        #endregion
    }
}
