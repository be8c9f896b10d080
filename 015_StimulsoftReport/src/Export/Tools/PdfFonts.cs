#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The fonts of an export: finds the font files of the fonts of the system (in the font folders
    /// of Windows, Linux and macOS), reads their faces, keeps the faces that an export uses with
    /// the glyphs it used, and gives their font data.
    /// </summary>
    internal sealed class PdfFonts
    {
        #region Fields
        private static readonly object lockIndex = new object();
        private static List<FaceEntry> index;

        private readonly Dictionary<string, StiPdfFontFace> faces = new Dictionary<string, StiPdfFontFace>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the faces that the export used, in the order of their first use.
        /// </summary>
        public List<StiPdfFontFace> UsedFaces { get; } = new List<StiPdfFontFace>();
        #endregion

        #region Methods
        /// <summary>
        /// Gives the data of the font file of the face of the font (null when no file of the system
        /// holds the font): the face alone, cut to the glyphs that the export used unless
        /// wholeFont; with wholeCollection the whole file of a collection of faces.
        /// </summary>
        public void GetFontDataBuf(Font font, out byte[] buff, bool wholeFont, bool wholeCollection)
        {
            var face = GetFace(font);
            if (face == null)
            {
                buff = null;
                return;
            }
            buff = wholeCollection ? face.FileData : face.GetFontFile(wholeFont);
        }

        /// <summary>
        /// Forgets the faces and glyphs that the export used.
        /// </summary>
        public void Clear()
        {
            faces.Clear();
            UsedFaces.Clear();
        }

        /// <summary>
        /// Returns the face of the font: the file of its family with its bold and italic style,
        /// else the regular face of the family, else the face of a sans serif font; null when
        /// the system has no font files.
        /// </summary>
        public StiPdfFontFace GetFace(Font font)
        {
            var family = font.FontFamily.Name;
            var key = $"{family}|{font.Bold}|{font.Italic}";
            if (faces.TryGetValue(key, out var face))
                return face;

            var entry = FindEntry(family, font.Bold, font.Italic)
                ?? FindEntry(font.OriginalFontName, font.Bold, font.Italic)
                ?? FindEntry("Arial", font.Bold, font.Italic)
                ?? FindEntry("DejaVu Sans", font.Bold, font.Italic)
                ?? GetIndex().FirstOrDefault();

            if (entry != null)
            {
                face = faces.Values.FirstOrDefault(f => f.FileName == entry.FileName && f.FamilyName == entry.Family && f.Bold == entry.Bold && f.Italic == entry.Italic);
                if (face == null)
                {
                    face = new StiPdfFontFace(entry.FileName, File.ReadAllBytes(entry.FileName), entry.Offset);
                    UsedFaces.Add(face);
                }
            }
            faces[key] = face;
            return face;
        }

        private static FaceEntry FindEntry(string family, bool bold, bool italic)
        {
            if (string.IsNullOrEmpty(family)) return null;

            var entries = GetIndex().Where(e => string.Equals(e.Family, family, StringComparison.OrdinalIgnoreCase)).ToList();
            return entries.FirstOrDefault(e => e.Bold == bold && e.Italic == italic)
                ?? entries.FirstOrDefault(e => !e.Bold && !e.Italic)
                ?? entries.FirstOrDefault();
        }

        /// <summary>
        /// Returns the faces of the font files of the system, read once.
        /// </summary>
        private static List<FaceEntry> GetIndex()
        {
            lock (lockIndex)
            {
                if (index != null) return index;

                index = new List<FaceEntry>();
                foreach (var folder in GetFontFolders().Where(Directory.Exists))
                {
                    IEnumerable<string> files;
                    try
                    {
                        files = Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories).ToList();
                    }
                    catch (IOException)
                    {
                        continue;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        continue;
                    }

                    foreach (var file in files)
                    {
                        var extension = Path.GetExtension(file).ToLowerInvariant();
                        if (extension != ".ttf" && extension != ".otf" && extension != ".ttc") continue;

                        try
                        {
                            var data = File.ReadAllBytes(file);
                            foreach (var offset in StiPdfFontFace.GetFaceOffsets(data))
                            {
                                var face = new StiPdfFontFace(file, data, offset);
                                if (face.FamilyName != null)
                                    index.Add(new FaceEntry { FileName = file, Offset = offset, Family = face.FamilyName, Bold = face.Bold, Italic = face.Italic });
                            }
                        }
                        catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is IndexOutOfRangeException)
                        {
                        }
                    }
                }
                return index;
            }
        }

        private static IEnumerable<string> GetFontFolders()
        {
            var folders = new List<string>();
            var system = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            if (!string.IsNullOrEmpty(system)) folders.Add(system);

            var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (!string.IsNullOrEmpty(local)) folders.Add(Path.Combine(local, "Microsoft", "Windows", "Fonts"));

            var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (!string.IsNullOrEmpty(home))
            {
                folders.Add(Path.Combine(home, ".fonts"));
                folders.Add(Path.Combine(home, ".local", "share", "fonts"));
                folders.Add(Path.Combine(home, "Library", "Fonts"));
            }
            folders.Add("/usr/share/fonts");
            folders.Add("/usr/local/share/fonts");
            folders.Add("/Library/Fonts");
            folders.Add("/System/Library/Fonts");
            return folders.Distinct();
        }
        #endregion

        #region class FaceEntry
        private sealed class FaceEntry
        {
            public string FileName { get; set; }

            public int Offset { get; set; }

            public string Family { get; set; }

            public bool Bold { get; set; }

            public bool Italic { get; set; }
        }
        #endregion
    }
}
