/*
 * Typed list of wizard pages that mirrors inserts, removals and clears into its StiWizard's
 * Controls. Adding a page to the list therefore also adds it as a child control, and removing or
 * clearing takes it away again. While LockActions is true, mirroring is off and the list can
 * change without touching the controls. The parent is set once in the constructor, and mirroring
 * needs it to be non-null.
 */
using System.Collections;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Represents a collection of wizard pages in the StiWizard control.
    /// </summary>
    public class StiWizardPageCollection : CollectionBase
    {
        #region Properties
        private StiWizard parent;

        internal bool LockActions { get; set; } = false;

        #endregion

        #region Methods
        public void Add(StiWizardPage page)
        {
            List.Add(page);
        }

        public void AddRange(StiWizardPage[] pages)
        {
            foreach (StiWizardPage page in pages) Add(page);
        }

        public void AddRange(StiWizardPageCollection pages)
        {
            foreach (StiWizardPage page in pages) Add(page);
        }

        public bool Contains(StiWizardPage page)
        {
            return List.Contains(page);
        }

        public int IndexOf(StiWizardPage page)
        {
            return List.IndexOf(page);
        }

        public void Insert(int index, StiWizardPage page)
        {
            List.Insert(index, page);
        }

        public void Remove(StiWizardPage page)
        {
            List.Remove(page);
        }

        public StiWizardPage this[int index]
        {
            get { return (StiWizardPage)List[index]; }
            // Replacing a page through the indexer goes through OnSet, not OnInsert or OnRemove,
            // so the wizard's Controls are left unchanged.
            set { List[index] = value; }
        }
        #endregion

        #region Event handlers
        protected override void OnInsert(int index, object value)
        {
            if (LockActions)
                return;

            // The page is appended to the end of Controls, and index is not used, so the control
            // order can differ from the list order.
            parent.Controls.Add(value as Control);
            return;
        }

        protected override void OnRemove(int index, object value)
        {
            if (LockActions)
                return;

            parent.Controls.Remove(value as Control);
        }

        protected override void OnClear()
        {
            if (LockActions)
                return;

            int index = 0;
            // The index moves forward only past controls that are not pages, because each removal
            // shifts later controls down. For example, with [page, button, page], index 0 is
            // removed, the button then sits at index 0 and is skipped, and the last page is
            // removed. Every page in Controls is removed, including any page that is not in the
            // list.
            while (index < parent.Controls.Count)
            {
                Control control = parent.Controls[index];
                if (control is StiWizardPage)
                {
                    parent.Controls.Remove(control);
                }
                else
                {
                    index++;
                }
            }
        }
        #endregion

        public StiWizardPageCollection() : this(null)
        {
        }

        public StiWizardPageCollection(StiWizard parent)
        {
            this.parent = parent;
        }
    }
}
