/*
 * Declares one signal type, DropBoxAuthComplete. It is a StiSignal whose Ident always returns
 * ConnectionDropBoxAuthComplete, and it adds no data of its own.
 */
using Stimulsoft.Base;


#region Stimulsoft.Server.Objects.StiConnectionSignals
namespace Stimulsoft.Server.Objects
{
	internal static class StiConnectionSignals
	{
		internal class DropBoxAuthComplete : StiSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ConnectionDropBoxAuthComplete;
				}
			}
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiConnectionSignals
