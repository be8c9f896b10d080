/*
 * Event data for a component click, carrying the clicked report component in a read-only field set
 * by the constructor.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    public class StiClickComponentEventArgs : EventArgs
    {
        public readonly StiComponent Component;
        public StiClickComponentEventArgs(StiComponent component)
        {
            this.Component = component;
        }
    }
}
