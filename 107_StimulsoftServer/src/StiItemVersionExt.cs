/*
 * Maps an item key, plus an optional version key, to a version record in the version table, then
 * reads or writes that version's bytes in the resource store under the version's own key. Read
 * methods resolve the version first and return null when there is none. Write methods check
 * whether a record already exists for the incoming key, settle the key through StiKeyHelper, write
 * the bytes, and then either create or save the version record. Every content method passes a
 * StiServerException through unchanged and wraps any other exception in one.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;
using System.IO;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static class StiItemVersionExt
    {
        #region Methods
        /// <summary>
        /// The lookup is delegated straight to the version table, and a null versionKey is handed
        /// on unchanged; what null selects is decided by the table.
        /// </summary>
        public static StiItemVersion Get(this string itemKey, string versionKey = null)
        {
            return StiItemVersions.Table.Get(itemKey, versionKey);
        }

        /// <summary>
        /// Adds up the stored byte size of every version of the item. Null version entries and
        /// versions with no resource size add nothing. For example, versions sized 100, missing and
        /// 50 give 150, and an item with no versions gives 0.
        /// </summary>
        internal static long GetSize(this string itemKey)
        {
            var versions = StiItemVersions.Table.FetchAll(itemKey);

            var size = 0L;

            foreach (var version in versions)
            {
                if (version != null)
                {
                    var s = StiItems.Resource.GetSize(version.Key);

                    if (s != null)
                        size += s.Value;
                }
            }

            return size;
        }

        /// <summary>
        /// Returns null when the version record is not found; otherwise it returns whatever size
        /// the resource store reports, which can also be null.
        /// </summary>
        internal static long? GetSize(this string itemKey, string versionKey)
        {
            var version = Get(itemKey, versionKey);
            if (version == null) return null;

            return StiItems.Resource.GetSize(version.Key);
        }
        #endregion

        #region Methods.Resource
        /// <summary>
        /// A ranged read happens only when both offset and length are given. If just one of them is
        /// supplied, for example offset 10 with a null length, the whole content is returned.
        /// </summary>
        internal static byte[] GetContent(this string itemKey, string versionKey = null, long? offset = null, long? length = null)
        {
            try
            {
                var version = Get(itemKey, versionKey);
                if (version == null) return null;

                if (offset == null || length == null)
                    return StiItems.Resource.Get(version.Key);
                else
                    return StiItems.Resource.Get(version.Key, offset.Value, length.Value);
            }
            catch (StiServerException)
            {
                // Server exceptions are rethrown as they are so they are not wrapped twice; any
                // other exception is wrapped below, keeping its message and the original as the
                // inner exception.
                throw;
            }
            catch (Exception exc)
            {
                throw new StiServerException(exc.Message, exc);
            }
        }

        /// <summary>
        /// Returns null when no matching version exists, before the resource store is touched.
        /// </summary>
        internal static string GetCheckSum(this string itemKey, string versionKey = null)
        {
            try
            {
                var version = Get(itemKey, versionKey);
                if (version == null) return null;

                return StiItems.Resource.GetCheckSum(version.Key);
            }
            catch (StiServerException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new StiServerException(exc.Message, exc);
            }
        }

        /// <summary>
        /// Reserves a resource of the given size for the version and records the version, returning
        /// the key that was finally used.
        /// </summary>
        internal static string CreateContent(this StiItemVersion version, long size)
        {
            try
            {
                // The existing record is looked up with the incoming key before it is replaced. A
                // value that is not a key skips the lookup, so a new row is created.
                var exists = StiKeyHelper.IsKey(version.Key) ? StiItemVersions.Table.Get(version.Key) : null;
                version.Key = StiKeyHelper.GetOrGeneratedKey(version.Key);

                // The resource is written before the table row, so if this call throws, no version
                // record is created or saved.
                StiItems.Resource.Create(version.Key, size);

                if (exists == null)
                {
                    StiItemVersions.Table.Create(version);
                }
                else
                {
                    version.Description = version.Description;
                    version.UserName = version.UserName;
                    StiItemVersions.Table.Save(version);
                }

                return version.Key;
            }
            catch (StiServerException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new StiServerException(exc.Message, exc);
            }
        }

        /// <summary>
        /// With isAppend set, the bytes are added to the end of the existing resource; otherwise
        /// the resource content is replaced by content.
        /// </summary>
        internal static string InsertContent(this StiItemVersion version, byte[] content, bool isAppend = false)
        {
            try
            {
                var exists = StiKeyHelper.IsKey(version.Key) ? StiItemVersions.Table.Get(version.Key) : null;
                version.Key = StiKeyHelper.GetOrGeneratedKey(version.Key);

                if (isAppend)
                {
                    var size = StiItems.Resource.GetSize(version.Key) ?? 0;
                    StiItems.Resource.Append(version.Key, content);
                }
                else
                    StiItems.Resource.Save(version.Key, content);

                // A record found under the incoming key is saved again, and any other case inserts
                // a new version row.
                if (exists == null)
                {
                    StiItemVersions.Table.Create(version);
                }
                else
                {
                    version.Description = version.Description;
                    version.UserName = version.UserName;
                    StiItemVersions.Table.Save(version);
                }

                return version.Key;
            }
            catch (StiServerException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new StiServerException(exc.Message, exc);
            }
        }

        /// <summary>
        /// Writes content into the version's resource starting at offset, then creates or saves the
        /// version record in the same way as the other write methods.
        /// </summary>
        internal static string PutContent(this StiItemVersion version, byte[] content, long offset)
        {
            try
            {
                var exists = StiKeyHelper.IsKey(version.Key) ? StiItemVersions.Table.Get(version.Key) : null;
                version.Key = StiKeyHelper.GetOrGeneratedKey(version.Key);

                StiItems.Resource.Put(version.Key, offset, content);

                if (exists == null)
                {
                    StiItemVersions.Table.Create(version);
                }
                else
                {
                    version.Description = version.Description;
                    version.UserName = version.UserName;
                    StiItemVersions.Table.Save(version);
                }

                return version.Key;
            }
            catch (StiServerException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new StiServerException(exc.Message, exc);
            }
        }

        /// <summary>
        /// Writes only to the resource store and creates no version record. It returns the key that
        /// GetOrGeneratedKey produced so the caller can refer to the stored bytes.
        /// </summary>
        internal static string SaveContent(string workspaceKey, string versionKey, byte[] content)
        {
            try
            {
                versionKey = StiKeyHelper.GetOrGeneratedKey(versionKey);

                StiItems.Resource.Save(versionKey, content);

                return versionKey;
            }
            catch (StiServerException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new StiServerException(exc.Message, exc);
            }
        }
        #endregion
    }
}
