/*
 * Exception with no message or extra data; it is the base of
 * StiDashboardAssemblyIsNotFoundException.
 */
using System;

namespace Stimulsoft.Base.Serializing
{
	public class StiDashboardNotSupportedException : Exception
	{
		public StiDashboardNotSupportedException()
		{
		}
	}
}
