/*
 * Declares the email send task, a StiTask subclass whose Ident is fixed to EmailSend and which
 * holds a single StiEmail in its Email property.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;

#region Stimulsoft.Server.Objects.StiEmailTasks
namespace Stimulsoft.Server.Objects
{
    internal static class StiEmailTasks
	{
		internal class Send : StiTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.EmailSend;
				}
			}

			public StiEmail Email { get; set; }
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiEmailTasks
