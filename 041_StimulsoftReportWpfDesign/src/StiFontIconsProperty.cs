/*
 * Edits a nullable StiFontIcons property: Icon holds the glyph text and IconName holds the value's
 * name, or a localized "none" caption with an empty glyph when no icon is set. A drop-down button
 * builds its font icon picker the first time it opens, seeded with the current icon. Each pick
 * updates curentValue, assigns it to Value and refreshes Icon and IconName. The same null and
 * non-null display rules are applied in the constructor and in the change handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Components.ImageEditor;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiFontIconsProperty : StiProperty
    {
        #region Properties
        public List<object> Styles { get; set; } = new List<object>();

        public DropDownButton DropDownButton { get; set; }

        public StiListBox ListBox { get; set; }

        public StiStyle SelectedStyle { get; set; }

        public string Icon
        {
            get
            {
                return (string)this.GetValue(StiFontIconsProperty.IconProperty);
            }
            set
            {
                this.SetValue(StiFontIconsProperty.IconProperty, value);
            }
        }

        public string IconName
        {
            get
            {
                return (string)this.GetValue(StiFontIconsProperty.IconNameProperty);
            }
            set
            {
                this.SetValue(StiFontIconsProperty.IconNameProperty, value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Icon carries the glyph string from StiFontIconsHelper.GetContent; IconName carries the
        /// enum name or the "none" caption.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon",
          typeof(string), typeof(StiStyleProperty));

        public static readonly DependencyProperty IconNameProperty = DependencyProperty.Register("IconName",
            typeof(string), typeof(StiStyleProperty));

        private string propName;
        /// <summary>
        /// Null means no icon is set; it is shared by the constructor, the picker's setup and the
        /// change handler.
        /// </summary>
        private StiFontIcons? curentValue;
        private StiFontIconSelectionControl fontIconControl;
        #endregion

        private string LocExpression
        {
            get
            {
                return Base.Localization.Loc.GetMain("Expression");
            }
        }
        private string LocEditExpression
        {
            get
            {
                return Base.Localization.Loc.Get("Dashboard", "EditExpression");
            }
        }
        private string LocInsertExpression
        {
            get
            {
                return Base.Localization.Loc.Get("FormRichTextEditor", "Insert");
            }
        }

        private void DropDownButton_DropDownOpened(object sender, EventArgs e)
        {
            // The handler unsubscribes itself so the picker is built only once; later openings
            // reuse the same content.
            this.DropDownButton.Opened -= this.DropDownButton_DropDownOpened;
            // The picker starts on the current icon and receives a fixed color given as a hex
            // string.
            this.fontIconControl = new StiFontIconSelectionControl(this.DropDownButton, null, this.curentValue, StiColor.Get("4472C4").ToWpfColor(), false, false);
            this.fontIconControl.ValueChanged += this.FontIconControl_ValueChanged;
            this.DropDownButton.DropDownContent = this.fontIconControl;
        }

        private void FontIconControl_ValueChanged(object sender, EventArgs e)
        {
            this.curentValue = this.fontIconControl.SelectedIcon;
            // Value is assigned before the display fields are refreshed.
            this.Value = this.curentValue;
            // The early return keeps a null icon from reaching GetContent.
            if (this.curentValue == null)
            {
                this.Icon = string.Empty;
                this.IconName = Base.Localization.StiLocalization.Get("ChartRibbon", "AxesTicksNone");
                return;
            }

            this.Icon = StiFontIconsHelper.GetContent(this.curentValue);

            this.IconName = this.curentValue?.ToString();
        }

        public StiFontIconsProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties) : base(values, properties)
        {
            this.propName = properties[0].Name;
            // The value is read by reflection on the first object's runtime type, and the "as"
            // cast gives null for a null value or one that is not a StiFontIcons.
            this.curentValue = values[0].GetType().GetProperty(this.propName).GetValue(values[0]) as StiFontIcons?;
            if (curentValue == null)
            {
                this.Icon = string.Empty;
                this.IconName = Base.Localization.StiLocalization.Get("ChartRibbon", "AxesTicksNone");
            }
            else
            {
                this.Icon = StiFontIconsHelper.GetContent(this.curentValue);
                this.IconName = this.curentValue?.ToString();
            }

            // The drop-down content stays unset until the first Opened event builds the picker.
            this.DropDownButton = new DropDownButton() { BorderThickness = new System.Windows.Thickness(0) };
            this.DropDownButton.Opened += this.DropDownButton_DropDownOpened;
        }
    }
}
