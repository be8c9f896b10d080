/*
 * Hosts the designer's property grid in a docking panel and keeps its selection in step with the
 * designer. Selections that arrive while another panel is active or the configuration view is
 * showing are held in lastSelectObjects and applied later by Activate, Localize or
 * RefreshPropertyGrid. Init must run first, since it creates the grid shell and control and
 * subscribes to the designer's refresh and selection events and the grid's value changes. Changing
 * EngineVersion in the grid rebuilds and relocalizes both toolboxes.
 */
namespace ObtaFen.Panels;

using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

public sealed class StiPropertiesPanelService : StiPanelService
{
    #region Fields

    internal StiPropertiesControl PropertiesControl { get; private set; }

    internal PropertyGrid.PropertyGridV2Shell PropertyGridShell { get; private set; }

    /// <summary>
    /// Pending selection, set only while it cannot be shown and cleared once applied.
    /// </summary>
    private object[] lastSelectObjects;

    private bool IsConfigurationPanelActive => PropertiesControl?.IsConfigurationPanelActive == true;

    #endregion

    #region Properties
    public override Type ServiceType => typeof(StiPropertiesPanelService);

    public override string ServiceName => Base.Localization.StiLocalization.Get("Panels", "Properties");

    public override bool IsEnabled => Designer.ShowPanelProperties;

    public override Image Logo => Images.StiDesignerWpfImages.Actions.Properties().ToImage();
    #endregion

    #region Methods
    public override void Localize()
    {
        base.Localize();

        // Clearing the grid first means the same objects are reassigned afterwards rather than
        // skipped by the reference check in SetSelectedObjects, so the grid is reloaded after a
        // language change; if the panel is inactive, the objects are parked instead.
        var objs = lastSelectObjects ?? PropertyGridShell.SelectedObjects;

        PropertyGridShell.SelectedObjects = null;
        SetSelectedObjects(objs);

        DockingItem.HeaderText = ServiceName;

        PropertiesControl?.Localize();
    }

    public override void Init(StiDesignerControl designer)
    {
        base.Init(designer);

        DockingItem.ShowLeftSeparator = Visibility.Visible;

        PropertyGridShell = new PropertyGrid.PropertyGridV2Shell(designer);
        PropertiesControl = new StiPropertiesControl(this);

        DockingItem.Body = PropertiesControl;

        PropertyGridShell.ValueChanged += OnPropertyGridValueChanged;
        Designer.RefreshDesigner += OnRefreshDesigner;
        Designer.SelectedObjectsChanged += OnSelectedObjectsChanged;
    }

    public override void DoScaling()
    {
        base.DoScaling();
        PropertiesControl?.DoScaling();
    }

    private void OnRefreshDesigner(object sender, EventArgs e)
    {
        // Inactive panels are not refreshed here; Activate refreshes unconditionally when the
        // panel comes back.
        if (IsActive)
            PropertiesControl?.RefreshComponent();
    }

    public override void Activate()
    {
        if (lastSelectObjects != null)
        {
            PropertyGridShell.SelectedObjects = lastSelectObjects;
            lastSelectObjects = null;
        }

        PropertiesControl?.RefreshComponent();
    }

    public void SetSelectedObject(object obj)
    {
        SetSelectedObjects([obj]);
    }

    public void SetSelectedObjects(object[] objs)
    {
        if (Designer.ActivePanelService == this && !IsConfigurationPanelActive)
        {
            // Reference comparison, so passing the same array again does nothing, while a new
            // array with equal contents still reassigns.
            if (PropertyGridShell.SelectedObjects != objs)
                PropertyGridShell.SelectedObjects = objs;
        }
        else
        {
            // Only the latest parked selection is kept; earlier ones are replaced.
            lastSelectObjects = objs;
        }
    }

    public void RefreshPropertyGrid()
    {
        if (lastSelectObjects != null)
        {
            PropertyGridShell.SelectedObjects = lastSelectObjects;
            lastSelectObjects = null;
        }
        else
        {
            // Reassigns the current objects so the setter runs again for what is already shown.
            PropertyGridShell.SelectedObjects = PropertyGridShell.SelectedObjects;
        }
    }

    private void OnPropertyGridValueChanged(object sender, PropertyGrid.PropertyGridValueArgs e)
    {
        if (e.PropertyName != "EngineVersion")
            return;

        Designer.ToolboxToolbarService?.BuildMainComponents();
        Designer.ToolboxToolbarService?.LocalizeToolbox();

        Designer.ToolboxStandardToolbarService?.BuildToolbox();
        Designer.ToolboxStandardToolbarService?.Localize();
    }

    private void OnSelectedObjectsChanged(object sender, EventArgs e)
    {
        var objs = Designer.SelectedObjects;

        // A null selection is ignored, so the grid keeps its previous objects.
        if (!IsConfigurationPanelActive && objs != null)
            Designer.PropertiesPanelService.SetSelectedObjects(objs);

        var name = string.Empty;

        // A name is shown only for exactly one object that has a Name property; otherwise the
        // label gets an empty string, or null when Name is not a string.
        if (objs is { Length: 1 })
        {
            var propInfo = objs[0].GetType().GetProperty("Name");
            if (propInfo != null)
                name = propInfo.GetValue(objs[0]) as string;
        }

        Designer.StatusBarService.labelComponentName.Text = name;
    }
    #endregion
}
