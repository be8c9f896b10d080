/*
 * Event data that carries the double-clicked tree node, fixed at construction, and a Handled flag
 * that handlers may set.
 */
using System;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Panels
{
    public class StiDictionaryDoubleClickArgs : EventArgs
    {
        public readonly StiTreeViewItem Node;
        public bool Handled;

        public StiDictionaryDoubleClickArgs(StiTreeViewItem node)
        {
            this.Node = node;
        }
    }
}
