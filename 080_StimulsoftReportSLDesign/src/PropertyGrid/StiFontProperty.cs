/*
 * Edits a System.Drawing.Font property inside an expander, and creates the font editor control
 * only when the expander is opened. Each font change made in that control is copied into
 * defaultValue and written to every selected object. After the write, the report is updated and
 * the property grid is told about the change.
 */
using System;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using System.Drawing;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiFontProperty
    /// <summary>
    /// Represents a property of element with the Font type.
    /// </summary>
    public class StiFontProperty : StiProperty
    {
        #region Fields
        private Font defaultValue;
        #endregion
        
        #region Handlers
        /// <summary>
        /// Detaches itself on its first call, so the font control is built at most once, on that
        /// call, and only if the expander is open at that moment. IsBuild guards the same
        /// condition.
        /// </summary>
        private void ExpanderFontExpandedChanged(object sender, RoutedEventArgs e)
        {
            PropertyGridExpander expr = (PropertyGridExpander)sender;
            expr.ExpandedChanged -= new RoutedEventHandler(ExpanderFontExpandedChanged);
            if (expr.IsExpanded && !expr.IsBuild)
            {
                expr.IsBuild = true;
                PropertyGridChangeFontControl cfc = new PropertyGridChangeFontControl();
                // The editor starts from the first object's font, even when several objects are
                // selected.
                SetDefaultValue();
                cfc.PropertyGridFont = defaultValue;
                cfc.FontChange += new RoutedEventHandler(ChangeFontControlFontChange);
                cfc.Margin = new Thickness(0, 2, 2, 2);
                cfc.SetValue(Grid.RowProperty, 1);
                expr.Content = cfc;
            }
        }

        private void ChangeFontControlFontChange(object sender, RoutedEventArgs e)
        {
            PropertyGridChangeFontControl cfc = (PropertyGridChangeFontControl)sender;
            defaultValue = cfc.PropertyGridFont;
            SetNewValue(null);
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Ignores its argument and writes defaultValue, which the font control set, to each
        /// object. It then calls UpdateReport and propertyGrid.OnChangeValue.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(objs[index], defaultValue, null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
            propertyGrid.OnChangeValue();
        }
        #endregion

        #region Methods
        private void SetDefaultValue()
        {
            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(propertyName);
            defaultValue = (Font)pi.GetValue(objs[0], null);
        }

        private void Initialize()
        {
            PropertyGridExpander expr = new PropertyGridExpander()
            {
                Margin = new Thickness(0, 2, 2, 2),
                Header = StiPropertyGridHelper.GetLocalizeProperty(propertyName)
            };
            expr.ExpandedChanged += new RoutedEventHandler(ExpanderFontExpandedChanged);

            // The expander becomes this control's content directly, with no grid from CreateGrid,
            // and stretches horizontally.
            this.Content = expr;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
        #endregion
      
        #region Constructors
        /// <summary>
        /// The property name is fixed to "Font", with the flags false, true, false.
        /// </summary>
        public StiFontProperty(SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Font", false, true, false)
        {
            Initialize();
        }
        #endregion
    }
    #endregion
}
