/*
 * A button that, outside design mode, loads its default theme and exposes Icon, Text, Description
 * and DropDownContent as dependency properties for its template to bind. Once the template is
 * applied, it looks up a toggle-button part named "Button" and marks that part's clicks as
 * handled. A right mouse button release then checks that part. If the template has no such part,
 * both steps are skipped.
 */
#region Usings
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
  [DesignTimeVisible(false)]
  public sealed class DownloadResourceButton : Button, IStiWpfV2Control
  {
    #region Fields
    /// <summary>
    /// Template part found in OnApplyTemplate. It is null until a template is applied, and it stays
    /// null if the part is missing or is not a ToggleButton.
    /// </summary>
    private ToggleButton button;
    #endregion

    #region Dependency Properties
    public static readonly DependencyProperty IconProperty =
      DependencyProperty.Register("Icon", typeof(Image), typeof(DownloadResourceButton));


    public static readonly DependencyProperty TextProperty =
      DependencyProperty.Register("Text", typeof(string), typeof(DownloadResourceButton));


    public static readonly DependencyProperty DescriptionProperty =
     DependencyProperty.Register("Description", typeof(string), typeof(DownloadResourceButton));


    /// <summary>
    /// Typed as object so the template can host any content in the drop-down. It has no default
    /// value.
    /// </summary>
    public static readonly DependencyProperty DropDownContentProperty =
      DependencyProperty.Register("DropDownContent", typeof(object), typeof(DownloadResourceButton),
        new PropertyMetadata());
    #endregion

    #region Methods
    public DownloadResourceButton()
    {
      if (DesignerProperties.GetIsInDesignMode(this))
        return;

      StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
    }


    public StiWpfV2ControlID GetV2ID()
    {
      return StiWpfV2ControlID.DownloadResourceButton;
    }
    #endregion

    #region Properties
    public Image Icon
    {
      get { return (Image)GetValue(IconProperty); }
      set { SetValue(IconProperty, value); }
    }


    public string Text
    {
      get { return (string)GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }


    public string Description
    {
      get { return (string)GetValue(DescriptionProperty); }
      set { SetValue(DescriptionProperty, value); }
    }


    public object DropDownContent
    {
      get { return GetValue(DropDownContentProperty); }
      set { SetValue(DropDownContentProperty, value); }
    }
    #endregion

    #region Events
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      button = GetTemplateChild("Button") as ToggleButton;

      if (button != null)
      {
        // The inner part raises the same routed Click event this Button raises. Marking it handled
        // stops it from bubbling to Click handlers registered higher up.
        this.button.Click += (sender, e) =>
        {
          e.Handled = true;
        };
      }
    }

    protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
    {
      base.OnMouseRightButtonUp(e);

      if (button != null)
      {
        // This sets the state directly rather than raising a click, so the handler above does not
        // run for right-button releases.
        button.IsChecked = true;
      }
    }
    #endregion
  }
}
