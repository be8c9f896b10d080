using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Display options for the metadata tree (the database objects the query builder lists): which
    /// objects it shows, how it groups them and their images. A change that differs from the
    /// current value calls NotifyUpdated, on which the tree is filled again.
    /// </summary>
    public class MetadataTreeOptions : UpdatablePersistent
    {
        #region Fields
        private readonly QueryBuilder fQueryBuilder;
        private ObjectsGroupingType fGroupingType;
        private ImageList fImageList;
        private bool fTreeVisible;
        private bool fShowUserTables;
        private bool fShowSystemTables;
        private bool fShowUserViews;
        private bool fShowSystemViews;
        private bool fShowUserProcedures;
        private bool fShowSystemProcedures;
        private int fDatabaseImageIndex;
        private int fSchemaImageIndex;
        private int fTablesNodeImageIndex;
        private int fUserTablesImageIndex;
        private int fSystemTablesImageIndex;
        private int fViewsNodeImageIndex;
        private int fUserViewsImageIndex;
        private int fSystemViewsImageIndex;
        private int fProceduresNodeImageIndex;
        private int fUserProceduresImageIndex;
        private int fSystemProceduresImageIndex;
        #endregion

        #region Properties
        [Browsable(false)]
        public QueryBuilder QueryBuilder
        {
            get { return fQueryBuilder; }
        }

        [DefaultValue(ObjectsGroupingType.None)]
        public ObjectsGroupingType GroupingType
        {
            get { return fGroupingType; }
            set
            {
                if (fGroupingType != value)
                {
                    fGroupingType = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(null)]
        public ImageList ImageList
        {
            get { return fImageList; }
            set
            {
                if (fImageList != value)
                {
                    fImageList = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(true)]
        public bool TreeVisible
        {
            get { return fTreeVisible; }
            set
            {
                if (fTreeVisible != value)
                {
                    fTreeVisible = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(true)]
        public bool ShowUserTables
        {
            get { return fShowUserTables; }
            set
            {
                if (fShowUserTables != value)
                {
                    fShowUserTables = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(false)]
        public bool ShowSystemTables
        {
            get { return fShowSystemTables; }
            set
            {
                if (fShowSystemTables != value)
                {
                    fShowSystemTables = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(true)]
        public bool ShowUserViews
        {
            get { return fShowUserViews; }
            set
            {
                if (fShowUserViews != value)
                {
                    fShowUserViews = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(false)]
        public bool ShowSystemViews
        {
            get { return fShowSystemViews; }
            set
            {
                if (fShowSystemViews != value)
                {
                    fShowSystemViews = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(true)]
        public bool ShowUserProcedures
        {
            get { return fShowUserProcedures; }
            set
            {
                if (fShowUserProcedures != value)
                {
                    fShowUserProcedures = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(false)]
        public bool ShowSystemProcedures
        {
            get { return fShowSystemProcedures; }
            set
            {
                if (fShowSystemProcedures != value)
                {
                    fShowSystemProcedures = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int DatabaseImageIndex
        {
            get { return fDatabaseImageIndex; }
            set
            {
                if (fDatabaseImageIndex != value)
                {
                    fDatabaseImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int SchemaImageIndex
        {
            get { return fSchemaImageIndex; }
            set
            {
                if (fSchemaImageIndex != value)
                {
                    fSchemaImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int TablesNodeImageIndex
        {
            get { return fTablesNodeImageIndex; }
            set
            {
                if (fTablesNodeImageIndex != value)
                {
                    fTablesNodeImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int UserTablesImageIndex
        {
            get { return fUserTablesImageIndex; }
            set
            {
                if (fUserTablesImageIndex != value)
                {
                    fUserTablesImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int SystemTablesImageIndex
        {
            get { return fSystemTablesImageIndex; }
            set
            {
                if (fSystemTablesImageIndex != value)
                {
                    fSystemTablesImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int ViewsNodeImageIndex
        {
            get { return fViewsNodeImageIndex; }
            set
            {
                if (fViewsNodeImageIndex != value)
                {
                    fViewsNodeImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int UserViewsImageIndex
        {
            get { return fUserViewsImageIndex; }
            set
            {
                if (fUserViewsImageIndex != value)
                {
                    fUserViewsImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int SystemViewsImageIndex
        {
            get { return fSystemViewsImageIndex; }
            set
            {
                if (fSystemViewsImageIndex != value)
                {
                    fSystemViewsImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int ProceduresNodeImageIndex
        {
            get { return fProceduresNodeImageIndex; }
            set
            {
                if (fProceduresNodeImageIndex != value)
                {
                    fProceduresNodeImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int UserProceduresImageIndex
        {
            get { return fUserProceduresImageIndex; }
            set
            {
                if (fUserProceduresImageIndex != value)
                {
                    fUserProceduresImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        [DefaultValue(-1)]
        public int SystemProceduresImageIndex
        {
            get { return fSystemProceduresImageIndex; }
            set
            {
                if (fSystemProceduresImageIndex != value)
                {
                    fSystemProceduresImageIndex = value;
                    NotifyUpdated();
                }
            }
        }

        #endregion

        #region Methods
        public override void Assign(object Source)
        {
            var source = Source as MetadataTreeOptions;
            if (source == null)
            {
                base.Assign(Source);
                return;
            }

            BeginUpdate();
            try
            {
                GroupingType = source.GroupingType;
                ImageList = source.ImageList;
                TreeVisible = source.TreeVisible;
                ShowUserTables = source.ShowUserTables;
                ShowSystemTables = source.ShowSystemTables;
                ShowUserViews = source.ShowUserViews;
                ShowSystemViews = source.ShowSystemViews;
                ShowUserProcedures = source.ShowUserProcedures;
                ShowSystemProcedures = source.ShowSystemProcedures;
                DatabaseImageIndex = source.DatabaseImageIndex;
                SchemaImageIndex = source.SchemaImageIndex;
                TablesNodeImageIndex = source.TablesNodeImageIndex;
                UserTablesImageIndex = source.UserTablesImageIndex;
                SystemTablesImageIndex = source.SystemTablesImageIndex;
                ViewsNodeImageIndex = source.ViewsNodeImageIndex;
                UserViewsImageIndex = source.UserViewsImageIndex;
                SystemViewsImageIndex = source.SystemViewsImageIndex;
                ProceduresNodeImageIndex = source.ProceduresNodeImageIndex;
                UserProceduresImageIndex = source.UserProceduresImageIndex;
                SystemProceduresImageIndex = source.SystemProceduresImageIndex;
            }
            finally
            {
                EndUpdate();
            }
        }
        #endregion

        public MetadataTreeOptions(QueryBuilder Owner)
            : base(null)
        {
            fQueryBuilder = Owner;
            fTreeVisible = true;
            fShowUserTables = true;
            fShowSystemTables = false;
            fShowUserViews = true;
            fShowSystemViews = false;
            fShowUserProcedures = true;
            fShowSystemProcedures = false;
            fDatabaseImageIndex = -1;
            fSchemaImageIndex = -1;
            fTablesNodeImageIndex = -1;
            fUserTablesImageIndex = -1;
            fSystemTablesImageIndex = -1;
            fViewsNodeImageIndex = -1;
            fUserViewsImageIndex = -1;
            fSystemViewsImageIndex = -1;
            fProceduresNodeImageIndex = -1;
            fUserProceduresImageIndex = -1;
            fSystemProceduresImageIndex = -1;
        }
    }
}
