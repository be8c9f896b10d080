/*
 * Style picker for a report component. A drop-down button's popup lists a None entry, an Edit
 * Styles entry and one preview per report style that fits the component. The component's kind
 * selects which style class is accepted: dialog, table, chart, cross-tab, gauge or map styles. Any
 * other component gets plain StiStyle entries. The list is built on the first popup opening, or at
 * once when the component already has a style name. Picking an entry writes the style name, or an
 * empty string, into Value and puts a preview of the choice in StyleControl; Text mirrors Value.
 */
extern alias StiControlsWpf;

using StiControlsWpf::Stimulsoft.Controls.Wpf.ControlsV3;
using StiControlsWpf::Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Data;

namespace Stimulsoft.Report.WpfDesign
{
	public class StiComponentStyleProperty : StiProperty
    {
        #region DependencyProperty

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", 
            typeof(string), 
            typeof(StiComponentStyleProperty), 
            new FrameworkPropertyMetadata((string)""));
		public string Text
		{
			get
			{
				return (string)GetValue(TextProperty);
			}
			set
			{
				SetValue(TextProperty, value);
			}
		}

        public static readonly DependencyProperty StyleControlProperty = DependencyProperty.Register(
            "StyleControl",
            typeof(Control),
            typeof(StiComponentStyleProperty));
        public Control StyleControl
        {
            get
            {
                return (Control)GetValue(StyleControlProperty);
            }
            set
            {
                SetValue(StyleControlProperty, value);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Items source for the list box, bound by the path "Styles". It holds the None and Edit
        /// Styles text blocks first, then the style previews. The Edit Styles handler refills this
        /// same list and then binds a fresh list box to it.
        /// </summary>
        public List<object> Styles { get; set; } = new List<object>();

        public DropDownButton DropDownButton { get; set; }

        public StiListBox ListBox { get; set; }

        /// <summary>
        /// The style whose name equals the component's ComponentStyle, found while filling the
        /// list. It is used to show the initial preview.
        /// </summary>
        public StiBaseStyle SelectedStyle { get; set; }
        #endregion

        /// <summary>
        /// First edited object as a component. The constructor and the list building read
        /// ComponentStyle and Report from it, so targets must be StiComponent instances.
        /// </summary>
        private StiComponent comp;
        /// <summary>
        /// Style class accepted for this component. It is null when the component is none of the
        /// six recognized kinds, and in that case plain StiStyle entries are listed instead.
        /// </summary>
        private Type styleType;

        protected override void OnValueChanged()
        {
            UpdateText();
        }

		/// <summary>
		/// Builds the popup list, and runs at most once: it unsubscribes itself first, and the
		/// constructor either calls it directly or subscribes it, never both.
		/// </summary>
		private void DropDownButton_DropDownOpened(object sender, RoutedEventArgs e)
        {
			this.DropDownButton.Opened -= DropDownButton_DropDownOpened;

			// A new list box bound to Styles becomes the popup content.
			this.ListBox = new StiListBox();
            this.ListBox.BorderThickness = new Thickness(0);
            var binding = new Binding("Styles") { Source = this };
            this.ListBox.SetBinding(ItemsControl.ItemsSourceProperty, binding);

			this.DropDownButton.DropDownContent = this.ListBox;

			// The two command entries are added before any style, so they always head the list.
			AddNoneButton();
			AddEditStylesButton();

            foreach (StiBaseStyle styleBase in this.comp.Report.Styles)
            {
                if (this.styleType != null)
                {
                    
                    // Exact type equality rather than 'is', so a style whose type only derives
                    // from styleType is not listed.
                    if (this.styleType == styleBase.GetType())
                    {
                        //DialogStyle                        
                        if (styleBase.GetType() == typeof(StiDialogStyle))
                        {
                            // The six branches below differ only in the type used to read the
                            // control's Tag. Each one builds a selectable preview and wires a
                            // click that sets Value to the style name, shows a preview in
                            // StyleControl and closes the popup. It marks the style as selected if
                            // its name matches. The click handler reads the style back from Tag,
                            // so GetControl must store it there.
                            var styleControl = StiStyleControl.GetControl(styleBase, true);
                            styleControl.MouseDown += ((snd, args) =>
                            {
                                var selectedControl = snd as StiStyleControl;
                                var selectedStyle = selectedControl.Tag as StiDialogStyle;
                                this.Value = selectedStyle.Name;
                                this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                                this.DropDownButton.ClosePopup();
                            });
                            Styles.Add(styleControl);
                            // Ordinal, case-sensitive string equality; if two styles share the
                            // name, the last one in Report.Styles becomes SelectedStyle.
                            if (styleBase.Name == comp.ComponentStyle)
                                SelectedStyle = styleBase as StiDialogStyle;
                        }

                        //TableStyle
                        else if (styleBase.GetType() == typeof(StiTableStyle))
                        {
                            var styleControl = StiStyleControl.GetControl(styleBase, true);
                            styleControl.MouseDown += ((snd, args) =>
                            {
                                var selectedControl = snd as StiStyleControl;
                                var selectedStyle = selectedControl.Tag as StiTableStyle;
                                this.Value = selectedStyle.Name;
                                this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                                this.DropDownButton.ClosePopup();
                            });
                            Styles.Add(styleControl);
                            if (styleBase.Name == comp.ComponentStyle)
                                SelectedStyle = styleBase as StiTableStyle;
                        }

                        //ChartStyle
                        else if (styleBase.GetType() == typeof(StiChartStyle))
                        {
                            var styleControl = StiStyleControl.GetControl(styleBase, true);
                            styleControl.MouseDown += ((snd, args) =>
                            {
                                var selectedControl = snd as StiStyleControl;
                                var selectedStyle = selectedControl.Tag as StiChartStyle;
                                this.Value = selectedStyle.Name;
                                this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                                this.DropDownButton.ClosePopup();
                            });
                            Styles.Add(styleControl);
                            if (styleBase.Name == comp.ComponentStyle)
                                SelectedStyle = styleBase as StiChartStyle;
                        }

                        //CrossTabStyle
                        else if (styleBase.GetType() == typeof(StiCrossTabStyle))
                        {
                            var styleControl = StiStyleControl.GetControl(styleBase, true);
                            styleControl.MouseDown += ((snd, args) =>
                            {
                                var selectedControl = snd as StiStyleControl;
                                var selectedStyle = selectedControl.Tag as StiCrossTabStyle;
                                this.Value = selectedStyle.Name;
                                this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                                this.DropDownButton.ClosePopup();
                            });
                            Styles.Add(styleControl);
                            if (styleBase.Name == comp.ComponentStyle)
                                SelectedStyle = styleBase as StiCrossTabStyle;
                        }

                        //GaugeStyle
                        else if (styleBase.GetType() == typeof(StiGaugeStyle))
                        {
                            var styleControl = StiStyleControl.GetControl(styleBase, true);
                            styleControl.MouseDown += ((snd, args) =>
                            {
                                var selectedControl = snd as StiStyleControl;
                                var selectedStyle = selectedControl.Tag as StiGaugeStyle;
                                this.Value = selectedStyle.Name;
                                this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                                this.DropDownButton.ClosePopup();
                            });
                            Styles.Add(styleControl);
                            if (styleBase.Name == comp.ComponentStyle)
                                SelectedStyle = styleBase as StiGaugeStyle;
                        }

                        //MapStyle
                        else if (styleBase.GetType() == typeof(StiMapStyle))
                        {
                            var styleControl = StiStyleControl.GetControl(styleBase, true);
                            styleControl.MouseDown += ((snd, args) =>
                            {
                                var selectedControl = snd as StiStyleControl;
                                var selectedStyle = selectedControl.Tag as StiMapStyle;
                                this.Value = selectedStyle.Name;
                                this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                                this.DropDownButton.ClosePopup();
                            });
                            Styles.Add(styleControl);
                            if (styleBase.Name == comp.ComponentStyle)
                                SelectedStyle = styleBase as StiMapStyle;
                        }

                    }
                }
                else if (styleBase is StiStyle)
                {
                    //Style
                    var styleControl = StiStyleControl.GetControl(styleBase, true);
                    // With no specific styleType, any StiStyle gets an entry, including
                    // subclasses, since 'is' is used. Other style kinds are left out.
                    styleControl.MouseDown += ((snd, args) =>
                    {
                        var selectedControl = snd as StiStyleControl;
                        var selectedStyle = selectedControl.Tag as StiStyle;
                        this.Value = selectedStyle.Name;
                        this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                        this.DropDownButton.ClosePopup();
                    });
                    Styles.Add(styleControl);
                    if (styleBase.Name == comp.ComponentStyle)
                        SelectedStyle = styleBase as StiStyle;
                }
            }

            // The preview of the current style is shown only when a name match was found;
            // otherwise StyleControl keeps whatever it had.
            if (this.SelectedStyle != null)
                this.StyleControl = StiStyleControl.GetControl(this.SelectedStyle, false);
            UpdateText();
        }

        /// <summary>
        /// Text is Value's string form, or empty for null, so a cleared style name and no value
        /// look the same.
        /// </summary>
        private void UpdateText()
        {
            if (this.Value != null)
                this.Text = this.Value.ToString();
            else
                this.Text = string.Empty;
        }

        /// <summary>
        /// None entry: Value becomes an empty string, which clears the style name, and StyleControl
        /// is reset to null so no preview remains.
        /// </summary>
        private void AddNoneButton()
		{
			var textNone = new TextBlock { Text = StiLocalization.Get("Report", "No"), TextAlignment = TextAlignment.Center, Height = 16 };
			textNone.MouseDown += ((a, b) =>
			{
                this.Value = string.Empty;
				StyleControl = null;
				this.DropDownButton.ClosePopup();
            });
            Styles.Add(textNone);
        }

        /// <summary>
        /// Edit Styles entry: opens the style designer as a modal dialog over the report's styles.
        /// The list is rebuilt only on a true result, and that rebuild accepts only StiStyle
        /// entries without the styleType filter used in the first build.
        /// </summary>
        private void AddEditStylesButton()
        {
            var textEditStyles = new TextBlock { TextAlignment = TextAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            textEditStyles.Text = StiLocalization.Get("Report", "EditStyles");
            textEditStyles.Height = 16;
			textEditStyles.MouseDown += ((a, b) =>
			{
                // Needs comp.Report.Designer to be set; the designer control is passed with an
                // 'as' cast, so it arrives as null when it is not a StiWpfDesignerControl.
                var designer = new WpfDesign.Styles.StiStyleDesigner(this.comp.Report.Designer.DesignerControl as StiWpfDesignerControl, comp.Report, this.comp.Report.Styles) { Owner = StiWindowHelper.FindWindow(textEditStyles) };
                // A null dialog result counts as cancel.
                bool res = designer.ShowDialog() ?? false;

				if (res)
				{
					// Styles is cleared and refilled in place, with the two command entries first
					// again, before a fresh list box is bound to it.
					Styles.Clear();
					AddNoneButton();
					AddEditStylesButton();

                    foreach (StiBaseStyle itemStyle in this.comp.Report.Styles)
                    {
                        if (itemStyle is StiStyle)
                        {
                            var styleControl = StiStyleControl.GetControl(itemStyle, true);
                            styleControl.MouseDown += ((sender, e) =>
                            {
                                var selectedControl = sender as StiStyleControl;
                                var selectedStyle = selectedControl.Tag as StiStyle;
                                this.Value = selectedStyle.Name;
                                this.StyleControl = StiStyleControl.GetControl(selectedStyle, false);
                                this.DropDownButton.ClosePopup();
                            });
                            Styles.Add(styleControl);
                            // SelectedStyle is updated here, but StyleControl is not refreshed by
                            // this rebuild.
                            if (itemStyle.Name == comp.ComponentStyle)
                                SelectedStyle = itemStyle as StiStyle;
                        }
                    }

                    this.ListBox = new StiListBox();
                    this.ListBox.BorderBrush = null;
                    var binding = new Binding("Styles"){Source = this};
                    this.ListBox.SetBinding(ItemsControl.ItemsSourceProperty, binding);                    
					this.DropDownButton.DropDownContent = this.ListBox;
				}
			});
			Styles.Add(textEditStyles);
		}
        
		/// <summary>
		/// Derives styleType from the component's kind and creates the drop-down button. It then
		/// either builds the list right away or defers that to the first opening.
		/// </summary>
		public StiComponentStyleProperty(object[] values, List<PropertyDescriptor> properties)
			: base(values, properties)
		{
			//Save component
			this.comp = values[0] as StiComponent;

            if (this.comp != null)
            {
                // The checks run in this order and the first match wins.
                if (this.comp is Dialogs.StiReportControl)
                    this.styleType = typeof(StiDialogStyle);
                else if (this.comp is Stimulsoft.Report.Components.Table.StiTable)
                    this.styleType = typeof(StiTableStyle);
                else if (this.comp is Stimulsoft.Report.Chart.StiChart)
                    this.styleType = typeof(StiChartStyle);
                else if (this.comp is CrossTab.StiCrossTab)
                    this.styleType = typeof(StiCrossTabStyle);
                else if (this.comp is Gauge.StiGauge)
                    this.styleType = typeof(StiGaugeStyle);
                else if (this.comp is Maps.StiMap)
                    this.styleType = typeof(StiMapStyle);
            }

			//Create DropDown
			DropDownButton = new DropDownButton { Width = 20, Height = 20, BorderThickness = new Thickness(0) };

			// With a style name already set, the list is built now so StyleControl shows the
			// current style before any opening. Null sender and arguments are fine because the
			// handler does not read them.
			if (!string.IsNullOrEmpty(this.comp.ComponentStyle))
			{
				DropDownButton_DropDownOpened(null, null);
				UpdateText();
            }
            else
			    DropDownButton.Opened += new RoutedEventHandler(DropDownButton_DropDownOpened);
        }
    }
}
