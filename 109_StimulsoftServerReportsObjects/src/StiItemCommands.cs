/*
 * Groups item-level commands as nested classes that carry only data. Each class fixes its
 * StiCommandIdent and StiCommandPermissions through overrides and exposes settable input
 * properties next to Result-prefixed ones, with no logic beyond constructors. CleanRecycleBin,
 * Delete, Restore and Transfer derive from the abstract ItemOperation at the end, which derives
 * from StiThreadCommand and adds notification, signal and range settings; the rest derive from
 * StiCommand directly. GetImage and Get implement IStiSharedItemCommand by returning their
 * ItemKey, and Move, SaveImage and Save implement IStiPostSignalProcessing. Starting values that
 * differ from the language default are set in constructors and mirrored by DefaultValue
 * attributes.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiItemCommands
    {
        /// <summary>
        /// Declares nothing beyond the identity and permission overrides, so all its options come
        /// from ItemOperation. The base constructor runs before this empty one, so a new instance
        /// starts with AllowCreateWaitNotification and NotificationVisibility true and the other
        /// flags false.
        /// </summary>
        public class CleanRecycleBin : ItemOperation
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemCleanRecycleBin;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion

            #region Ctor
            public CleanRecycleBin()
            {
            }
            #endregion
        }

        public class Delete : ItemOperation
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemDelete;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// DefaultValue only records metadata and never initializes the property, so the
            /// constructor assigns true as well. The attribute and that assignment must change
            /// together, or the declared default and the real starting value drift apart.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowMoveToRecycleBin { get; set; }
            /// <summary>
            /// Stays at false, the language default, so it needs neither an attribute nor a
            /// constructor line.
            /// </summary>
            public bool AllowSkipUndeletable { get; set; }

            /// <summary>
            /// Null until a caller assigns a list; the class neither creates nor copies one.
            /// </summary>
            public List<string> ItemKeys { get; set; }
            #endregion

            #region Ctor
            public Delete()
            {
                this.AllowMoveToRecycleBin = true;
            }
            #endregion
        }

        /// <summary>
        /// Derives straight from StiCommand, so none of the ItemOperation notification or signal
        /// flags exist on it.
        /// </summary>
        public class FetchAll : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchAll;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowDeleted { get; set; }
            public string ItemKey { get; set; }
            /// <summary>
            /// Index and Count are nullable, so leaving them unset is distinguishable from an
            /// explicit zero. Nothing here checks that they are non-negative or that they fit
            /// together.
            /// </summary>
            public int? Index { get; set; }
            public int? Count { get; set; }
            public StiItemOptions Options { get; set; }
            public string WorkspaceKey { get; set; }

            /// <summary>
            /// Nothing in this class fills ResultItems; it stays null until other code assigns it.
            /// </summary>
            public List<StiItem> ResultItems { get; set; }
            #endregion

            #region Ctor
            public FetchAll()
            {
            }
            #endregion
        }

        public class FetchLog : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchLog;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowDeleted { get; set; }
            public string ItemKey { get; set; }

            public List<StiItemLogElement> ResultLog { get; set; }
            #endregion

            #region Ctor
            public FetchLog()
            {
            }
            #endregion
        }

        /// <summary>
        /// Holds two independent result lists, one of StiUser and one of StiItem, both null until
        /// assigned.
        /// </summary>
        public class FetchUsing : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchUsing;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public string ItemKey { get; set; }

            public List<StiUser> ResultUsers { get; set; }
            public List<StiItem> ResultItems { get; set; }
            #endregion

            #region Ctor
            public FetchUsing()
            {
            }
            #endregion
        }

        public class FetchVersions : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchVersions;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowDeleted { get; set; }
            public string ItemKey { get; set; }

            public List<StiItemVersion> ResultVersions { get; set; }
            #endregion

            #region Ctor
            public FetchVersions()
            {
            }
            #endregion
        }

        /// <summary>
        /// Implementing IStiSharedItemCommand makes the target key readable through
        /// GetSharedItemKey as well as through the ItemKey property.
        /// </summary>
        public class GetImage : StiCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemGetImage;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public string ItemKey { get; set; }

            public byte[] ResultImage { get; set; }
            #endregion

            #region IStiSharedItemCommand.Methods
            public string GetSharedItemKey()
            {
                // Returns ItemKey as it stands, null if never set; nothing is cached, so a later
                // change to ItemKey changes what this returns.
                return this.ItemKey;
            }
            #endregion

            #region Ctor
            public GetImage()
            {
            }
            #endregion
        }

        /// <summary>
        /// Follows the same sharing contract as GetImage, and keeps ResultLastVersionKey as a
        /// separate string slot beside ResultItem.
        /// </summary>
        public class Get : StiCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemGet;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowDeleted { get; set; }
            public string ItemKey { get; set; }

            public StiItem ResultItem { get; set; }
            public string ResultLastVersionKey { get; set; }
            #endregion

            #region IStiSharedItemCommand.Methods
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion

            #region Ctor
            public Get()
            {
            }
            #endregion
        }

        public class GetByName : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemGetByName;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowDeleted { get; set; }

            /// <summary>
            /// Left at false unless set, so a new GetByName starts case-insensitive; ResultItems is
            /// a list, so the shape allows more than one match for a name.
            /// </summary>
            public bool CaseSensitive { get; set; }

            public string ItemName { get; set; }
            public string FolderKey { get; set; }

            public List<StiItem> ResultItems { get; set; }
            #endregion

            #region Ctor
            public GetByName()
            {
            }
            #endregion
        }

        public class GetShareInfo : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemGetShareInfo;
            /// <summary>
            /// Returns null here, the only command in this group whose Permissions is not
            /// StiCommandPermissions.CommandProcessing.
            /// </summary>
            public override StiCommandPermissions Permissions => null;

            public string ItemKey { get; set; }

            /// <summary>
            /// ResultShareLevel and ResultShareExpires are nullable, so an absent level or expiry
            /// can be told apart from a concrete one.
            /// </summary>
            public StiShareLevel? ResultShareLevel { get; set; }
            public DateTime? ResultShareExpires { get; set; }
            public string ResultUrl { get; set; }
            #endregion

            #region Ctor
            public GetShareInfo()
            {
            }
            #endregion
        }

        public class Move : StiCommand, IStiPostSignalProcessing
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemMove;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// False unless set; Move, SaveImage, Save, SetFavorite and SetShareInfo each declare
            /// their own copy of this flag with the same default.
            /// </summary>
            public bool AllowSignalsReturn { get; set; }

            /// <summary>
            /// ItemKeys is a list while ToItemKey is a single key, so one command pairs a batch of
            /// keys with one target key.
            /// </summary>
            public List<string> ItemKeys { get; set; }
            public string ToItemKey { get; set; }

            public List<StiSignal> ResultSignals { get; set; }
            #endregion

            #region Ctor
            public Move()
            {
            }
            #endregion
        }

        public class RefreshShareUrl : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemRefreshShareUrl;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public string ItemKey { get; set; }

            public string ResultUrl { get; set; }
            #endregion

            #region Ctor
            public RefreshShareUrl()
            {
            }
            #endregion
        }

        public class Restore : ItemOperation
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemRestore;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Declares its own ItemKeys because ItemOperation has none; everything else comes from
            /// the inherited defaults.
            /// </summary>
            public List<string> ItemKeys { get; set; }
            #endregion

            #region Ctor
            public Restore()
            {
            }
            #endregion
        }

        public class SaveImage : StiCommand, IStiPostSignalProcessing
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemSaveImage;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowSignalsReturn { get; set; }

            public string ItemKey { get; set; }
            /// <summary>
            /// Held by reference: the byte array assigned here is the same one later read from
            /// Image.
            /// </summary>
            public byte[] Image { get; set; }

            public List<StiSignal> ResultSignals { get; set; }
            #endregion

            #region Ctor
            public SaveImage()
            {
            }
            #endregion
        }

        public class Save : StiCommand, IStiPostSignalProcessing
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemSave;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowSignalsReturn { get; set; }
            /// <summary>
            /// Defaults to false like every other bool in Save, since Save sets no value in its
            /// parameterless constructor.
            /// </summary>
            public bool SaveEmptyResources { get; set; }

            public List<StiItem> Items { get; set; }

            public List<StiSignal> ResultSignals { get; set; }
            public List<StiItem> ResultItems { get; set; }
            #endregion

            #region Ctor
            public Save()
            {
            }

            public Save(List<StiItem> items)
            {
                // Stores the caller's list itself, not a copy, so later changes to that list show
                // through Items; a null argument leaves Items null.
                this.Items = items;
            }

            public Save(StiItem item)
            {
                // Wraps the single item in a new one-element list, so Items has the same shape as
                // with the list constructor. Passing null yields a list holding one null entry
                // rather than a null Items.
                this.Items = new List<StiItem>()
                {
                    item
                };
            }
            #endregion
        }

        public class SendByEmail : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemSendByEmail;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public List<string> AttachedItemKeys { get; set; }

            [DefaultValue(StiMessageAttachmentDelivery.None)]
            public StiMessageAttachmentDelivery Delivery { get; set; }

            public List<string> To { get; set; }
            public string Message { get; set; }
            public string Subject { get; set; }
            #endregion

            #region Ctor
            public SendByEmail()
            {
                // Assigned explicitly so the starting value matches the attribute even if None is
                // not the enum's zero member.
                this.Delivery = StiMessageAttachmentDelivery.None;
            }
            #endregion
        }

        public class SetFavorite : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemSetFavorite;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowSignalsReturn { get; set; }

            public List<string> ItemKeys { get; set; }
            /// <summary>
            /// A single flag paired with a list of keys, so one command carries the same value for
            /// every key in ItemKeys.
            /// </summary>
            public bool IsFavorite { get; set; }

            public List<StiSignal> ResultSignals { get; set; }
            #endregion

            #region Ctor
            public SetFavorite()
            {
            }
            #endregion
        }

        public class SetShareInfo : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemSetShareInfo;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowSignalsReturn { get; set; }

            public List<string> ItemKeys { get; set; }
            /// <summary>
            /// ShareLevel is non-nullable while ShareExpires is nullable, so a level always has a
            /// value and the expiry may stay unset.
            /// </summary>
            public StiShareLevel ShareLevel { get; set; }
            public DateTime? ShareExpires { get; set; }

            public List<StiSignal> ResultSignals { get; set; }
            #endregion

            #region Ctor
            public SetShareInfo()
            {
            }
            #endregion
        }

        public class Transfer : ItemOperation
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemTransfer;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Defaults to Zip, unlike SendByEmail, whose Delivery defaults to None. The
            /// constructor sets Zip because without that assignment the property would hold the
            /// enum's zero value.
            /// </summary>
            [DefaultValue(StiMessageAttachmentDelivery.Zip)]
            public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

            /// <summary>
            /// DefaultValue(null) matches the reference-type default, so the constructor has
            /// nothing to assign for it.
            /// </summary>
            [DefaultValue(null)]
            public StiContactListEmailSet ContactListEmailSet { get; set; }

            public string DestinationItemKey { get; set; }
            /// <summary>
            /// Nullable bool, so null is a third state distinct from both true and false.
            /// </summary>
            public bool? DestinationItemVisibility { get; set; }
            public string FromItemKey { get; set; }
            public string ToItemKey { get; set; }
            public string ToItemName { get; set; }
            #endregion

            #region Ctor
            public Transfer()
            {
                this.AttachmentDelivery = StiMessageAttachmentDelivery.Zip;
            }
            #endregion
        }

        public class Update : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemUpdate;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public List<string> AttachedItems { get; set; }
            public string ItemKey { get; set; }
            public string FolderItemKey { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// Expires and Visible are nullable, so null is distinguishable from a concrete date or
            /// from false.
            /// </summary>
            public DateTime? Expires { get; set; }
            public bool? Visible { get; set; }
            #endregion

            #region Ctor
            public Update()
            {
            }
            #endregion
        }

        /// <summary>
        /// Abstract base for CleanRecycleBin, Delete, Restore and Transfer. C# runs this
        /// parameterless constructor before each subclass constructor body, so its defaults reach
        /// every subclass instance.
        /// </summary>
        public abstract class ItemOperation : StiThreadCommand
        {
            #region Properties
            [DefaultValue(true)]
            public bool AllowCreateWaitNotification { get; set; }
            public bool AllowNotifications { get; set; }
            public bool AllowSchedulerSignals { get; set; }
            public bool AllowSignals { get; set; }

            [DefaultValue(true)]
            public bool NotificationVisibility { get; set; }

            /// <summary>
            /// Both bounds are nullable floats, and nothing here checks that Minimum does not
            /// exceed Maximum.
            /// </summary>
            public float? Maximum { get; set; }
            public float? Minimum { get; set; }
            #endregion

            #region Ctor
            public ItemOperation()
            {
                // Only these two start true; AllowNotifications, AllowSchedulerSignals and
                // AllowSignals stay false, so a subclass instance has them off unless a caller
                // sets them.
                this.AllowCreateWaitNotification = true;
                this.NotificationVisibility = true;
            }
            #endregion
        }
    }
}
