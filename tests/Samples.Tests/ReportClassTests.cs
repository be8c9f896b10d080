using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
using Xunit;

namespace Samples.Tests
{
    /// <summary>
    /// 017: the report class made from a template renders the rows of its business object.
    /// </summary>
    public class ReportClassTests
    {
        public class IndexLine
        {
            public string Chapter { get; set; }
            public string PageNum { get; set; }
            public bool IsMainChapter { get; set; }
            public string ChapterNumber { get; set; }
        }

        public class IndexData
        {
            public byte[] HeaderLogoBytes { get; set; }
            public List<IndexLine> IndexDataObjects { get; set; }
        }

        [Fact]
        public void ReportRendersTheRowsOfItsBusinessObject()
        {
            var report = new Reports.Report();
            report.Dictionary.RegBusinessObject("IndexData", new IndexData
            {
                IndexDataObjects = new List<IndexLine>
                {
                    new IndexLine { Chapter = "Introduction", PageNum = "3", IsMainChapter = true, ChapterNumber = "1" },
                    new IndexLine { Chapter = "Scope", PageNum = "4", IsMainChapter = false, ChapterNumber = "1.1" },
                }
            });

            report.Render(false);

            var texts = report.RenderedPages.Cast<StiPage>().SelectMany(p => p.GetComponents().OfType<StiText>()).ToList();
            var chapters = texts.Where(t => t.Name == "Text2").ToList();
            Assert.Equal(new[] { "Introduction", "Scope" }, chapters.Select(t => t.TextValue));
            Assert.Equal(new[] { "3", "4" }, texts.Where(t => t.Name == "Text3").Select(t => t.TextValue));
            Assert.Equal("Index", texts.Single(t => t.Name == "Text1").TextValue);
            // The main chapter's row is printed in bold Arial by the class's condition; the other keeps its design font.
            Assert.True(chapters[0].Font.Bold);
            Assert.False(chapters[1].Font.Bold);
        }
    }
}
