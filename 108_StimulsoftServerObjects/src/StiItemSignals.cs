/*
 * Groups the item signal types, each a nested subclass that overrides Ident with one fixed
 * StiSignalIdent value. Delete, recycle-bin cleaning, restore and transfer each have a
 * StiProgressSignal subclass and a StiResultSignal subclass, and the two differ only in Ident and
 * payload. Delete, New and Update derive straight from StiSignal and carry their own payload. New
 * and Update also implement IStiItemsSignal.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;


#region Stimulsoft.Server.Objects.StiItemSignals
namespace Stimulsoft.Server.Objects
{
	internal static class StiItemSignals
	{
		internal class Delete : StiSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemDelete;
				}
			}

			/// <summary>
			/// ItemKeys holds item keys as plain strings, and nothing in this class checks for a
			/// null list, an empty list or duplicate keys.
			/// </summary>
			public List<string> ItemKeys { get; set; }

			/// <summary>
			/// MovedToRecycleBin has no initializer, so it is false unless the sender sets it.
			/// </summary>
			public Boolean MovedToRecycleBin { get; set; }
		}

		internal class DeleteComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemDeleteComplete;
				}
			}

			/// <summary>
			/// ResultUsedItemKeys is the only payload DeleteComplete adds to StiResultSignal; it
			/// starts null, and nothing in this class fills it.
			/// </summary>
			public List<string> ResultUsedItemKeys { get; set; }
        }

		internal class DeleteProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemDeleteProgress;
				}
			}
		}

		/// <summary>
		/// New and Update both implement IStiItemsSignal and declare identical List&lt;StiItem&gt;
		/// Items properties, so only their Ident and runtime type set them apart.
		/// </summary>
		internal class New : StiSignal, IStiItemsSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemNew;
				}
			}

			public List<StiItem> Items { get; set; }
		}

		internal class RecycleBinCleaningComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemRecycleBinCleaningComplete;
				}
			}
        }

		internal class RecycleBinCleaningProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemRecycleBinCleaningProgress;
				}
			}
		}

		internal class RestoreComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemRestoreComplete;
				}
			}
		}

		internal class RestoreProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemRestoreProgress;
				}
			}
		}

		internal class TransferComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemTransferComplete;
				}
			}
		}

		internal class TransferProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemTransferProgress;
				}
			}
		}

		internal class Update : StiSignal, IStiItemsSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ItemUpdate;
				}
			}

			public List<StiItem> Items { get; set; }
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiItemSignals
