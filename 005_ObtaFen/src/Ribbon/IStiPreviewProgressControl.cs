/*
 * Contract for a control that exposes Completed and Cancel as plain EventHandler events.
 */
using System;

namespace ObtaFen.Ribbon
{
    public interface IStiPreviewProgressControl
    {
        event EventHandler Completed;
        event EventHandler Cancel;
    }
}
