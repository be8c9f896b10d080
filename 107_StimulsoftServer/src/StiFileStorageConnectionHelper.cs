/*
 * Copies item content to and from files on disk. The item upload removes invalid file-name
 * characters, sets the extension from the item and loads the bytes: a rendered snapshot for report
 * templates, stored content otherwise. It then writes them under the storage item's path. The byte
 * upload creates the target directory first, and Download reads a file into an out parameter. The
 * byte upload and Download catch exceptions and return them as a failed task result.
 */
using System;
using System.IO;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiFileStorageConnectionHelper
    {
        #region Methods.Static
        public static StiTaskResult Upload(StiItem fromItem, StiFileStorageItem toItem, string fileName)
        {
            // Example: "Q1/Sales.pdf" becomes "Q1Sales.pdf" after cleaning, then "Q1Sales.mdz" for
            // a report template.
            fileName = CleanFileName(fileName);
            fileName = Path.ChangeExtension(fileName, GetFileExtension(fromItem));

            // A blank storage path fails here, before any content is loaded.
            if (string.IsNullOrWhiteSpace(toItem.Path))
                return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified($"{toItem.Name}.Path"));

            var content = GetContent(fromItem);

            fileName = Path.Combine(toItem.Path, fileName);

            return Upload(content, fileName);
        }

        public static StiTaskResult Upload(byte[] data, string fileName)
        {
            try
            {
                var dirInfo = Path.GetDirectoryName(fileName);
                // Missing directories, parents included, are created before the write.
                if (!Directory.Exists(dirInfo))
                    Directory.CreateDirectory(dirInfo);

                File.WriteAllBytes(Path.Combine(dirInfo, fileName), data);

                return StiTaskResult.MakeFine();
            }
            catch (Exception e)
            {
                return StiTaskResult.MakeWrong(e);
            }
        }

        public static StiTaskResult Download(string fileName, out byte[] content)
        {
            // Content stays null on every failure path.
            content = null;

            try
            {
                var dirInfo = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(dirInfo))
                    return StiTaskResult.MakeWrong(StiNotice.IsNotFound(dirInfo));

                var file = Path.Combine(dirInfo, fileName);

                if (!File.Exists(file))
                    return StiTaskResult.MakeWrong(StiNotice.IsNotFound(file));

                content = File.ReadAllBytes(fileName);

                return StiTaskResult.MakeFine();
            }
            catch (Exception e)
            {
                return StiTaskResult.MakeWrong(e);
            }
        }
        private static string GetFileExtension(StiItem item)
        {
            // Report templates are written as snapshots, so they take the mdz extension; other
            // items supply their own extension.
            if (item.Ident == StiItemIdent.ReportTemplateItem)
                return "mdz";

            return item.GetFileExtension();
        }
        private static byte[] GetContent(StiItem fromItem, string versionKey = null)
        {
            byte[] content;

            if (fromItem.Ident != StiItemIdent.ReportTemplateItem)
            {
                content = fromItem.Key.GetContent(versionKey);
            }
            else
            {
                content = GetReportSnapshot(fromItem, versionKey);
            }

            // Missing content becomes an empty array, so an empty file is written.
            if (content == null)
                content = new byte[0];

            return content;
        }

        private static byte[] GetReportSnapshot(StiItem fromItem, string versionKey = null)
        {
            var worker = new StiReportSnapshotWorker();
            return worker.GetArray(fromItem, versionKey);
        }

        private static string CleanFileName(string fileName)
        {
            // Removes, one Replace at a time, each character the platform disallows in file names.
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), String.Empty));
        }
        #endregion
    }
}
