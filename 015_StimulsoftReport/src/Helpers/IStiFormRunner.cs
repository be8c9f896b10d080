/*
 * Declares a runner that builds a form from a type name and an assembly name, with or without
 * constructor-style arguments, and exchanges values with it through a string-keyed indexer. It
 * shows the form modally and raises Complete with itself and the event data. Being IDisposable, it
 * is disposed by the code that holds it.
 */
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Helpers;

public interface IStiFormRunner : IDisposable
{
    object OwnerWindow { get; set; }

    void ShowDialog();

    object this[string key] { get; set; }

    void Create(string formType, string assemblyName);

    void Create(string formType, string assemblyName, params object[] args);

    event StiShowDialogCompleteEventHandler Complete;
}

public enum StiImageType
{
    GdiImage,
    SvgObject
}

public delegate void StiShowDialogCompleteEventHandler(IStiFormRunner form, StiShowDialogCompleteEvetArgs e);
