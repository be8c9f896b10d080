/*
 * Wraps an array of components as event data. The reference is stored exactly as passed, with no
 * null check or copy, so later changes to the caller's array show through Components.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Stimulsoft.System.Drawing.Design
{
    public class ToolboxComponentsCreatedEventArgs : EventArgs
    {
        private IComponent[] components;

        public ToolboxComponentsCreatedEventArgs(IComponent[] components)
        {
            this.components = components;
        }
        public IComponent[] Components
        {
            get
            {
                return components;
            }
        }
    }
}
