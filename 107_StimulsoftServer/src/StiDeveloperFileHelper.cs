/*
 * Builds the list of developer files that the command's session may see. Supervisors get every
 * stored file, unfiltered and with URLs left as stored. Other users' files pass through a chain of
 * filters: specification, published flag, success status, an optional latest-version check, an
 * optional type check, and finally the active products of the session's workspace. Each remaining
 * file then gets a download URL bound to the command's session key. Each filter returns a new
 * list, while FillUrls changes the file objects in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    static class StiDeveloperFileHelper
    {
        public static List<StiDeveloperFile> GetFiles(StiCommand command, bool filterByCurrentVersion = false, StiDeveloperFileType? filterByType = null)
        {
            var files = StiDeveloperFiles.Table.FetchAll();

            // This return comes before releases are loaded and before FillUrls runs, so
            // supervisors skip both.
            if (SessionKey.Do(command).IsSupervisor)
                return files;//kann alle files sehen

            // Releases are loaded once and shared by every IsAllowed call in the product filter.
            var releases = StiDeveloperReleaseHelper.GetReleases();

            files = FilterBySpecification(files);
            files = FilterByPublished(files);
            files = FilterByStatus(files);
            files = FilterByCurrentVersion(files, filterByCurrentVersion);
            files = FilterByType(files, filterByType);
            // The product filter runs after the cheaper filters, so IsAllowed sees fewer files.
            files = FilterByProduct(files, SessionKey.Do(command).WorkspaceKey, releases);
            // The raw command.SessionKey string is embedded in each URL.
            files = FillUrls(files, command.SessionKey);

            return files;
        }

        private static List<StiDeveloperFile> FilterBySpecification(List<StiDeveloperFile> files)
        {
            // Drops files whose specification is Obsolete or None, so no file left over can match
            // a product that Convert maps to Obsolete.
            return files.Where(f => f.Specification != StiDeveloperFileSpecification.Obsolete && f.Specification != StiDeveloperFileSpecification.None).ToList();
        }

        private static List<StiDeveloperFile> FilterByPublished(List<StiDeveloperFile> files)
        {
            return files.Where(f => f.IsPublished == true).ToList();
        }

        private static List<StiDeveloperFile> FilterByStatus(List<StiDeveloperFile> files)
        {
            return files.Where(f => f.Status == StiDeveloperFileStatus.Success).ToList();
        }

        private static List<StiDeveloperFile> FilterByCurrentVersion(List<StiDeveloperFile> files, bool filterByCurrentVersion)
        {
            if (!filterByCurrentVersion)
            {
                return files;
            }
            var latestRelease = StiDeveloperReleaseHelper.GetLatestRelease();

            // Keeps only files whose Version equals the latest release's Version; GetLatestRelease
            // runs only when the flag is set.
            return files.Where(f => f.Version == latestRelease.Version).ToList();
        }

        private static List<StiDeveloperFile> FilterByType(List<StiDeveloperFile> files, StiDeveloperFileType? filterByType)
        {
            if (filterByType == null)
            {
                return files;
            }
            // For Full or Delta the file's type must equal the requested type. Any other requested
            // value matches no file and yields an empty list.
            return files.Where(f => (f.Type == StiDeveloperFileType.Full && filterByType == StiDeveloperFileType.Full) || (f.Type == StiDeveloperFileType.Delta && filterByType == StiDeveloperFileType.Delta)).ToList();
        }

        private static List<StiDeveloperFile> FilterByProduct(List<StiDeveloperFile> files, string workspaceKey, List<StiDeveloperRelease> releases)
        {
            // Where is not materialized, so the IsActive filter runs again for each file inside
            // Any, though FetchAll itself is called once.
            var products = StiDeveloperProducts.Table.FetchAll(workspaceKey).Where(p => p.IsActive);

            // A file stays if at least one active product allows it. Any stops at the first match,
            // so later products are not checked for that file.
            return files.Where(f => products.Any(p => IsAllowed(f, p, releases))).ToList();
        }

        /// <summary>
        /// Allows a file only if four things hold: the product's mapped specification equals the
        /// file's; a release with the file's version exists; that release was not created after the
        /// product's ExpiredDate; and the product covers source code when the file is source code.
        /// A release created exactly at ExpiredDate still passes, since the check uses a strict
        /// less-than.
        /// </summary>
        private static bool IsAllowed(StiDeveloperFile file, StiDeveloperProduct product, List<StiDeveloperRelease> releases)
        {
            var spec = Convert(product.Ident);

            if (spec != file.Specification)
            {
                return false;
            }

            var release = releases.FirstOrDefault(r => r.Version == file.Version);

            if (release == null || product.ExpiredDate < release.Created)
            {
                return false;
            }

            if (product.SourceCode == StiDeveloperSourceCode.Source)
            {
                return true;
            }

            // Products without source code only see files whose IsSourceCode is false.
            return file.IsSourceCode == false;
        }

        /// <summary>
        /// Maps a product ident to the file specification it unlocks; Flash products map to
        /// Obsolete. An unlisted ident throws StiNotSupportedException, which stops the whole
        /// GetFiles call, but only when Any actually reaches that product for some file.
        /// </summary>
        private static StiDeveloperFileSpecification Convert(StiDeveloperProductIdent ident)
        {
            switch (ident)
            {
                case StiDeveloperProductIdent.Java_Viewer_Html5:
                    return StiDeveloperFileSpecification.Java_Viewer;

                case StiDeveloperProductIdent.Java_Designer_Html5:
                    return StiDeveloperFileSpecification.Java_Designer;

                case StiDeveloperProductIdent.Java_Dashboard_Designer:
                    return StiDeveloperFileSpecification.Java_Dashboard_Designer;

                case StiDeveloperProductIdent.Java_Dashboard_Viewer:
                    return StiDeveloperFileSpecification.Java_Dashboard_Viewer;

                case StiDeveloperProductIdent.Java_Dashboard_Report:
                    return StiDeveloperFileSpecification.Java_Dashboard_Report;

                case StiDeveloperProductIdent.DotNet_Designer_Mvc:
                    return StiDeveloperFileSpecification.DotNet_Designer_Mvc;

                case StiDeveloperProductIdent.DotNet_Designer_Mvc_Lite:
                    return StiDeveloperFileSpecification.DotNet_Designer_Mvc_Lite;

                case StiDeveloperProductIdent.DotNet_Viewer_Mvc:
                    return StiDeveloperFileSpecification.DotNet_Viewer_Mvc;

                case StiDeveloperProductIdent.Java_Designer_Js:
                    return StiDeveloperFileSpecification.Java_Designer_Fx;

                case StiDeveloperProductIdent.Php_Report:
                    return StiDeveloperFileSpecification.Php_Report;

                case StiDeveloperProductIdent.Node_Report:
                    return StiDeveloperFileSpecification.Node_Report;

				case StiDeveloperProductIdent.Java_Designer_Js_Community:
                    return StiDeveloperFileSpecification.Java_Designer_Fx_Community;

                case StiDeveloperProductIdent.Java_Designer_Js_React:
                    return StiDeveloperFileSpecification.Java_Designer_Fx_React;

                case StiDeveloperProductIdent.Java_Designer_Js_React_Community:
                    return StiDeveloperFileSpecification.Java_Designer_Fx_React_Community;

                case StiDeveloperProductIdent.Java_Designer_Js_Angular:
                    return StiDeveloperFileSpecification.Java_Designer_Fx_Angular;

                case StiDeveloperProductIdent.Java_Designer_Js_Angular_Community:
                    return StiDeveloperFileSpecification.Java_Designer_Fx_Angular_Community;

                case StiDeveloperProductIdent.Java_Viewer_Js:
                    return StiDeveloperFileSpecification.Java_Viewer_Fx;

                case StiDeveloperProductIdent.Java_Viewer_Js_React:
                    return StiDeveloperFileSpecification.Java_Viewer_Fx_React;

                case StiDeveloperProductIdent.Java_Viewer_Js_Angular:
                    return StiDeveloperFileSpecification.Java_Viewer_Fx_Angular;

                case StiDeveloperProductIdent.Java_Viewer_Js_Core:
                    return StiDeveloperFileSpecification.Java_Viewer_Fx_Core;

                case StiDeveloperProductIdent.Java_Viewer_Js_Core_React:
                    return StiDeveloperFileSpecification.Java_Viewer_Fx_Core_React;

                case StiDeveloperProductIdent.Java_Viewer_Flash:
                case StiDeveloperProductIdent.Java_Designer_Flash:
                case StiDeveloperProductIdent.Php_Viewer_Flash:
                case StiDeveloperProductIdent.Php_Designer_Flash:
                case StiDeveloperProductIdent.DotNet_Viewer_Flash:
                case StiDeveloperProductIdent.DotNet_Designer_Flash:
                    return StiDeveloperFileSpecification.Obsolete;

				default:
                    throw new StiNotSupportedException(ident.ToString());
            }
        }

        private static List<StiDeveloperFile> FillUrls(List<StiDeveloperFile> files, string sessionKey)
        {
            // ForEach changes the file objects in place and returns the same list instance.
            files.ForEach(file => file.Url = StiDeveloperFileUrl.Create(file.Key, sessionKey));

            return files;
        }       
    }
}
