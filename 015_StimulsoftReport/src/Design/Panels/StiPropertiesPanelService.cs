/*
 * Builds the docked properties panel: a property grid filling the panel under a combo box that
 * lists the report first, then every component not hidden from the report tree. Init creates both
 * controls and subscribes to grid and designer events. Designer refresh and selection events push
 * state into the panel, and combo and grid selection push it back to the designer.
 * RefreshComponent rebuilds the lookup table and the combo items together, and the combo handler
 * maps an index back to a component by skipping hidden components the same way. Lock flags stop
 * these two-way updates from feeding back into each other.
 */
namespace Stimulsoft.Report.Design.Panels
{
	#region Using
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report;
	using Stimulsoft.Report.CodeDom;
	using Stimulsoft.Base;
	using Stimulsoft.Base.Design;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Base.Services;
	#endregion

	[StiServiceBitmap(typeof(StiPropertiesPanelService), "Stimulsoft.Report.Design.Bmp.Panels.Properties.bmp")]
	public class StiPropertiesPanelService : StiPanelService
	{
		#region Events
		#endregion

		#region Fields
		/// <summary>
		/// Set while the selection is changed in code, so the combo handler ignores that change
		/// instead of selecting again in the designer.
		/// </summary>
		private bool lockComponent = false;
		/// <summary>
		/// Set during a rebuild, so a nested RefreshComponent call returns without clearing the
		/// list it is filling.
		/// </summary>
		private bool lockRefresh = false;

		/// <summary>
		/// Maps each display string from GetName to its report or component. Two objects with the
		/// same display string share one key, and the later one wins.
		/// </summary>
		private Hashtable components;
		private StiPropertyGrid propertyGrid;
		private ComboBox cbComponents;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the name of the service.
		/// </summary>
		/// <value>The name of the service.</value>
		public override string ServiceName
		{
			get
			{
				return StiLocalization.Get("Panels","Properties");
			}
		}

		/// <summary>
		/// Gets dock style.
		/// </summary>
		/// <value>The dock style.</value>
		public override DockStyle DockStyle
		{
			get
			{
				return DockStyle.Right;
			}
		}

		/// <summary>
		/// Gets the shortcut.
		/// </summary>
		/// <value>The shortcut.</value>
		public override Shortcut Shortcut
		{
			get
			{
				return Shortcut.F4;
			}
		}

