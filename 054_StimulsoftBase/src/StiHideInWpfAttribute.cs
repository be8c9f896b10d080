/*
 * Data-free marker attribute, applied at most once per class or property and never inherited.
 */
using System;

namespace Stimulsoft.Base
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = false)] 
	public class StiHideInWpfAttribute : Attribute
	{
		public StiHideInWpfAttribute()
		{
		}
	}
}
