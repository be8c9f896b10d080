/*
 * Describes an editor window that holds Blockly XML and script code for an event value of a
 * report. It opens as a dialog, either under a native handle or under a WPF owner.
 */
using System;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Blocks;

public interface IStiBlocklyEditorWindow
{
    event EventHandler SwitchToCode;

    string Xml { get; }

    object EventValue { get; set; }

    IStiReport Report { get; set; }

    string CodeScript { get; set; }
    void HideSwitchButton();
    bool? ShowDialog(nint? intPtr, PointD? centerOwner = null);
    bool? ShowWpfDialog(object owner);
}
