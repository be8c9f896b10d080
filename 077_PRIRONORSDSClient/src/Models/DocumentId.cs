/*
 * Value type pairing a document ID with a revision, compared by value. The constructor keeps one
 * rule: the ID is empty exactly when the revision is 0, which is the Empty value.
 */
using System;

namespace PRIRONOR.SDS.Client.Models
{
    /// <summary>
    /// Identifies a document version in SDS
    /// </summary>
    public struct DocumentId : IEquatable<DocumentId>
    {
        public static readonly DocumentId Empty = new DocumentId(null, 0);

        /// <summary>
        /// The document id
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// The document revision
        /// </summary>
        public uint Revision { get; }

        public DocumentId(string id, uint revision)
        {
            bool idIsEmpty = string.IsNullOrEmpty(id);
            // For example, ("abc", 0) throws ArgumentOutOfRangeException, (null, 2) throws
            // ArgumentNullException, and (null, 0) yields an empty ID.
            if (idIsEmpty && revision != 0) throw new ArgumentNullException(nameof(id));
            if (revision == 0 && !idIsEmpty) throw new ArgumentOutOfRangeException(nameof(revision));
            Id = id ?? string.Empty;
            Revision = revision;
        }

        public bool Equals(DocumentId other)
        {
            // Compares IDs with ordinal, case-sensitive string equality, so "ABC" and "abc"
            // differ.
            return Id == other.Id && Revision == other.Revision;
        }

        public override bool Equals(object obj)
        {
            return obj is DocumentId && Equals((DocumentId) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The null check covers default(DocumentId), whose Id was never set; unchecked
                // lets the multiply by 397 wrap instead of throwing.
                return ((Id != null ? Id.GetHashCode() : 0)*397) ^ (int) Revision;
            }
        }

        public static bool operator ==(DocumentId left, DocumentId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DocumentId left, DocumentId right)
        {
            return !left.Equals(right);
        }
    }
}
