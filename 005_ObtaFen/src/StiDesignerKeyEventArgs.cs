/*
 * Wraps a WPF key event for designer handlers and adds a settable flag that defaults to false.
 */
using System;
using System.Windows.Input;

namespace ObtaFen
{
    public class StiDesignerKeyEventArgs : EventArgs
    {
        public StiDesignerKeyEventArgs(KeyEventArgs args)
        {
            this.Args = args;
        }

        public KeyEventArgs Args { get; }

        public bool DoNothProcessKeyEventsInDesigner { get; set; } = false;
    }
}
