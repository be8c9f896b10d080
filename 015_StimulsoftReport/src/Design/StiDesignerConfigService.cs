/*
 * Saves and restores report designer preferences in two stores. The first is the StiSettings
 * key/value store, which holds recent files, property grid options, toolbar locking, the current
 * report's designer info and toolbox placement. The second is a file written by StiSerializing
 * from this object's StiSerializable properties. Most properties hold no state of their own and
 * read or write the live Designer or the static StiOptions, so serializing reads current values
 * and deserializing applies them at once. Save writes settings, rebuilds ToolBars from the live
 * toolbars, then serializes. Load reads settings, deserializes, then places toolbars from ToolBars
 * and loads the docking panel layout.
 */
namespace Stimulsoft.Report.Design
{

    /// <summary>
    /// Describes a class which working with config file of report designer.
    /// </summary>
    public sealed class StiDesignerConfigService : StiDesignerInitService
    {
        #region Fields
        /// <summary>
        /// Holds StiToolbarParam entries, each with a toolbar's location, visibility and service
        /// type. Save refills it just before serializing, deserialization fills it in Load, and
        /// Load then reads it to place the toolbars.
        /// </summary>
        private System.Collections.ArrayList toolBars = new System.Collections.ArrayList();	
        #endregion
        
        #region Properties
        /// <summary>
        /// Gets type of this service.
        /// </summary>
        public override sealed System.Type ServiceType
        {
            get
            {
                // Returns this exact type rather than the base service type, so lookups by service
                // type find this class.
                return typeof(Stimulsoft.Report.Design.StiDesignerConfigService);
            }
        }

        
        /// <summary>
        /// Serialized as a list of StiToolbarParam objects. The setter replaces the list object
        /// itself, so any reference kept to the old list stops tracking this property.
        /// </summary>
        [Stimulsoft.Base.Serializing.StiSerializable(Stimulsoft.Base.Serializing.StiSerializationVisibility.List)]
        public System.Collections.ArrayList ToolBars
        {
            get
            {
                return this.toolBars;
            }
            set
            {
                this.toolBars = value;
            }
        }

        [Stimulsoft.Base.Serializing.StiSerializable]
        public System.Drawing.Size DictionaryDesignerSize
        {
            get
            {
                // There is no backing field. The value saved is whatever the designer holds at
                // save time, and deserializing resizes the designer directly.
                return this.Designer.DictionaryDesignerSize;
            }
            set
            {
                this.Designer.DictionaryDesignerSize = value;
            }
        }

        /// <summary>
        /// Serialized as a nested object. Load may throw the deserialized style away and use a
        /// fresh StiStyle when the report info has UseLastFormat turned off.
        /// </summary>
        [Stimulsoft.Base.Serializing.StiSerializable(Stimulsoft.Base.Serializing.StiSerializationVisibility.Class)]
        public StiStyle CurrentStyle
        {
            get
            {
                return this.Designer.CurrentStyle;
            }
            set
            {
                this.Designer.CurrentStyle = value;
            }
        }

        [Stimulsoft.Base.Serializing.StiSerializable]
        public bool ShowLineNumbersInEditor
        {
            get
            {
                return this.Designer.ShowLineNumbersInEditor;
            }
            set
            {
                this.Designer.ShowLineNumbersInEditor = value;
            }
        }

        [Stimulsoft.Base.Serializing.StiSerializable]
        public bool AutoSort
        {
            get
            {
                // Stored in the file under the name AutoSort, but it maps to the designer's
                // AutoSortDictionaryItems flag.
                return this.Designer.AutoSortDictionaryItems;
            }
            set
            {
                this.Designer.AutoSortDictionaryItems = value;
            }
        }

        /// <summary>
        /// Backed by static StiOptions, so a change affects the whole process and not just this
        /// designer. Save also writes the value to StiSettings. In Load the settings value is
        /// applied first, and the deserialized value then overwrites it when the config file
        /// exists.
        /// </summary>
        [Stimulsoft.Base.Serializing.StiSerializable, Stimulsoft.Base.Localization.StiCategory("Parameters"), System.ComponentModel.TypeConverter(typeof(Stimulsoft.Base.Localization.StiBoolConverter)), System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(false)]
        public bool PropertyGridLocalizable
        {
            get
            {
                return StiOptions.Designer.PropertyGrid.Localizable;
            }
            set
            {
                StiOptions.Designer.PropertyGrid.Localizable = value;
            }
        }

