using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiReportManifestHelper
    {
        /// <summary>
        /// Returns value of pagination flag for specified report. If flag is not set returns value by content.
        /// </summary>
        public static bool GetPagination(string itemKey, string versionKey = null)
        {
            var manifest = StiReportManifests.Table.Get(itemKey, versionKey);

            // A missing manifest falls back to the content check.
            return GetPagination(manifest, itemKey, versionKey);
        }

        /// <summary>
        /// Returns value of pagination flag for specified report. If flag is not set returns value by content.
        /// </summary>
        public static bool GetPagination(StiReportManifest manifest, string itemKey, string versionKey = null)
        {
            // An explicit manifest flag takes priority over inspecting the stored pages.
            if (manifest != null)
                if (manifest.Pagination != null)
                    return manifest.Pagination.GetValueOrDefault();

            // With no version key, the version returned for a null key is used; if none exists the
            // result is false.
            if (StiKeyHelper.IsEmptyKey(versionKey))
            {
                var version = StiItemVersionExt.Get(itemKey, null);
                versionKey = version?.Key;
            }

            // True only when the resolved version has at least one stored page record.
            return StiKeyHelper.IsKey(versionKey)
                && StiReportPages.Table.Count(versionKey) > 0;
        }

        /// <summary>
        /// Returns engine type value of pagination flag for specified report. If flag is not set returns value by content.
        /// </summary>
        public static StiEngineType GetEngineType(string itemKey, string versionKey = null)
        {
            // As in GetPagination, a missing manifest still falls through to inspecting the
            // content.
            return GetEngineType(StiReportManifests.Table.Get(itemKey, versionKey), itemKey, versionKey);
        }

        /// <summary>
        /// Returns engine type value of pagination flag for specified report. If flag is not set returns value by content.
        /// </summary>
        public static StiEngineType GetEngineType(StiReportManifest manifest, string itemKey, string versionKey = null)
        {
            if (manifest != null)
                if (manifest.EngineType != null)
                    return manifest.EngineType.GetValueOrDefault();

            if (StiKeyHelper.IsEmptyKey(versionKey))
            {
                var version = StiItemVersionExt.Get(itemKey, null);
                versionKey = version?.Key;
            }

            var content = StiItemVersionExt.GetContent(itemKey, versionKey, null, null);

            // Missing or empty content defaults to the new engine.
            if (content == null || content.Length == 0)
                return StiEngineType.EngineV2;

            var report = new StiReport();
            report.LoadDocument(content);

            // Any engine version other than EngineV2 is reported as the old engine.
            return report.EngineVersion != Stimulsoft.Report.Engine.StiEngineVersion.EngineV2
                ? StiEngineType.EngineV1
                : StiEngineType.EngineV2;
        }

        public static byte[] Save(StiReportManifest manifest)
        {
            // The manifest is stored as a packed string, which Load reverses with UnpackToString.
            return CydeRoer.PackToBytes(manifest.SaveToString(), true);
        }

        public static void Load(StiReportManifest manifest, byte[] datas)
        {
            var xmlString = CydeRoer.UnpackToString(datas);

            // Unpacked data that is empty leaves the manifest with its current values.
            if (string.IsNullOrEmpty(xmlString)) return;

            manifest.LoadFromString(xmlString);
        }

        /// <summary>
        /// Always returns a manifest; for empty data it is a fresh default instance.
        /// </summary>
        public static StiReportManifest Load(byte[] datas)
        {
            var manifest = new StiReportManifest();
            Load(manifest, datas);

            return manifest;
        }
    }
}
