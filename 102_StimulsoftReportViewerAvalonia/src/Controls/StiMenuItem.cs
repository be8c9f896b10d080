/*
 * Menu item with an optional check mark. IsCheckable lets a click toggle the item, and IsChecked
 * drives the visibility of a border in the template. The template parts are looked up when the
 * template is applied, and the border is kept so that later IsChecked changes can show or hide it.
 * The constructor requests the control theme by ID.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Stimulsoft.Report.Viewer.Avalonia.Controls.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Controls
{
	[PseudoClasses(
		":separator",
		":icon",
		":open",
		":pressed",
		":selected",
		":checked")]
	public sealed class StiMenuItem : MenuItem, IStiAvaloniaControl
	{
		#region Fields
		public static readonly StyledProperty<bool> IsCheckedProperty =
			AvaloniaProperty.Register<StiMenuItem, bool>(nameof(IsChecked), false);
		
		public static readonly StyledProperty<bool> IsCheckableProperty =
			AvaloniaProperty.Register<StiMenuItem, bool>(nameof(IsCheckable), false);

		private Border? rectChecked;

		/// <summary>
		/// Registers a handler for the whole class, so every instance reacts to IsChecked changes,
		/// whether they come from a click, from code or from a binding.
		/// </summary>
		static StiMenuItem()
		{
			IsCheckedProperty.OverrideDefaultValue<MenuItem>(false);
			IsCheckableProperty.OverrideDefaultValue<MenuItem>(false);
			
			IsCheckedProperty.Changed.AddClassHandler<StiMenuItem>((x, e) => x.IsCheckedChanged(e));	
		}
		#endregion
		
		#region IStiAvaloniaControl
		public StiMenuItem()
		{
			StiAvaloniaThemeHelper.LoadControlTheme(this);
		}
		
		public StiAvaloniaControlID GetID()
		{
			return StiAvaloniaControlID.StiMenuItem;
		}
		#endregion
		
		#region Properties
		public bool IsChecked
		{
			get => GetValue(IsCheckedProperty);
			set => SetValue(IsCheckedProperty, value);
		}

		public bool IsCheckable
		{
			get => GetValue(IsCheckableProperty);
			set => SetValue(IsCheckableProperty, value);
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// The base click handling runs first. A checkable item then flips its state, which raises
		/// IsCheckedChanged.
		/// </summary>
		protected override void OnClick(RoutedEventArgs e)
		{
			base.OnClick(e);

			if (IsCheckable)
			{
				IsChecked = !IsChecked;
			}
		}

		private void IsCheckedChanged(AvaloniaPropertyChangedEventArgs e)
		{
			// Items that are not checkable ignore state changes, so the border keeps whatever
			// visibility it already has.
			if (!IsCheckable)
				return;

			// Stays null until the template is applied, and OnApplyTemplate then syncs the
			// border's visibility itself.
			if (rectChecked != null)
			{
				rectChecked.IsVisible = IsChecked;
			}
		}
		
		protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
		{
			base.OnApplyTemplate(e);

			var areaChecked = e.NameScope.Find<Grid>("PART_AreaChecked");
			// This code shows the check area only when IsCheckable is already true at the moment
			// the template is applied.
			if (areaChecked != null && IsCheckable)
			{
				areaChecked.IsVisible = true;
			}

			rectChecked = e.NameScope.Find<Border>("PART_RectChecked");
			if (rectChecked != null)
			{
				rectChecked.IsVisible = IsChecked;
			}
		}
		#endregion
	}
}
