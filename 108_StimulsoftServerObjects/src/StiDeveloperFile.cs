/*
 * Describes one downloadable file: its name, version, release type, extension, status, size, link
 * and publishing flags. The DefaultValue attributes only describe default values and set nothing
 * themselves, so the constructor assigns Type, Extension, Specification and Status explicitly.
 * Size, IsSourceCode and IsPublished keep the CLR defaults of zero and false.
 */
#region Usings

using System;
using System.ComponentModel;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperFile
    public class StiDeveloperFile : StiKeyObject
    {
        public string Name { get; set; }

        public string Version { get; set; }

        [DefaultValue(StiDeveloperFileType.Release)]
        public StiDeveloperFileType Type { get; set; }

        [DefaultValue(StiDeveloperFileExtension.Exe)]
        public StiDeveloperFileExtension Extension { get; set; }

        [DefaultValue(StiDeveloperFileSpecification.Unknown)]
        public StiDeveloperFileSpecification Specification { get; set; }

        [DefaultValue(StiDeveloperFileStatus.Trial)]
        public StiDeveloperFileStatus Status { get; set; }

        public DateTime Created { get; set; }

        [DefaultValue(0L)]
        public long Size { get; set; }

        public string Url { get; set; }

        [DefaultValue(false)]
        public bool IsSourceCode { get; set; }

        [DefaultValue(false)]
        public bool IsPublished { get; set; }


        public StiDeveloperFile()
        {
            // The creation time is taken in UTC at construction; a deserializer may overwrite it
            // afterwards.
            Created = DateTime.UtcNow;
            Type = StiDeveloperFileType.Release;
            Specification = StiDeveloperFileSpecification.Unknown;
            Extension = StiDeveloperFileExtension.Exe;
            Status = StiDeveloperFileStatus.Trial;
        }


        public override string ToString()
        {
            // Returns Name unchanged, so this is null when no name has been set.
            return Name;
        }
    }
    #endregion
}
