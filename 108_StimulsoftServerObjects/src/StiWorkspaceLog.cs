/*
 * Records one change in a workspace log: which action affected which element and property, with
 * the old and new values kept as strings. The constructor stamps Created with UTC time and sets
 * Action, Element and Property to the values named in their DefaultValue attributes.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiWorkspaceLog : Base.StiKeyObject
    {
        #region Properties
        [DefaultValue(StiWorkspaceLogAction.New)]
        public StiWorkspaceLogAction Action { get; set; }

        [DefaultValue(StiWorkspaceLogElement.Workspace)]
        public StiWorkspaceLogElement Element { get; set; }

        [DefaultValue(StiWorkspaceLogProperty.Unspecified)]
        public StiWorkspaceLogProperty Property { get; set; }

        public DateTime Created { get; set; }

        public string WorkspaceKey { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
        #endregion

        #region Constructor
        public StiWorkspaceLog()
        {
            this.Created = DateTime.UtcNow;
            this.Action = StiWorkspaceLogAction.New;
            this.Element = StiWorkspaceLogElement.Workspace;
            this.Property = StiWorkspaceLogProperty.Unspecified;
        }
        #endregion
    }
}