        [System.ComponentModel.DefaultValue(true), Stimulsoft.Base.Localization.StiCategory("Parameters")]
        [Stimulsoft.Base.Serializing.StiSerializable, System.ComponentModel.TypeConverter(typeof(Stimulsoft.Base.Localization.StiBoolConverter)), System.ComponentModel.Browsable(false)]
        public bool PropertyGridShowDescription
        {
            get
            {
                return StiOptions.Designer.PropertyGrid.ShowDescription;
            }
            set
            {
                StiOptions.Designer.PropertyGrid.ShowDescription = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property has no StiSerializable attribute, and neither Save
        /// nor Load stores it by a settings key. It only exposes the static option.
        /// </summary>
        [Stimulsoft.Base.Localization.StiCategory("Parameters"), System.ComponentModel.DefaultValue(true), System.ComponentModel.TypeConverter(typeof(Stimulsoft.Base.Localization.StiBoolConverter)), System.ComponentModel.Browsable(false)]
        public bool CodeTabVisible
        {
            get
            {
                return StiOptions.Designer.CodeTabVisible;
            }
            set
            {
                StiOptions.Designer.CodeTabVisible = value;
            }
        }

        /// <summary>
        /// Like CodeTabVisible, this property has no StiSerializable attribute and no settings key.
        /// It only exposes the static option.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(true), Stimulsoft.Base.Localization.StiCategory("Parameters"), System.ComponentModel.TypeConverter(typeof(Stimulsoft.Base.Localization.StiBoolConverter))]
        public bool PreviewReportVisible
        {
            get
            {
                return StiOptions.Designer.PreviewReportVisible;
            }
            set
            {
                StiOptions.Designer.PreviewReportVisible = value;
            }
        }

        [Stimulsoft.Base.Serializing.StiSerializable]
        public bool LockDockingVisible
        {
            get
            {
                // Serialized under the name LockDockingVisible, but it maps to the docking
                // manager's LockDockingPanels flag. Load forces it to true afterwards for a
                // StiDesignerControl.
                return this.Designer.DockingManager.LockDockingPanels;
            }
            set
            {
                this.Designer.DockingManager.LockDockingPanels = value;
            }
        }
        
        public System.Windows.Forms.PropertySort PropertySort
        {
            get
            {
                // Scans the registered panel services and reads the sort mode of the first one
                // that is a StiPropertiesPanelService.
                foreach (Stimulsoft.Report.Design.Panels.StiPanelService panelService in this.Designer.Services.GetServices(typeof(Stimulsoft.Report.Design.Panels.StiPanelService)))
                {
                    Stimulsoft.Report.Design.Panels.StiPropertiesPanelService propertiesPanelService = panelService as Stimulsoft.Report.Design.Panels.StiPropertiesPanelService;
                    if (propertiesPanelService != null)return propertiesPanelService.PropertySort;
                }                

                // Used when no properties panel is registered. Save then stores this value under
                // PropertyGridSort.
                return System.Windows.Forms.PropertySort.CategorizedAlphabetical;
            }
            set
            {
                // Only the first properties panel found gets the value, because the loop returns
                // right after setting it. If no such panel exists, the assigned value is dropped.
                foreach (Stimulsoft.Report.Design.Panels.StiPanelService panelService in this.Designer.Services.GetServices(typeof(Stimulsoft.Report.Design.Panels.StiPanelService)))
                {
                    Stimulsoft.Report.Design.Panels.StiPropertiesPanelService propertiesPanelService = panelService as Stimulsoft.Report.Design.Panels.StiPropertiesPanelService;
                    if (propertiesPanelService != null)
                    {
                        propertiesPanelService.PropertySort = value;
                        return;
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes all preferences. The single catch swallows every exception, so a failure partway
        /// leaves the earlier steps done. For example, if the config file cannot be opened, the
        /// settings written before StiSettings.Save remain, while the toolbar and docking layouts
        /// are not written.
        /// </summary>
        public void Save()
        {
            try
            {
                // Reads the existing settings store first, so the Set calls below change the
                // loaded values before StiSettings.Save writes them back.
                StiSettings.Load();

                #region Recent Files
                // Keys are numbered from zero without gaps, as RecentFile0, RecentFile1 and so on.
                // Load reads them in order and stops at the first missing index.
                int index = 0;
                foreach (string recentFile in this.Designer.RecentFiles)
                {
                    StiSettings.Set("StiDesigner", "RecentFile" + index.ToString(), recentFile);
                    index++;
                }
                #endregion
                
                // Goes through the PropertySort getter, so CategorizedAlphabetical is stored when
                // no properties panel is registered.
                StiSettings.Set("StiDesigner", "PropertyGridSort", this.PropertySort);
                StiSettings.Set("StiDesigner", "PropertyGridShowDescription", StiOptions.Designer.PropertyGrid.ShowDescription);
                StiSettings.Set("StiDesigner", "PropertyGridLocalizable", StiOptions.Designer.PropertyGrid.Localizable);

                StiSettings.Set("StiDesigner", "LockToolbars", this.Designer.LockToolbars);

                #region Save Info
                // Report-level options are skipped entirely when no report is open.
                StiDesignerInfo info = this.Report != null ? this.Designer.Report.Info : null;
                if (info != null)
                {
                    StiSettings.Set("StiDesigner", "AlignToGrid", info.AlignToGrid);
                    StiSettings.Set("StiDesigner", "ShowGrid", info.ShowGrid);
                    StiSettings.Set("StiDesigner", "ShowHeaders", info.ShowHeaders);
                    StiSettings.Set("StiDesigner", "ShowOrder", info.ShowOrder);
                    StiSettings.Set("StiDesigner", "ShowRulers", info.ShowRulers);
                    StiSettings.Set("StiDesigner", "RunDesignerAfterInsert", info.RunDesignerAfterInsert);
                    StiSettings.Set("StiDesigner", "UseLastFormat", info.UseLastFormat);
                    StiSettings.Set("StiDesigner", "AutoSaveReportToReportClass", info.AutoSaveReportToReportClass);
                    StiSettings.Set("StiDesigner", "ShowDimensionLines", info.ShowDimensionLines);
                    StiSettings.Set("StiDesigner", "GenerateLocalizedName", info.GenerateLocalizedName);
                    StiSettings.Set("StiDesigner", "GridSizeCentimetres", info.GridSizeCentimetres);
                    StiSettings.Set("StiDesigner", "GridSizeMillimeters", info.GridSizeMillimeters);
                    StiSettings.Set("StiDesigner", "GridSizeInch", info.GridSizeInch);
                    StiSettings.Set("StiDesigner", "GridSizeHundredthsOfInch", info.GridSizeHundredthsOfInch);
                    StiSettings.Set("StiDesigner", "GridSizePixels", info.GridSizePixels);
                    StiSettings.Set("StiDesigner", "FillBands", info.FillBands);
                    StiSettings.Set("StiDesigner", "FillCrossBands", info.FillCrossBands);
                    StiSettings.Set("StiDesigner", "FillContainer", info.FillContainer);
                    StiSettings.Set("StiDesigner", "FillComponent", info.FillComponent);
                    StiSettings.Set("StiDesigner", "UseComponentColor", info.UseComponentColor);
                    StiSettings.Set("StiDesigner", "QuickInfoOverlay", info.QuickInfoOverlay);
                    StiSettings.Set("StiDesigner", "DrawMarkersWhenMoving", info.DrawMarkersWhenMoving);
                    // Enum-valued options such as this one and the following GridMode,
                    // QuickInfoType and ViewMode are stored through the untyped Set. Load casts
                    // the result of Get back to each enum type.
                    StiSettings.Set("StiDesigner", "MarkersStyle", info.MarkersStyle);
                    StiSettings.Set("StiDesigner", "GridMode", info.GridMode);
                    StiSettings.Set("StiDesigner", "QuickInfoType", info.QuickInfoType);
                    StiSettings.Set("StiDesigner", "DrawEventMarkers", info.DrawEventMarkers);
                    StiSettings.Set("StiDesigner", "Zoom", info.Zoom);
                    StiSettings.Set("StiDesigner", "ViewMode", info.ViewMode);
                }
                #endregion

                #region ToolBox
                // Each registered component's PlaceOnToolbox flag is stored in the Toolbox
                // section, keyed by the component's full type name, which Load uses to look it up.
                foreach (Stimulsoft.Report.Components.StiComponent component in StiConfig.Services.GetServices(typeof(Stimulsoft.Report.Components.StiComponent)))
                {
                    StiSettings.Set("Toolbox", component.GetType().ToString(), component.PlaceOnToolbox);
                }
                #endregion

                // Settings are written before the file steps, so a failure below does not lose
                // them.
                StiSettings.Save();

                #region Write To File Using Xml Serialize
                // This static flag suppresses only the serialized config file. The docking layout
                // has its own flag below.
                if (!StiDesigner.DontSaveDesignerConfig)
                {
                    string pathToConfig = StiPath.GetPath(StiDesigner.GetDefaultDesignerConfigPath());
                    Stimulsoft.Base.StiFileUtils.ProcessReadOnly(pathToConfig);

                    // FileMode.Create makes a new file or truncates an existing one, so the whole
                    // config is rewritten each time.
                    System.IO.FileStream stream = new System.IO.FileStream(
                        pathToConfig,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.Write);

                    Stimulsoft.Base.Services.StiService[] serviceTools = 
                        Stimulsoft.Report.Design.Toolbars.StiToolbarService.GetToolbarServices(this.Designer);
                    // Refilled from the live toolbars right before serialization, so the file
                    // records their current positions and visibility. Services whose ToolBar is
                    // null are left out, and Load later places them as unmatched toolbars.
                    this.toolBars.Clear();
                    foreach (Stimulsoft.Report.Design.Toolbars.StiToolbarService serviceTool in serviceTools)
                    {
                        if (serviceTool.ToolBar != null)
                            this.toolBars.Add(new Stimulsoft.Report.Design.Toolbars.StiToolbarParam(
                                serviceTool.ToolBar.Location,
                                serviceTool.ToolBar.Visible,
                                serviceTool.GetType()));
                    }

                    Stimulsoft.Base.Serializing.StiSerializing serializing = new Stimulsoft.Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
                    // The root name StiDesignerConfig must match the one Load passes to
                    // Deserialize.
                    serializing.Serialize(this, stream, "StiDesignerConfig");
                    stream.Flush();
                    stream.Close();
                }
                #endregion

                if (!StiDesigner.DontSaveDockingPanelsConfig)
                {
                    // The docking layout is saved to its own path through the docking manager, not
                    // through StiSerializing.
                    this.Designer.DockingManager.SaveConfig(
                        StiPath.GetPath(StiDesigner.GetDefaultDockingPanelsConfigPath()));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores preferences. The settings store is read first, and the config file, when
        /// present, is read afterwards and can overwrite overlapping values such as the property
        /// grid options. Only the file step is wrapped in try/catch, so errors in the earlier steps
        /// propagate to the caller.
        /// </summary>
        public void Load()
        {
            // Cleared so that the map ends up holding only toolbars matched in the config file.
            this.Designer.ToolbarsVisibleStates.Clear();

            StiSettings.Load();

            #region Load Info
            StiDesignerInfo info = this.Report != null ? this.Designer.Report.Info : null;

            // Each getter gets the current value as its default, so a missing key leaves that
            // option unchanged.
            StiOptions.Designer.PropertyGrid.ShowDescription = StiSettings.GetBool("StiDesigner", "PropertyGridShowDescription", StiOptions.Designer.PropertyGrid.ShowDescription);
            StiOptions.Designer.PropertyGrid.Localizable = StiSettings.GetBool("StiDesigner", "PropertyGridLocalizable", StiOptions.Designer.PropertyGrid.Localizable);

            this.Designer.LockToolbars = StiSettings.GetBool("StiDesigner", "LockToolbars", this.Designer.LockToolbars);
            if (info != null)
            {
                info.AlignToGrid = StiSettings.GetBool("StiDesigner", "AlignToGrid", info.AlignToGrid);
                info.ShowGrid = StiSettings.GetBool("StiDesigner", "ShowGrid", info.ShowGrid);
                info.ShowHeaders = StiSettings.GetBool("StiDesigner", "ShowHeaders", info.ShowHeaders);
                info.ShowOrder = StiSettings.GetBool("StiDesigner", "ShowOrder", info.ShowOrder);
                info.ShowRulers = StiSettings.GetBool("StiDesigner", "ShowRulers", info.ShowRulers);
                info.RunDesignerAfterInsert = StiSettings.GetBool("StiDesigner", "RunDesignerAfterInsert", info.RunDesignerAfterInsert);
                info.UseLastFormat = StiSettings.GetBool("StiDesigner", "UseLastFormat", info.UseLastFormat);
                info.AutoSaveReportToReportClass = StiSettings.GetBool("StiDesigner", "AutoSaveReportToReportClass", info.AutoSaveReportToReportClass);
                info.ShowDimensionLines = StiSettings.GetBool("StiDesigner", "ShowDimensionLines", info.ShowDimensionLines);
                info.GenerateLocalizedName = StiSettings.GetBool("StiDesigner", "GenerateLocalizedName", info.GenerateLocalizedName);
                info.GridSizeCentimetres = StiSettings.GetDouble("StiDesigner", "GridSizeCentimetres", info.GridSizeCentimetres);
                info.GridSizeMillimeters = StiSettings.GetDouble("StiDesigner", "GridSizeMillimeters", info.GridSizeMillimeters);
                info.GridSizeInch = StiSettings.GetDouble("StiDesigner", "GridSizeInch", info.GridSizeInch);
                info.GridSizeHundredthsOfInch = StiSettings.GetDouble("StiDesigner", "GridSizeHundredthsOfInch", info.GridSizeHundredthsOfInch);
                info.GridSizePixels = StiSettings.GetDouble("StiDesigner", "GridSizePixels", info.GridSizePixels);
                info.FillBands = StiSettings.GetBool("StiDesigner", "FillBands", info.FillBands);
                info.FillCrossBands = StiSettings.GetBool("StiDesigner", "FillCrossBands", info.FillCrossBands);
                info.FillContainer = StiSettings.GetBool("StiDesigner", "FillContainer", info.FillContainer);
                info.FillComponent = StiSettings.GetBool("StiDesigner", "FillComponent", info.FillComponent);
                info.UseComponentColor = StiSettings.GetBool("StiDesigner", "UseComponentColor", info.UseComponentColor);
                info.QuickInfoOverlay = StiSettings.GetBool("StiDesigner", "QuickInfoOverlay", info.QuickInfoOverlay);
                info.DrawMarkersWhenMoving = StiSettings.GetBool("StiDesigner", "DrawMarkersWhenMoving", info.DrawMarkersWhenMoving);
                // Get returns an untyped value that is cast to the enum, which relies on the
                // stored value having the type Save wrote.
                info.MarkersStyle = (Stimulsoft.Report.Components.StiMarkersStyle)StiSettings.Get("StiDesigner", "MarkersStyle", info.MarkersStyle);
                info.GridMode = (StiGridMode)StiSettings.Get("StiDesigner", "GridMode", info.GridMode);
                info.QuickInfoType = (StiQuickInfoType)StiSettings.Get("StiDesigner", "QuickInfoType", info.QuickInfoType);
                info.DrawEventMarkers = StiSettings.GetBool("StiDesigner", "DrawEventMarkers", info.DrawEventMarkers);
                info.Zoom = StiSettings.GetDouble("StiDesigner", "Zoom", info.Zoom);
                info.ViewMode = (StiViewMode)StiSettings.Get("StiDesigner", "ViewMode", info.ViewMode);
            }
            #endregion
            
            #region Recent Files
            int index = 0;
            // Cleared first so the loaded entries replace the list rather than being appended to
            // it.
            this.Designer.RecentFiles.Clear();
            while (true)
            {
                string recentFile = StiSettings.GetStr(
                    "StiDesigner",
                    "RecentFile" + index.ToString(),
                    null);
                // A null default marks the end: reading stops at the first index with no key. With
                // RecentFile0 and RecentFile1 stored, two entries are added and the loop ends at
                // index 2.
                if (recentFile == null)break;
                this.Designer.RecentFiles.Add(recentFile);
                index++;
            }
            #endregion

            #region ToolBox
            foreach (Stimulsoft.Report.Components.StiComponent component in StiConfig.Services.GetServices(typeof(Stimulsoft.Report.Components.StiComponent)))
            {
                // Mirrors the Toolbox section written by Save, keyed by full type name.
                component.PlaceOnToolbox = StiSettings.GetBool("Toolbox", component.GetType().ToString(), component.PlaceOnToolbox);
            }
            #endregion

            #region Read From File Using Xml Serialize
            // Without the file, toolbar placement is left to the designer through
            // ForceOrderToolbars in the else branch.
            if (System.IO.File.Exists(
                StiPath.GetPath(StiDesigner.GetDefaultDesignerConfigPath())))
            {
                try
                {
                    System.IO.FileStream stream = new System.IO.FileStream(StiPath.GetPath(StiDesigner.GetDefaultDesignerConfigPath()), System.IO.FileMode.Open);
                    Stimulsoft.Base.Serializing.StiSerializing serializing = new Stimulsoft.Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
                    // Writes each serializable property back through its setter, which updates the
                    // designer and the static options and refills ToolBars.
                    serializing.Deserialize(this, stream, "StiDesignerConfig");
                    stream.Close();

                    if (this.Report != null)
                    {
                        // Points the info back at the designer's report after deserialization. The
                        // catch path does the same, so this link is set whether or not reading
                        // succeeds.
                        this.Designer.Report.Info.Report = this.Designer.Report;
                        if (!this.Designer.Report.Info.UseLastFormat)
                        {
                            // When UseLastFormat is off, any style read from the file is replaced
                            // by a default StiStyle.
                            this.Designer.CurrentStyle = new StiStyle();
                        }
                    }

                    Stimulsoft.Base.Services.StiService[] serviceTools = 
                        Stimulsoft.Report.Design.Toolbars.StiToolbarService.GetToolbarServices(this.Designer);
                    foreach (Stimulsoft.Report.Design.Toolbars.StiToolbarService serviceTool in serviceTools)
                    {
                        // The largest saved Y coordinate, used to place toolbars that have no
                        // saved entry. It is recomputed for each service with the same result.
                        int maxY = 0;
                        foreach (Stimulsoft.Report.Design.Toolbars.StiToolbarParam toolBarParam in this.toolBars)
                        {
                            maxY = System.Math.Max(toolBarParam.Location.Y, maxY);
                        }

                        bool found = false;
                        if (this.toolBars != null)
                        {
                            foreach (Stimulsoft.Report.Design.Toolbars.StiToolbarParam toolBarParam in this.toolBars)
                            {
                                // Matches on the exact service type, and the first matching entry
                                // wins. Visibility is also recorded in ToolbarsVisibleStates,
                                // keyed by the service type's full name.
                                if ((toolBarParam.Type == serviceTool.GetType()) && (serviceTool.ToolBar != null))
                                {
                                    serviceTool.ToolBar.Location = toolBarParam.Location;
                                    serviceTool.ToolBar.Visible = toolBarParam.Visible;
                                    serviceTool.ToolBar.CheckState();
                                    this.Designer.ToolbarsVisibleStates[serviceTool.GetType().ToString()] = toolBarParam.Visible;
                                    found = true;
                                    break;
                                }
                            }
                        }

                        // A toolbar with no saved entry is shown and put at the left edge, one
                        // toolbar height below the lowest saved Y. For example, with saved Y
                        // values 0, 25 and 50 and a height of 25, it goes to Left 0, Top 75.
                        if (!found && (serviceTool.ToolBar != null))
                        {
                            serviceTool.ToolBar.Visible = true;
                            serviceTool.ToolBar.Left = 0;
                            serviceTool.ToolBar.Top = maxY + serviceTool.ToolBar.Height;
                            serviceTool.ToolBar.CheckState();
                        }
                    }
                }
                catch
                {
                    // Any failure in reading or placing is swallowed. Toolbars not reached yet
                    // keep their current positions, and only the report link is restored.
                    if (this.Report != null)
                        this.Designer.Report.Info.Report = this.Designer.Report;
                }
            }
            else
            {
                // Runs only when no config file exists.
                this.Designer.ForceOrderToolbars = true;
            }

            // Turned off before LoadConfig applies the saved docking layout.
            this.Designer.DockingManager.ShowingUndocked = false;

            // Runs whether or not the designer config file exists. DontSaveDockingPanelsConfig
            // affects only saving, not loading.
            this.Designer.DockingManager.LoadConfig(
                StiPath.GetPath(StiDesigner.GetDefaultDockingPanelsConfigPath()));

            // Overrides any LockDockingVisible value read from the file: a StiDesignerControl
            // always has its docking panels locked after Load.
            if (this.Designer is StiDesignerControl)
                this.Designer.DockingManager.LockDockingPanels = true;
            #endregion
        }
                
        public override void Dispose()
        {
            // The base class is disposed first, and then the saved toolbar entries are released.
            base.Dispose();
            this.toolBars.Clear();
        }
        #endregion
    }
}
