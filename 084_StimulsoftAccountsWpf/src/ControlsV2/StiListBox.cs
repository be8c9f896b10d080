/*
 * Defines a ListBox and its item container, and each of them loads the Default theme through
 * StiAccountV2ThemeHelper outside a designer and reports its own ID through IStiAccountV2Control.
 * The list box creates StiListBoxItem containers, so generated rows are themed the same way.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a WPF Account ListBox control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiListBox : ListBox, IStiAccountV2Control
    {
        public StiListBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            
            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #region IStiControl
        public virtual StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiListBox;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called by the item generator for each item that is not already its own container.
        /// Returning StiListBoxItem makes every such row run the themed constructor and report the
        /// StiListBoxItem ID.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiListBoxItem();
        }
        #endregion
    }           

    /// <summary>
    /// Represents a WPF Account ListBoxItem control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiListBoxItem : ListBoxItem, IStiAccountV2Control
    {
        public StiListBoxItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            
            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #region IStiControl
        public virtual StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiListBoxItem;
        }
        #endregion
    }
}
