/*
 * Disposable contract to create a form from type and assembly names, pass values by string key,
 * show it as a dialog and signal completion through an event.
 */
using System;

namespace Stimulsoft.Base
{
	public delegate void StiShowDialogCompleteEventHandler(IStiFormRunner form, StiShowDialogCompleteEvetArgs e);
	public interface IStiFormRunner : IDisposable
	{
		object OwnerWindow { set; get; }

		void ShowDialog();

        object this[string key] { get; set; }

        void Create(string formType, string assemblyName);
        void Create(string formType, string assemblyName, params object[] args);

        event StiShowDialogCompleteEventHandler Complete;
    }
}
