/*
 * Generic keyed storage of T elements in a named table, with query building delegated to PriviVel.
 * Save and Create both give the element a key before writing and set IsStored to true after an
 * insert. Create tries a plain insert first and falls back to Save if that fails.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;

namespace Stimulsoft.Server
{
    internal abstract class StiDocumentTable<T> : IStiTable where T : StiKeyObject
    {
        public Type ElementType => typeof(T);

        public PriviVelType? DatabaseType { get; protected set; }

        public abstract string Name { get; }

        public virtual bool Exists(string key)
        {
            return PriviVel.SelectQuery(this).Where("Key", key).Any();
        }

        /// <summary>
        /// An empty key marks a new element: a key is generated and the row is inserted with no
        /// existence check. Otherwise Exists chooses between update and insert, so a caller-chosen
        /// key that is not yet in the table is inserted.
        /// </summary>
        public virtual void Save(T element)
        {
            var isNewKey = StiKeyHelper.IsEmptyKey(element.Key);
            element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);

            if (!isNewKey)
                element.IsStored = Exists(element.Key);

            if (!isNewKey && element.IsStored.Value)
            {
                PriviVel.UpdateQuery(this)
                    .SetValues(element)
                    .Where("Key", element.Key)
                    .Execute();
            }
            else
            {
                PriviVel.InsertQuery(this)
                    .Values(element)
                    .Execute();

                element.IsStored = true;
            }
        }

        /// <summary>
        /// Any exception from the insert, for example a row that already holds the key, is
        /// swallowed, and Save then updates or inserts instead.
        /// </summary>
        public virtual void Create(T element)
        {
            try
            {
                element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);

                PriviVel.InsertQuery(this)
                    .Values(element)
                    .Execute();

                element.IsStored = true;
            }
            catch
            {
                Save(element);
            }
        }

        public void Delete(T element)
        {
            Delete(element.Key);
        }

        public virtual void Delete(string key)
        {
            PriviVel.DeleteQuery(this)
                .Where("Key", key)
                .Execute();
        }

        public virtual int Count()
        {
            return PriviVel.SelectQuery(this).Count();
        }

        public virtual T Get(string key)
        {
            return PriviVel
                .SelectQuery(this)
                .Where("Key", key)
                .Get<T>();
        }
    }
}
