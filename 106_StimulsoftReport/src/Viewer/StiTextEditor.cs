/*
 * Lets the user edit rendered report text directly in the preview. Open walks every rendered page
 * and collects the editable components. CreateEditor then lays a text or RTF box over the
 * component at Index. Tab and Shift+Tab call DestroyEditor, which writes the typed value back into
 * Components[Index] and re-renders that page, then move Index with wraparound and create the next
 * editor. Because the write-back reads Index, DestroyEditor must run before Index changes. Close
 * saves the last edit and hides the highlights on every rendered page.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using Keys = System.Windows.Input.Key;
using Keyboard = System.Windows.Input.Keyboard;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
	internal class StiTextEditor
	{
		/// <summary>
		/// Editable components other than check boxes, in page order. Index points into this list,
		/// and Tab navigation cycles through it.
		/// </summary>
		public StiComponentsCollection Components = new StiComponentsCollection();
		/// <summary>
		/// Holds every editable component, check boxes included, as Open adds them.
		/// </summary>
		public StiComponentsCollection AllComponents = new StiComponentsCollection();
		/// <summary>
		/// Position in Components of the component currently being edited.
		/// </summary>
		public int Index;
		public IStiEditorControl Editor;
		private StiWpfViewerControl viewerControl;

		/// <summary>
		/// Gets a current component.
		/// </summary>
		public StiComponent Component
		{
			get
			{
				// Returns null when Index is past the end, for example when the list is empty.
				// Next, Prev and First dereference this without a check, so they need a non-empty
				// list.
				if (Components.Count > Index) return Components[Index];
				return null;
			}
		}

		#region Methods
		/// <summary>
		/// Goes to next editable component.
		/// </summary>
		public void Next()
		{
			// Clears the old highlight before moving, so that only one component shows the Editor
			// highlight.
			Component.HighlightState = StiHighlightState.None;
			Index ++;
			// Wraps forward. With Count 3, Index goes from 2 to 3 and then back to 0.
			if (Index >= Components.Count) Index = 0;
			Component.HighlightState = StiHighlightState.Editor;
			viewerControl.UpdateHighlightsPlacement();
		}

		/// <summary>
		/// Goes to previos editable component.
		/// </summary>
		public void Prev()
		{
			Component.HighlightState = StiHighlightState.None;
			Index --;
			// Wraps backward. From Index 0 it becomes -1 and then Count - 1.
			if (Index < 0) Index = Components.Count - 1;
			Component.HighlightState = StiHighlightState.Editor;
			viewerControl.UpdateHighlightsPlacement();
		}

		public void First()
		{
			// Does not clear any earlier highlight, because Open has already set every editable
			// component to None.
			Index = 0;
			Component.HighlightState = StiHighlightState.Editor;
			viewerControl.UpdateHighlightsPlacement();
		}

		/// <summary>
		/// Scrolls display to current editor.
		/// </summary>
		public void ScrollToCurEditor()
		{
			// Scrolls only when the global option allows it, using the editor's current Left, Top,
			// Width and Height.
			if (Editor != null && StiOptions.Viewer.Windows.ScrollToEditableComponent)
			{
				viewerControl.ScrollToRect(new Rect(Editor.Left, Editor.Top, Editor.Width, Editor.Height));
			}
		}

		public void DestroyEditor()
		{
			if (Editor != null)
			{
				// With an out-of-range Index, saving is skipped, but the control is still closed
				// and removed below.
				if (Components != null && Index >= 0 && Index < Components.Count)
				{
                    StiOptions.Engine.GlobalEvents.InvokeEndEditingInPreview(Components[Index], EventArgs.Empty);

					// A rich editor saves its content as RTF into the StiRichText. A plain editor
					// writes into the component's Text.Value through IStiText.
					if (Editor is RichTextBox)
					{
						((StiRichText)Components[Index]).RtfText = Wpf.StiRtfHelper.GetRtf((RichTextBox)Editor);
					}
					else
					{
						((IStiText)Component).Text.Value = ((StiEditorTextBox)Editor).Text;
					}

					// Re-renders the component's page and its thumbnail so that the saved text
					// appears.
					int pageIndex = viewerControl.CurrentReport.RenderedPages.IndexOf(Component.Page);
					viewerControl.RerenderPageContent(pageIndex);
					viewerControl.RerenderThumbnailPageContent(pageIndex);
				}

				// The close event fires while the control is still in the view.
				viewerControl.InvokeTextEditorClose(Editor as Control);
				viewerControl.view.RemoveControl(Editor);
				// Clearing Editor turns a repeated DestroyEditor into a no-op and makes
				// ScrollToCurEditor do nothing.
				Editor = null;
			}
		}

		/// <summary>
		/// Create editor for current editable component.
		/// </summary>
		public void CreateEditor()
		{
			// Throws if the list is empty, so callers need at least one editable text field.
			StiComponent comp = Components[Index];

			if (comp != null)
			{
                // The start-editing event fires before the editor control is built.
                StiOptions.Engine.GlobalEvents.InvokeStartEditingInPreview(comp, EventArgs.Empty);

				//Check for comp type and create proper editor.
				if (comp is StiRichText)
					Editor = new StiEditorRichTextBox();
				else
					Editor = new StiEditorTextBox();

				if (Editor is StiEditorTextBox)
				{
					StiEditorTextBox textBoxEditor = Editor as StiEditorTextBox;

					#region Set text editor's properties
					//Alignment.
					if (comp is IStiHorAlignment)
					{
						switch (((IStiHorAlignment)comp).HorAlignment)
						{
							case Stimulsoft.Base.Drawing.StiHorAlignment.Left:
								textBoxEditor.TextAlignment = System.Windows.TextAlignment.Left;
								break;

							case Stimulsoft.Base.Drawing.StiHorAlignment.Center:
								textBoxEditor.TextAlignment = System.Windows.TextAlignment.Center;
								break;

							case Stimulsoft.Base.Drawing.StiHorAlignment.Right:
								textBoxEditor.TextAlignment = System.Windows.TextAlignment.Right;
								break;
						}
					}
					// This is checked after IStiHorAlignment, so a component implementing both
					// gets this alignment. Width maps to Justify.
					if (comp is IStiTextHorAlignment)
					{
						switch (((IStiTextHorAlignment)comp).HorAlignment)
						{
							case Stimulsoft.Base.Drawing.StiTextHorAlignment.Left:
								textBoxEditor.TextAlignment = System.Windows.TextAlignment.Left;
								break;

							case Stimulsoft.Base.Drawing.StiTextHorAlignment.Center:
								textBoxEditor.TextAlignment = System.Windows.TextAlignment.Center;
								break;

							case Stimulsoft.Base.Drawing.StiTextHorAlignment.Right:
								textBoxEditor.TextAlignment = System.Windows.TextAlignment.Right;
								break;

							case Stimulsoft.Base.Drawing.StiTextHorAlignment.Width:
								textBoxEditor.TextAlignment = System.Windows.TextAlignment.Justify;
								break;
						}
					}

					textBoxEditor.KeyDown += new KeyEventHandler(textBox_KeyDown);
					textBoxEditor.TextChanged += new TextChangedEventHandler(textBox_TextChanged);

					//Back color(StiText);
					if (comp is IStiBrush)
					{
						System.Windows.Media.Color backColor = Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(Stimulsoft.Base.Drawing.StiBrush.ToColor(((IStiBrush)comp).Brush));
						// Forces full alpha so the editor stays opaque and hides the rendered text
						// underneath, even when the component's brush is transparent.
						backColor.A = 255;
						textBoxEditor.Background = new SolidColorBrush(backColor);
					}
					else
					{
						textBoxEditor.Background = new SolidColorBrush(Colors.White);
					}

					//Fore color(StiText);
					if (comp is IStiTextBrush)
					{
						textBoxEditor.Foreground = Wpf.StiBrushHelper.BrushToWpfBrush(((IStiTextBrush)comp).TextBrush);
					}
					else
					{
						textBoxEditor.Foreground = new SolidColorBrush(Colors.Black);
					}

					//Check for StiTextOptions
					if (comp is IStiTextOptions)
					{
						textBoxEditor.TextWrapping = ((IStiTextOptions)comp).TextOptions.WordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
					}

					//Font
					if (comp is IStiText)
					{
						// Casts to IStiFont here, and to IStiTextOptions below, assuming every
						// IStiText component implements both.
						var font = ((IStiFont)comp).Font;
						textBoxEditor.FontStyle = font.Italic ? FontStyles.Italic : FontStyles.Normal;
						textBoxEditor.FontWeight = font.Bold ? FontWeights.Bold : FontWeights.Normal;
						textBoxEditor.FontFamily = new FontFamily(font.FontFamily.Name);
						// Converts points to WPF units (1/96 inch) by multiplying by 96/72. For
						// example, 12 pt becomes 16.
						textBoxEditor.FontSize = font.Size * 4 / 3;
						textBoxEditor.TextWrapping = ((IStiTextOptions)comp).TextOptions.WordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
					}

					textBoxEditor.Text = ((IStiText)comp).Text.Value;
					textBoxEditor.AcceptsTab = false;
					textBoxEditor.AcceptsReturn = true;

					#endregion
				}
				else
				{
					StiEditorRichTextBox richTextBoxEditor = Editor as StiEditorRichTextBox;
					richTextBoxEditor.KeyDown += new KeyEventHandler(textBox_KeyDown);
					richTextBoxEditor.TextChanged += new TextChangedEventHandler(textBox_TextChanged);

					#region Set rtf editor's properties
					// The rich editor takes BackColor as it is, without forcing its alpha.
					richTextBoxEditor.Background = new System.Windows.Media.SolidColorBrush(Wpf.StiColorHelper.ColorToWpfColor(((StiRichText)comp).BackColor));

					richTextBoxEditor.RtfText = ((StiRichText)comp).RtfText;
					richTextBoxEditor.AcceptsTab = false;
					richTextBoxEditor.AcceptsReturn = true;
					#endregion
				}

				//Get coordinates of editable for editor control.
				Rect r = viewerControl.GetComponentRect(comp);

				// AddControl registers the editor's name and transforms in the view, and
				// RemoveControl in DestroyEditor unregisters them.
				viewerControl.view.AddControl(Editor);

				(Editor as Control).Opacity = 0;
				(Editor as Control).Loaded += (sender, e) => Editor.Focus();
				// Focus is deferred to Loaded because the control cannot take focus before it is
				// in the visual tree.
				Editor.Left = r.X;
				Editor.Top = r.Y;
				// The editor is sized in hundredths of an inch of the component, and ScaleX and
				// ScaleY stretch it onto the on-screen rect r. For example, a width of 100 drawn
				// across 150 gives ScaleX 1.5.
				Editor.Width = comp.Page.Unit.ConvertToHInches(comp.Width);
				Editor.Height = comp.Page.Unit.ConvertToHInches(comp.Height);
				Editor.ScaleX = r.Width / Editor.Width;
				Editor.ScaleY = r.Height / Editor.Height;

				//Opacity change animation
				Editor.AnimateOpacityTo(1d, TimeSpan.FromSeconds(0.5), TimeSpan.FromSeconds(0));

				ScrollToCurEditor();
				// Sets the viewer's current page to the page that holds the edited component.
				viewerControl.CurrentPrintPage = viewerControl.CurrentReport.RenderedPages.IndexOf(Component.Page);
				viewerControl.InvokeTextEditorOpen(Editor as System.Windows.Controls.Control);
			}
		}

		/// <summary>
		/// Initalizes text editor.
		/// </summary>
		public void Open()
		{
			if (viewerControl.CurrentReport != null)
			{
                // The enable-editor-mode event fires before any component is collected.
                StiOptions.Engine.GlobalEvents.InvokeEnableEditorMode(viewerControl.CurrentReport, EventArgs.Empty);

				//Clear engine component list.
				Index = 0;
				Components.Clear();

				int index = 0;

				//Fill component list.
				foreach (StiPage page in viewerControl.CurrentReport.RenderedPages)
				{
					StiComponentsCollection comps = page.GetComponents();

					foreach (StiComponent comp in comps)
					{
						// Every editable component has its highlight reset. Check boxes go only
						// into AllComponents, so Tab never opens a text editor on them.
						if (comp is IStiEditable && ((IStiEditable)comp).Editable)
						{
							comp.HighlightState = StiHighlightState.None;
							if (!(comp is StiCheckBox))
							{
								Components.Add(comp);
								index++;
							}

							AllComponents.Add(comp);
						}
					}
				}

				//Create editor for first component.
				if (Components.Count > 0)
				{
					// CreateEditor uses Index 0, which was set above, and First then highlights
					// that component.
					CreateEditor();
					First();
				}
				else
				{
					// With nothing to edit, only the highlights are refreshed.
					viewerControl.UpdateHighlightsPlacement();
				}
			}
		}

		/// <summary>
		/// Destroyes text editor and executes cleaning operations.
		/// </summary>
		public void Close()
		{			
			//Destroy editor.
			DestroyEditor();

			//Visible Highlights
			if (viewerControl.CurrentReport != null)
			{
				// Hides the highlight on every component of every rendered page, not only on the
				// editable ones.
				foreach (StiPage page in viewerControl.CurrentReport.RenderedPages)
				{
					StiComponentsCollection comps = page.GetComponents();
					foreach (StiComponent comp in comps)
						comp.HighlightState = StiHighlightState.Hide;
				}
				viewerControl.UpdateHighlightsPlacement();
			}
		}

		/// <summary>
		/// Destroy editor, all components and refs.
		/// </summary>
		public void Dispose()
		{			
			// Only drops references here. Saving the text and removing the control happen in
			// DestroyEditor, which Close calls.
			Components = null;
			viewerControl = null;
			Editor = null;
		}
		#endregion

		#region EventHandlers
		#endregion

		#region textBoxEditor_KeyDown

		/// <summary>
		/// This event occurs when key is pressed.
		/// </summary>
		/// <param name="sender">Sender of event.</param>
		/// <param name="e">An object that contains the event data.</param>
		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			//Go to next editable component.
			if (e.Key == Keys.Tab)
			{
				// Destroying first saves the text into the current component before Prev or Next
				// moves Index. A new editor is then built for the new component.
				DestroyEditor();
				if (Keyboard.Modifiers == ModifierKeys.Shift)
				{
					Prev();
				}
				else 
				{ 
					Next();
				}
				CreateEditor();
				e.Handled = true;
			}
			//Close editor.
			if (e.Key == Keys.Escape)
			{
				// Escape hands closing to the viewer, which owns the editor lifecycle.
				viewerControl.CloseEditor();
				e.Handled = true;
			}
			if (e.Key == Keys.Return)
			{
				// Marks Return as handled so the routed event stops here.
				e.Handled = true;
			}
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			// Any text change marks the report as edited. The null check covers calls made after
			// Dispose has cleared viewerControl.
			if (viewerControl != null && viewerControl.CurrentReport != null)
				viewerControl.CurrentReport.IsEditedInViewer = true;
		}
		#endregion

		public StiTextEditor(StiWpfViewerControl viewerControl)
		{
			this.viewerControl = viewerControl;
		}
	}
}
