/*
 * Collapses a list of integers into inclusive From–To spans of consecutive values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
	public class IntSpan
	{
		public int From { get; set; }

		public int To { get; set; }

		public static List<IntSpan> Get(List<int> list)
		{
			var spans = new List<IntSpan>();
			foreach (var id in list)
			{
				// Example: 5, 6, 8 gives 5–6 and 8–8. A duplicate finds its span and changes
				// nothing.
				var span = spans.FirstOrDefault(s => s.From <= id && s.To + 1 >= id);

				if (span == null)
				{
					span = new IntSpan(id, id);
					spans.Add(span);
				}

				else if (span.To + 1 == id) 
					span.To++;
			}
			return spans;
		}

		public IntSpan(int from, int to)
		{
			From = from;
			To = to;
		}
    }
}
