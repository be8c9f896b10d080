/*
 * Defines the request objects for item operations, one nested class per command. Each class
 * overrides Ident to pick the StiCommandIdent value it is known by and Permissions to name the
 * StiCommandPermissions level it declares. A caller creates an instance, fills the plain input
 * properties and passes it on. Properties whose names start with Result are never set by any
 * constructor here, so they keep their type's default unless set elsewhere. Classes implementing
 * IStiSharedItemCommand expose their ItemKey through GetSharedItemKey, and every class
 * implementing IStiPostSignalProcessing pairs an AllowSignalsReturn flag with a ResultSignals
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Static container that only groups the commands, so they are referenced as
    /// StiItemCommands.Delete, StiItemCommands.Save and so on; it holds no state of its own.
    /// </summary>
    public static class StiItemCommands
    {
        /// <summary>
        /// One of four classes in this file that derive from StiItemOperationCommand rather than
        /// StiCommand, the others being Delete, Restore and Transfer. It adds no properties, so its
        /// only content beyond the base class is the Ident and Permissions pair.
        /// </summary>
        public class CleanRecycleBin : StiItemOperationCommand
        {
            #region Properties.Override

            /// <summary>
            /// Each class in this file returns a different StiCommandIdent member here. A new
            /// command copied from an existing one must change this line, or two commands would
            /// share the same identity.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.ItemCleanRecycleBin;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Methods

            public CleanRecycleBin()
            {
                // do nothing
            }

            #endregion
        }

        public class Delete : StiItemOperationCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            /// <summary>
            /// DefaultValueAttribute only records metadata and does not set the property; the
            /// constructor does that. A serializer configured to skip defaults, such as Json.NET
            /// with DefaultValueHandling.Ignore, omits the property when it is true. The attribute
            /// and the constructor must therefore agree, or a value dropped on write would not come
            /// back on read.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowMoveToRecycleBin { get; set; }

            public bool AllowSkipUndeletable { get; set; }

            /// <summary>
            /// No constructor creates this list, so it is null until a caller assigns one; the same
            /// holds for every List property in these files.
            /// </summary>
            public List<string> ItemKeys { get; set; }

            #endregion

            #region Methods

            public Delete()
            {
                // Matches the DefaultValue attribute above. When JSON that lacks this property is
                // read into an instance built through this constructor, the property keeps true
                // rather than bool's false.
                this.AllowMoveToRecycleBin = true;
            }

            #endregion
        }

        /// <summary>
        /// Declared internal, so only code inside this assembly can create it even though the
        /// container class is public. It declares SupervisorOnly, and has neither an input nor a
        /// result property.
        /// </summary>
        internal class DeleteAllRefreshes : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemDeleteAllRefreshes;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Methods

            public DeleteAllRefreshes()
            {
                // do nothing
            }

            #endregion
        }

        public class FetchAll : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowDeleted { get; set; }

            public string ItemKey { get; set; }

            /// <summary>
            /// Index and Count are nullable, so an unset value stays null and is distinguishable
            /// from an explicit 0.
            /// </summary>
            public int? Index { get; set; }

            public int? Count { get; set; }

            public StiItemOptions Options { get; set; }

            public string WorkspaceKey { get; set; }

            public List<StiItem> ResultItems { get; set; }

            #endregion

            #region Methods

            public FetchAll()
            {
                // do nothing
            }

            #endregion
        }

        public class FetchLog : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchLog;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowDeleted { get; set; }

            public string ItemKey { get; set; }

            public List<StiItemLogElement> ResultLog { get; set; }

            #endregion

            #region Methods

            public FetchLog()
            {
                // do nothing
            }

            #endregion
        }

        /// <summary>
        /// Takes a single ItemKey and has two separate result properties, one typed as users and
        /// one as items.
        /// </summary>
        public class FetchUsing : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchUsing;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public List<StiUser> ResultUsers { get; set; }

            public List<StiItem> ResultItems { get; set; }

            #endregion

            #region Methods

            public FetchUsing()
            {
                // do nothing
            }

            #endregion
        }

        public class FetchVersions : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemFetchVersions;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowDeleted { get; set; }

            public string ItemKey { get; set; }

            public List<StiItemVersion> ResultVersions { get; set; }

            #endregion

            #region Methods

            public FetchVersions()
            {
                // do nothing
            }

            #endregion
        }

        /// <summary>
        /// Implements IStiSharedItemCommand, so the key it targets is also reachable through
        /// GetSharedItemKey without knowing the concrete class.
        /// </summary>
        public class Get : StiCommand, IStiSharedItemCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowDeleted { get; set; }

            public string ItemKey { get; set; }

            public StiItem ResultItem { get; set; }

            public string ResultLastVersionKey { get; set; }

            #endregion

            #region Methods

            public Get()
            {
                // do nothing
            }
            #endregion
            #region IStiSharedItemCommand
            /// <summary>
            /// Returns ItemKey as it is, so it gives null when no key was set and reflects any
            /// later change to ItemKey. Every IStiSharedItemCommand class in these files has this
            /// same one-line body.
            /// </summary>
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion
        }

        public class GetAttachedItemResources : StiCommand, IStiSharedItemCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemGetAttachedItemResources;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public List<StiItemResource> ResultResources { get; set; }

            #endregion
            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion
            #region Methods

            public GetAttachedItemResources()
            {
                // do nothing
            }

            #endregion
        }

        public class GetAttachedItems : StiCommand, IStiSharedItemCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemGetAttachedItems;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public List<StiItem> ResultItems { get; set; }

            #endregion
            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion

            #region Methods

            public GetAttachedItems()
            {
                // do nothing
            }

            #endregion
        }

        /// <summary>
        /// GetByName and GetByPath both return a list rather than a single item, so the result
        /// shape allows zero or several matches.
        /// </summary>
        public class GetByName : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemGetByName;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowDeleted { get; set; }

            /// <summary>
            /// No constructor sets this, so name matching defaults to CaseSensitive false.
            /// </summary>
            public bool CaseSensitive { get; set; }

            public string ItemName { get; set; }

            public string FolderKey { get; set; }

            public List<StiItem> ResultItems { get; set; }

            #endregion

            #region Methods

            public GetByName()
            {
                // do nothing
            }

            #endregion
        }

        public class GetByPath : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemGetByPath;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowDeleted { get; set; }

            public bool CaseSensitive { get; set; }

            public string ItemPath { get; set; }

            public List<StiItem> ResultItems { get; set; }

            #endregion

            #region Methods

            public GetByPath()
            {
                // do nothing
            }

            #endregion
        }

        public class GetImage : StiCommand, IStiSharedItemCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemGetImage;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public byte[] ResultImage { get; set; }

            #endregion
            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion
            #region Methods

            public GetImage()
            {
                // do nothing
            }

            #endregion
        }

        public class GetShareInfo : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemGetShareInfo;

            /// <summary>
            /// Returns null instead of a StiCommandPermissions level. Together with IsAuthRequired
            /// returning false, this command declares neither a permission level nor an
            /// authentication requirement.
            /// </summary>
            public override StiCommandPermissions Permissions => null;

            /// <summary>
            /// JsonIgnore keeps this computed property out of Json.NET serialization, so the false
            /// value belongs to the class and is neither written to nor read from the JSON payload.
            /// </summary>
            [JsonIgnore]
            public override bool IsAuthRequired => false;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            /// <summary>
            /// Both share results are nullable, so an absent level or expiry stays null rather than
            /// reading as a default enum member or DateTime.MinValue.
            /// </summary>
            public StiShareLevel? ResultShareLevel { get; set; }

            public DateTime? ResultShareExpires { get; set; }

            public string ResultUrl { get; set; }

            #endregion

            #region Methods

            public GetShareInfo()
            {
                // do nothing
            }

            #endregion
        }

        public class IdentifyContentType : StiCommand, IStiPostSignalProcessing
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemIdentifyContentType;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            /// <summary>
            /// Defaults to false, since no constructor sets it; ResultSignals below has no
            /// initializer either.
            /// </summary>
            public bool AllowSignalsReturn { get; set; }

            public List<string> ItemKeys { get; set; }

            public List<StiSignal> ResultSignals { get; set; }

            #endregion

            #region Methods

            public IdentifyContentType()
            {
                // do nothing
            }

            #endregion
        }

        /// <summary>
        /// Many ItemKeys are moved against one ToItemKey. Both start null.
        /// </summary>
        public class Move : StiCommand, IStiPostSignalProcessing
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemMove;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowSignalsReturn { get; set; }

            public List<string> ItemKeys { get; set; }

            public string ToItemKey { get; set; }

            public List<StiSignal> ResultSignals { get; set; }

            #endregion

            #region Methods

            public Move()
            {
                // do nothing
            }

            #endregion
        }

        public class RefreshShareUrl : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemRefreshShareUrl;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public string ResultUrl { get; set; }

            #endregion

            #region Methods

            public RefreshShareUrl()
            {
                // do nothing
            }

            #endregion
        }

        public class Restore : StiItemOperationCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemRestore;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public List<string> ItemKeys { get; set; }

            #endregion

            #region Methods

            public Restore()
            {
                // do nothing
            }

            #endregion
        }

        /// <summary>
        /// Items and ResultItems are separate properties, and nothing in this class copies one into
        /// the other.
        /// </summary>
        public class Save : StiCommand, IStiPostSignalProcessing
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowSignalsReturn { get; set; }

            public bool SaveEmptyResources { get; set; }

            public List<StiItem> Items { get; set; }

            public List<StiSignal> ResultSignals { get; set; }

            public List<StiItem> ResultItems { get; set; }

            #endregion

            #region Methods

            public Save()
            {
                // do nothing
            }

            /// <summary>
            /// Stores the caller's list reference directly without copying, so later changes the
            /// caller makes to that list are visible through Items.
            /// </summary>
            public Save(List<StiItem> items)
            {
                this.Items = items;
            }

            /// <summary>
            /// Wraps the single item in a new one-element list. A null argument still gives Items a
            /// count of 1 holding null, not a null or empty list.
            /// </summary>
            public Save(StiItem item)
            {
                this.Items = new List<StiItem>() { item };
            }

            #endregion
        }

        public class SaveImage : StiCommand, IStiPostSignalProcessing
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemSaveImage;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowSignalsReturn { get; set; }

            public string ItemKey { get; set; }

            public byte[] Image { get; set; }

            public List<StiSignal> ResultSignals { get; set; }

            #endregion

            #region Methods

            public SaveImage()
            {
                // do nothing
            }

            #endregion
        }

        public class SendByEmail : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemSendByEmail;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public List<string> AttachedItemKeys { get; set; }

            /// <summary>
            /// Same pattern as in Delete: the attribute only describes the default, and the
            /// constructor below assigns it.
            /// </summary>
            [DefaultValue(StiMessageAttachmentDelivery.Attachment)]
            public StiMessageAttachmentDelivery Delivery { get; set; }

            public List<string> To { get; set; }

            public string Message { get; set; }

            public string Subject { get; set; }

            #endregion

            #region Methods

            public SendByEmail()
            {
                // Mirrors the attribute. Transfer uses Link as its default for the same enum, so
                // the two commands start with different delivery modes.
                this.Delivery = StiMessageAttachmentDelivery.Attachment;
            }

            #endregion
        }

        /// <summary>
        /// Carries AllowSignalsReturn and ResultSignals like the IStiPostSignalProcessing classes,
        /// but does not implement that interface, so a type check for it does not match this class;
        /// the same is true of SetShareInfo.
        /// </summary>
        public class SetFavorite : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemSetFavorite;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowSignalsReturn { get; set; }

            public List<string> ItemKeys { get; set; }

            public bool IsFavorite { get; set; }

            public List<StiSignal> ResultSignals { get; set; }

            #endregion

            #region Methods

            public SetFavorite()
            {
                // do nothing
            }

            #endregion
        }

        public class SetShareInfo : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemSetShareInfo;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowSignalsReturn { get; set; }

            public List<string> ItemKeys { get; set; }

            /// <summary>
            /// ShareLevel is not nullable, so an unset command holds the enum's zero value.
            /// ShareExpires, by contrast, can be left null.
            /// </summary>
            public StiShareLevel ShareLevel { get; set; }

            public DateTime? ShareExpires { get; set; }

            public List<StiSignal> ResultSignals { get; set; }

            #endregion

            #region Methods

            public SetShareInfo()
            {
                // do nothing
            }

            #endregion
        }

        /// <summary>
        /// Declares UserOrHigher, whereas DeleteAllRefreshes, which shares the refresh wording, is
        /// internal and SupervisorOnly.
        /// </summary>
        public class TakeRefresh : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemTakeRefresh;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public bool ResultAllowance { get; set; }

            #endregion

            #region Methods

            public TakeRefresh()
            {
                // do nothing
            }

            #endregion
        }

        public class Transfer : StiItemOperationCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemTransfer;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            [DefaultValue(StiMessageAttachmentDelivery.Link)]
            public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

            /// <summary>
            /// Null is already the runtime default for a reference type, so no constructor line is
            /// needed to match this attribute.
            /// </summary>
            [DefaultValue(null)]
            public StiContactListEmailSet ContactListEmailSet { get; set; }

            public string DestinationItemKey { get; set; }

            /// <summary>
            /// A nullable bool gives three states, so leaving it null differs from setting false.
            /// </summary>
            public bool? DestinationItemVisibility { get; set; }

            public string FromItemKey { get; set; }

            public string ToItemKey { get; set; }

            public string ToItemName { get; set; }

            #endregion

            #region Methods

            public Transfer()
            {
                // Assigns the Link default the attribute declares, because the attribute alone
                // does not initialise the property.
                this.AttachmentDelivery = StiMessageAttachmentDelivery.Link;
            }

            #endregion
        }

        public class Update : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemUpdate;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public List<string> AttachedItems { get; set; }

            public string ItemKey { get; set; }

            public string FolderItemKey { get; set; }

            public string Name { get; set; }

            public string Description { get; set; }

            /// <summary>
            /// Expires and Visible are nullable, so an unset value is distinguishable from false or
            /// a real date; all the string properties start null.
            /// </summary>
            public DateTime? Expires { get; set; }

            public bool? Visible { get; set; }

            #endregion

            #region Methods

            public Update()
            {
                // do nothing
            }

            #endregion
        }
    }
}
