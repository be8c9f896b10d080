using System;
using System.ComponentModel;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The base of the query builder's option and metadata objects: a change calls NotifyUpdated,
    /// which raises Update (and OnUpdated) at once, or once at the last EndUpdate when changes are
    /// made between BeginUpdate and EndUpdate; the parent object hears of its children's changes.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UpdatablePersistent
    {
        #region Fields
        private readonly UpdatablePersistent fParent;
        private int fUpdateCount;
        private bool fUpdated;
        #endregion

        #region Properties
        [Browsable(false)]
        public UpdatablePersistent Parent
        {
            get { return fParent; }
        }

        [Browsable(false)]
        public bool IsUpdating
        {
            get { return fUpdateCount > 0; }
        }
        #endregion

        #region Events
        public event EventHandler Update;
        #endregion

        #region Methods
        public void RegisterUpdateNotification(EventHandler handler)
        {
            Update += handler;
        }

        public void UnregisterUpdateNotification(EventHandler handler)
        {
            Update -= handler;
        }

        public void BeginUpdate()
        {
            fUpdateCount++;
        }

        public void EndUpdate()
        {
            if (fUpdateCount > 0 && --fUpdateCount == 0 && fUpdated)
                DoUpdated();
        }

        public void NotifyUpdated()
        {
            if (fUpdateCount > 0)
                fUpdated = true;
            else
                DoUpdated();
        }

        private void DoUpdated()
        {
            fUpdated = false;
            OnUpdated();
            Update?.Invoke(this, EventArgs.Empty);
            fParent?.NotifyUpdated();
        }

        protected virtual void OnUpdated()
        {
        }

        /// <summary>
        /// Copies the settings of another object of the same kind; the kinds override it.
        /// </summary>
        public virtual void Assign(object Source)
        {
        }
        #endregion

        public UpdatablePersistent(UpdatablePersistent AParent)
        {
            fParent = AParent;
        }
    }
}
