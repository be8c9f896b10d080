/*
 * Declares the handler signature for events raised when a type is not found.
 */
#region Using derectives


#endregion

namespace Stimulsoft.Base.Serializing
{
	public delegate void StiTypeNotFoundEventHandlers(object sender,StiTypeNotFoundEventArgs e);
}
