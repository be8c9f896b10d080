/*
 * Holds a copy step for a scheduler: the keys of the items to copy, the destination key and the
 * attachment delivery mode. GetUsed reports the destination and source keys so the scheduler's own
 * GetUsed can gather them.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
	public class StiCopyAction : StiSchedulerAction
	{
		#region Properties override
		public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.CopyAction;
		#endregion

		#region Properties
		[System.ComponentModel.DefaultValue(StiMessageAttachmentDelivery.Link)]
        public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

        public List<string> ItemKeys { get; set; }

        public string DestinationItemKey { get; set; }
		#endregion

		#region Methods.override
		public override List<string> GetUsed()
		{
			var keys =  base.GetUsed();

			// The destination key comes first when it is not empty. ItemKeys are then appended in
			// their given order, duplicates included.
			if (!Base.StiKeyHelper.IsEmptyKey(DestinationItemKey))
				keys.Add(DestinationItemKey);

			if (ItemKeys != null)
				ItemKeys.ForEach(keys.Add);

			return keys;
		}
		#endregion

		#region Constructors
		public StiCopyAction()
        {
            // Sets the Link value that the DefaultValue attribute only declares.
            AttachmentDelivery = StiMessageAttachmentDelivery.Link;
        }
		#endregion
	}
}
