using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// Tool button that picks one of the report's styles: a click drops down the styles of the
    /// designer's report (none first when ShowNone is set); the chosen style is SelectedStyle and
    /// its name stands on the button when ShowStyle is set.
    /// </summary>
    [ToolboxItem(false)]
    public class StiStyleBox : StiToolButton
    {
        #region Fields
        private List<StiBaseStyle> styles = new List<StiBaseStyle>();
        private string caption;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiDesigner Designer { get; set; }

        [DefaultValue(null)]
        public Color[] CustomColors { get; set; }

        [DefaultValue(true)]
        public bool ShowNone { get; set; } = true;

        /// <summary>
        /// When set, the button shows the selected style's name in place of its text.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowStyle { get; set; } = true;

        [DefaultValue(true)]
        public bool ShowReportStyles { get; set; } = true;

        [DefaultValue(true)]
        public bool ShowChartStyles { get; set; } = true;

        [DefaultValue(true)]
        public bool ShowCrossTabStyles { get; set; } = true;

        [DefaultValue(false)]
        public bool ShowCustomStyles { get; set; }

        [DefaultValue(false)]
        public bool ShowPredefinedStyles { get; set; }

        /// <summary>
        /// When set, only the cross-tab styles are listed.
        /// </summary>
        [DefaultValue(false)]
        public bool IsCrossTabStyle { get; set; }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                caption = value;
                UpdateText();
            }
        }

        private StiBaseStyle selectedStyle;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBaseStyle SelectedStyle
        {
            get
            {
                return selectedStyle;
            }
            set
            {
                selectedStyle = value;
                UpdateText();
            }
        }

        /// <summary>
        /// The place of the selected style in the list; 0 is none (or the first style without ShowNone).
        /// </summary>
        [DefaultValue(0)]
        public int SelectedIndex
        {
            get
            {
                FillStyles();
                var index = selectedStyle == null ? -1 : styles.IndexOf(selectedStyle);
                if (ShowNone) return index + 1;
                return Math.Max(index, 0);
            }
            set
            {
                FillStyles();
                var index = ShowNone ? value - 1 : value;
                SelectedStyle = index >= 0 && index < styles.Count ? styles[index] : null;
            }
        }
        #endregion

        #region Events
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised after the styles were edited from the box, so its owner shows them again.
        /// </summary>
        public event EventHandler EditStylesInvoked;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }
        #endregion

        #region Methods
        private void UpdateText()
        {
            base.Text = ShowStyle && selectedStyle != null ? selectedStyle.Name : caption;
            Invalidate();
        }

        private void FillStyles()
        {
            styles.Clear();

            var report = Designer?.Report;
            if (report == null) return;

            foreach (StiBaseStyle style in report.Styles)
            {
                if (IsCrossTabStyle)
                {
                    if (style is StiCrossTabStyle) styles.Add(style);
                }
                else if (style is StiChartStyle)
                {
                    if (ShowChartStyles) styles.Add(style);
                }
                else if (style is StiCrossTabStyle)
                {
                    if (ShowCrossTabStyles) styles.Add(style);
                }
                else if (style is StiStyle)
                {
                    if (ShowReportStyles) styles.Add(style);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            FillStyles();
            var menu = new ContextMenu();
            if (ShowNone)
                menu.MenuItems.Add(CreateItem(StiLocalization.Get("FormFormatEditor", "nameNo"), null));

            foreach (var style in styles)
                menu.MenuItems.Add(CreateItem(style.Name, style));

            menu.Show(this, new Point(0, Height));
        }

        private MenuItem CreateItem(string text, StiBaseStyle style)
        {
            var item = new MenuItem(text, (sender, args) =>
            {
                SelectedStyle = style;
                OnSelectedIndexChanged(EventArgs.Empty);
            });
            item.Checked = style == selectedStyle;
            return item;
        }
        #endregion
    }
}
