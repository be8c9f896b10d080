/*
 * A list box entry that pairs the displayed label with the value used for keys and filtering;
 * ToString shows the label, or the value when the label is null.
 */
namespace Stimulsoft.Dashboard.Components.ListBox
{
	public class StiListBoxItem
	{
	    public string Label { get; set; }

	    public object Value { get; set; }

		public bool Checked { get; set; }


	    public override string ToString()
	    {
	        return Label ?? (Value?.ToString());
	    }

		/// <summary>
		/// The label also serves as the value.
		/// </summary>
		public StiListBoxItem(string label)
            : this(label, label)
		{

		}

	    public StiListBoxItem(string label, object value)
	    {
	        Label = label;
	        Value = value;
	    }
	}
}
