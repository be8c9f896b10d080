/*
 * Wraps one CriteriaItem so its conditions can be read and written by index and counted, all
 * through the item's own condition methods.
 */
namespace Stimulsoft.Database
{
	public class ConditionsWrapper
	{
		private CriteriaItem _item;

		public ConditionsWrapper(CriteriaItem item)
		{
			_item = item;
		}

		public string this[int index]
		{
			get { return _item.GetCondition(index); }
			set { _item.SetCondition(index, value); }
		}

		public int Count
		{
			get
			{
				return _item.ConditionCount;
			}
		}
	}
}
