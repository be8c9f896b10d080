/*
 * Declares delegate types for property-grid callbacks: toggle checked changes, color changes,
 * filling an expander's StackPanel, and property updates.
 */
using System;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    public delegate void StiCheckedChangedEventHandler(StiToggleButtonBase sender, EventArgs e);

    public delegate void StiColorChangedEventHandler(object sender, StiColorChangedEventArgs e);

    public delegate void StiPropertyExpanderMethod(StackPanel expanderContent);

    public delegate void StiPropertyUpdateDelegate();
}
