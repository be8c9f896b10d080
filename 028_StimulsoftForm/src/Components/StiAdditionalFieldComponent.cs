/*
 * Holds a string key and a string value. Each starts at the default passed to the constructor, and
 * that default is also kept in its own readonly field. Both setters assign through the base
 * SetEquatableValue helper rather than writing the field directly.
 */
using System.Runtime;
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiAdditionalFieldComponent : StiChangeReportingComponent
	{
		private string fieldKey;
		private readonly string defaulFieldKey;

		private string fieldValue;
		private readonly string defaultFieldValue;

		internal string Key
		{
			get => fieldKey;
			set => SetEquatableValue(ref this.fieldKey, value);
		}

		internal string Value
		{
			get => fieldValue;
			set => SetEquatableValue(ref this.fieldValue, value);
		}

		public StiAdditionalFieldComponent(string defaulFieldKey, string defaultFieldValue)
		{
			this.defaulFieldKey = defaulFieldKey;
			this.fieldKey = defaulFieldKey;
			this.defaultFieldValue = defaultFieldValue;
			this.fieldValue = defaultFieldValue;
		}
	}
}
