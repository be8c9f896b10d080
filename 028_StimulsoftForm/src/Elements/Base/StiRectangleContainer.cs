/*
 * Element that owns an ordered, observable list of child elements and enumerates them. Any change
 * to that list raises the container's own change notification for Elements through StiElement's
 * notification path. Serialization and cloning build on StiElement's by writing, reading and
 * cloning the children. Derived classes supply the size of the content area.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements.Base
{
    public abstract class StiRectangleContainer : StiElement, IEnumerable<StiElement>
    {
        #region Methods
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteListOfStiFormObjects(nameof(this.Elements), this.Elements);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            base.LoadFromSerializedObject(objectToLoadFrom);

            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Elements):
                        // The loaded list replaces the collection through the private setter,
                        // which moves the change subscription. Replacing the collection raises no
                        // notification itself; only later changes to the new collection do.
                        this.Elements = new ObservableCollection<StiElement>(objectToLoadFrom.ReadAsListOfBaseFormObjects<StiElement>(propertyName));
                        break;
                }
            }
        }

        /// <summary>
        /// After the memberwise copy, the clone still points at this container's collection.
        /// Assigning a new collection of cloned children detaches the clone's own handler from the
        /// shared collection and attaches it to the new one. The source container's subscription is
        /// left in place.
        /// </summary>
        public override object Clone()
        {
            var clone = (StiRectangleContainer)base.Clone();

            clone.Elements = new ObservableCollection<StiElement>(this.Elements.Select(element => (StiElement)element.Clone()));

            return clone;
        }

        public IEnumerator<StiElement> GetEnumerator()
        {
            return this.Elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public ObservableCollection<StiElement> Elements
        {
            get { return this.elements; }
            private set
            {
                // Unsubscribing first stops a replaced collection from still notifying this
                // container.
                this.elements.CollectionChanged -= this.ElementsCollectionChanged;

                this.elements = value;

                this.elements.CollectionChanged += this.ElementsCollectionChanged;
            }
        }

        public abstract decimal ContentAreaWidth { get; }

        public abstract decimal ContentAreaHeight { get; }

        public bool Contains(StiElement element)
        {
            return this.Elements.Contains(element);
        }

        /// <summary>
        /// Every collection event maps to the single name Elements, so each one counts as one
        /// pending update while updates are locked.
        /// </summary>
        private void ElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.InvokeChangeNotification(nameof(this.Elements));
        }
        #endregion Methods

        #region Fields
        private ObservableCollection<StiElement> elements;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The field is created and subscribed here because the Elements setter dereferences the
        /// old collection.
        /// </summary>
        protected StiRectangleContainer()
        {
            this.elements = new ObservableCollection<StiElement>();

            this.elements.CollectionChanged += this.ElementsCollectionChanged;
        }
        #endregion Constructors
    }
}