		/// <summary>
		/// Gets or sets property sort.
		/// </summary>
		/// <value>The property sort.</value>
		public PropertySort PropertySort
		{
			get
			{
				return this.propertyGrid.PropertySort;
			}
			set
			{
				this.propertyGrid.PropertySort = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gets name for designer.
		/// </summary>
		private string GetName(object value)
		{
			// Example: a component named Text1 whose LocalizedName is Text gives "Text1 : Text".
			// An object that is neither a component nor a report gives " : ".
			string name = string.Empty;
			string local = string.Empty;

			StiComponent comp = value as StiComponent;
			if(comp != null)
			{
				name = comp.Name;
				local = comp.LocalizedName;
			}
		    
			StiReport report = value as StiReport;
			if(report != null)
			{
				name = report.ReportName;
				local = StiLocalization.Get("Components","StiReport");
			}
		    
			return name + " : " + local;
		}

		/// <summary>
		/// On comp select in list
		/// </summary>
		private void cbComponent_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Exceptions are swallowed so that a failed selection does not escape the combo event.
			try
			{
				if(!this.lockComponent)
				{
					// Index 0 is always the report itself. Other indexes count the components in
					// ComponentsOnReport that are not hidden from the report tree.
					this.propertyGrid.SelectedObject = this.components[this.cbComponents.SelectedText];
				    
					// Held while the designer selection changes, so an index set on the combo
					// during the refresh below does not re-enter this handler.
					this.lockComponent = true;
					if(this.cbComponents.SelectedIndex == 0)
					{
						//Выбираем основную сборку - Report
						this.Report.ResetSelection();
						this.Report.Select();

						this.propertyGrid.SelectedObject = this.Report;
						this.Designer.Refresh();
					}
					else
					{
						// Subtract one to skip the report entry at index 0, then skip components
						// hidden from the report tree as the list does. The null check keeps an
						// out-of-date list from selecting past the end.
						int index = this.cbComponents.SelectedIndex - 1;
						// Example: with components A, hidden H, B and C, the combo holds report,
						// A, B, C. Choosing index 3 starts the count at 2; A and B bring it to 0,
						// H is skipped, and C is selected.
						StiComponent selected = null;
						foreach(StiComponent item in this.Designer.ComponentsOnReport)
						{
							if(item is IStiHideFromReportTree) continue;
							if(index == 0)
							{
								selected = item;
								break;
							}
							index--;
						}
						
						if(selected != null)
						{	
							StiComponent comp = selected;
							this.Report.ResetSelection();
							comp.Select();

							this.propertyGrid.SelectedObject = comp;

							// Switches to the component's page when it is not the current one, so
							// the selection becomes visible.
							if(comp.Page != this.Report.GetCurrentPage())this.Designer.SelectTabPage(comp.Page);
						}
						this.Designer.Refresh();
					}
					this.lockComponent = false;
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Обновить компоненты
		/// </summary>
		public void RefreshComponent()
		{
			// Without a report or a component list, nothing is rebuilt; the controls are then
			// enabled only if a report exists.
			if ((this.Report != null) && (this.Designer.ComponentsOnReport != null))
			{
				try
				{
					if(!this.lockRefresh)
					{
						// A fresh table on each rebuild, so entries for deleted or renamed
						// components do not linger.
						this.components = new Hashtable();
					    
						this.lockRefresh = true;
						int index = 0;
						// -1 means nothing is selected yet. The report wins when it is selected;
						// otherwise the first selected component in list order wins.
						int selectedIndex = -1;
					    
						this.cbComponents.Items.Clear();

						this.components[this.GetName(this.Designer.Report)] = this.Designer.Report;
						this.cbComponents.Items.Add(this.GetName(this.Designer.Report));
					    
						if(this.Report.IsSelected)
						{
							selectedIndex = index;
						}
						index ++;
						
						foreach(StiComponent comp in this.Designer.ComponentsOnReport)
						{
                            // Components hidden from the report tree are skipped; the selection
                            // handler skips them the same way when it maps an index back.
                            if (!(comp is IStiHideFromReportTree))
                            {
                                if (comp.IsSelected)
                                {
                                    // Only the first selected component sets the index, so with
                                    // several selected the combo shows the earliest one.
                                    if (selectedIndex == -1)
                                    {
                                        selectedIndex = index;
                                    }
                                }
                                this.components[this.GetName(comp)] = comp;
                                this.cbComponents.Items.Add(this.GetName(comp));
                                index++;
                            }
						}

						// When nothing is selected, the combo falls back to the report entry.
						if(selectedIndex == -1) selectedIndex = 0;

						// Locked so that setting the index here does not make the combo handler
						// change the designer's selection.
						this.lockComponent = true;
						this.cbComponents.SelectedIndex = selectedIndex;
						this.lockComponent = false;

						this.cbComponents.Invalidate();
						this.lockRefresh = false;
					}
				}
				catch
				{
				}

				// The controls are re-enabled even when the rebuild threw an exception or was
				// skipped by the lock.
				this.cbComponents.Enabled = true;
				this.propertyGrid.Enabled = true;
			}
			else
			{
				this.cbComponents.Enabled = this.propertyGrid.Enabled = (this.Report != null);
			}
		}


		private bool refreshLock = false;
		private bool propertyValueChangedLock = false;

		//Изменение объекта в дереве редактора
		private void OnRefreshDesigner(object sender, System.EventArgs e)
		{
			// The combo is usable only while a tab before the code page is shown, and never
			// without a report or in page-designer mode. The list is rebuilt only when the combo
			// is usable.
			this.cbComponents.Enabled = this.Designer.TabControl.SelectedIndex < this.Designer.PageCodeIndex;

			if ((this.Report == null)||
				(this.Designer.Report.IsPageDesigner))
			{
				this.cbComponents.Enabled = false;
			}
		    
			if(this.cbComponents.Enabled)
				this.RefreshComponent();
		    
			// Re-read on every refresh, so a change to the description option applies without
			// rebuilding the panel.
			this.propertyGrid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;
		}

		//Выбор объекта в редакторе		
		private void OnSelectedObjectsChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Skipped while refreshLock is set, that is, while this panel is itself pushing
				// the grid selection to the designer; otherwise the grid would be reset with its
				// own selection.
				if(!this.refreshLock && this.propertyGrid != null && Designer != null)
				{	
					bool enabled = true;
					// The grid is disabled if any selected component is not allowed to change.
					// Selected objects that are not components do not affect this.
					foreach(object obj in this.Designer.SelectedObjects)
					{
						StiComponent comp = obj as StiComponent;
						if(comp != null)
						{
							if(!StiRestrictionsHelper.IsAllowChange(comp)) 
								enabled = false;
						}
					}

					// The scroll offset is saved and restored so the grid keeps its scroll
					// position across the new selection.
					int offset = this.propertyGrid.ScrollOffset;
					this.propertyGrid.SelectedObjects = this.Designer.SelectedObjects;
					this.propertyGrid.ScrollOffset = offset;
					
					if(this.propertyGrid.Enabled != enabled)this.propertyGrid.Enabled = enabled;
				}
			}
			catch
			{
			}
		}

		
		/// <summary>
		/// Обработчик на вход в PropertyGrid для создания UndoRedo
		/// </summary>
		private void OnPropertyGrid_Enter(object sender, EventArgs e)
		{
			// A snapshot for undo is taken when focus enters the grid, before any value is edited.
			// The value-changed handler later pushes it and takes the next one.
			if(this.Report != null)
			{
				this.Designer.CreateUndoRedoProperty();
			}
		}			
		

		/// <summary>
		/// Обработчик на изменение значения в PropertyGrid
		/// </summary>
		private void OnPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (!this.propertyValueChangedLock)
			{
				// The pending snapshot is named after the changed property's label and pushed only
				// when undo is enabled with a positive limit. A new edit clears the redo stack.
				if((Designer.UndoRedo.UndoLimit > 0) && Designer.UndoRedo.ServiceEnabled)
				{
					//Label - Desctiption
					this.Designer.UndoRedoProperty.Name = string.Format(StiLocalization.Get("FormDesigner","PropertyChange"),e.ChangedItem.Label);
					if(this.Designer.UndoRedo != null )this.Designer.UndoRedo.UndoStack.Push(this.Designer.UndoRedoProperty);
					if(this.Designer.UndoRedo != null )this.Designer.UndoRedo.RedoStack.Clear();
				}

				Designer.Report.IsModified = true;
								
				// A new snapshot is taken after every change, so the next edit in the grid gets
				// its own undo point.
				this.Designer.CreateUndoRedoProperty();

				// A change to any of these four properties rebuilds the designer's report view
				// through the builder.
				if((e.ChangedItem.PropertyDescriptor.Name == "SegmentPerWidth") ||
					(e.ChangedItem.PropertyDescriptor.Name == "SegmentPerHeight") ||
					(e.ChangedItem.PropertyDescriptor.Name == "LargeHeight") ||
					(e.ChangedItem.PropertyDescriptor.Name == "LargeHeightFactor"))
				{
					this.Designer.Builder.BuildReport();
				}
																

				if((e.ChangedItem.PropertyDescriptor.Name == "Name") ||
					(e.ChangedItem.PropertyDescriptor.Name == "ReportName"))
				{
					//Change in script
					string newName = (string)e.ChangedItem.Value;
					// Renaming the report itself also renames its class in the script. The name is
					// first corrected to a valid identifier and the script updated; the old name
					// is then replaced where it follows the language's class keyword and where it
					// follows "public". Component renames do not touch the script here.
					if (this.propertyGrid.SelectedObject == this.Report)
					{
						newName = StiNameValidator.CorrectName(newName);
						string className = ((StiCodeGenerator)this.Report.Language.GetProvider().CreateGenerator()).GetClassKeyword();

						Designer.Report.ScriptUpdate();
						Designer.Report.Script = StiLexer.ReplaceWithPrefix(Designer.Report.Script, className, (string)e.OldValue, newName);
						Designer.Report.Script = StiLexer.ReplaceWithPrefix(Designer.Report.Script, "public", (string)e.OldValue, newName);
					}
				}
				else if(e.ChangedItem.PropertyDescriptor.Name == "ScriptLanguage")
					Designer.CodeEditor.Init(Report, StiCodeEditorMode.EditorReportCode);

				if (((this.propertyGrid.SelectedObject is StiReport)||(this.propertyGrid.SelectedObject is StiComponent))) 
					Designer.Refresh();
			}
            // The text alias cache is cleared after every change, even when the lock skipped the
            // rest.
            this.Report.Designer.TextAliasesHash.Clear();			
		}

		private void OnPropertyGrid_SelectedObjectsChanged(object s, EventArgs e)
		{
			try
			{
				// The lock makes OnSelectedObjectsChanged ignore the event raised below, so the
				// grid is not reset with the selection it just produced.
				this.refreshLock = true;
				Designer.SelectedObjects = this.propertyGrid.SelectedObjects;
				Designer.InvokeSelectedObjectsChanged();
				this.refreshLock = false;
			}
			catch
			{
			}
		}


		/// <summary>
		/// Returns the panel which displays properties.
		/// </summary>
		public static StiPropertiesPanelService GetService()
		{
			return GetService(null);
		}


		/// <summary>
		/// Returns the panel which displays properties.
		/// </summary>
		public static StiPropertiesPanelService GetService(StiDesigner designer)
		{
			// Searches the given designer's services, or the global configuration when no designer
			// is given. Returns the first panel whose exact type is this class, so subclasses do
			// not match; returns null when there is none.
			StiServiceContainer services = null;

			if (designer != null)services = designer.Services.GetServices(typeof(StiPanelService), false);
			else services = StiConfig.Services.GetServices(typeof(StiPanelService), false);

			foreach ( StiPanelService service in services )
			{
				if (service.GetType() == typeof(StiPropertiesPanelService)) 
					return service as StiPropertiesPanelService;
			}
			return null;
		}


		/// <summary>
		/// Localizes a control's resources to the specified culture.
		/// </summary>
		public override void Localize()
		{
			base.Localize();
			// Clearing and restoring the selection makes the grid rebuild its rows in the new
			// language.
			object[] selectedObjects = this.propertyGrid.SelectedObjects;
			this.propertyGrid.SelectedObjects = null;
			this.propertyGrid.SelectedObjects = selectedObjects;
			
			if(this.cbComponents.Enabled)this.RefreshComponent();
		}


		/// <summary>
		/// Initializes the service with the specified designer.
		/// </summary>
		/// <param name="designer"></param>
		public override void Init(StiDesigner designer)
		{
			base.Init (designer);

			this.propertyGrid = new StiReportPropertyGrid();
			this.propertyGrid.CommandsVisibleIfAvailable = true;
			this.propertyGrid.Font = new Font("Arial", 8);
			
			this.propertyGrid.LargeButtons = false;
			this.propertyGrid.Dock = DockStyle.Fill;

			this.propertyGrid.SetStandardPropertyTabs();

			// Grid handlers manage undo and push the selection to the designer; designer handlers
			// bring refreshes and selection into the panel.
			this.propertyGrid.Enter += new EventHandler(OnPropertyGrid_Enter);
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(OnPropertyGrid_PropertyValueChanged);
			this.propertyGrid.SelectedObjectsChanged += new EventHandler(OnPropertyGrid_SelectedObjectsChanged);
			Designer.RefreshDesigner += new EventHandler(OnRefreshDesigner);
			Designer.SelectedObjectsChanged += new EventHandler(OnSelectedObjectsChanged);
			
			// The panel image is loaded only outside the web and under full trust.
			if(!StiConfig.IsWeb && StiOptions.Engine.FullTrust)
				this.DockingControl.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report",
					"Stimulsoft.Report.Design.Bmp.Panels.Properties.bmp");

			this.cbComponents = new ComboBox();
			this.cbComponents.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbComponents.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbComponents.ItemHeight = 18;
			this.cbComponents.MaxDropDownItems = 20;
			this.cbComponents.SelectedIndexChanged += new System.EventHandler(this.cbComponent_SelectedIndexChanged);
			this.cbComponents.Font = new System.Drawing.Font("Arial", 8);

			// Order matters for docking: with the grid added first, the top-docked combo keeps its
			// strip and the grid fills only what remains.
			this.DockingControl.Controls.Add(this.propertyGrid);
			this.DockingControl.Controls.Add(this.cbComponents);
		}


		/// <summary>
		/// Disposes resources of this service.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			
			if (this.propertyGrid != null)
			{
				// The locks are set before the grid is dropped, so any late selection or
				// value-change event skips the grid work.
				this.refreshLock = true;
				this.propertyValueChangedLock = true;
				this.propertyGrid = null;
			}

			DisposeComponent(this.cbComponents);
			this.cbComponents = null;
			
			if (this.components != null)
			{
				this.components.Clear();
				this.components  = null;
			}
		}
		#endregion
	}
}
