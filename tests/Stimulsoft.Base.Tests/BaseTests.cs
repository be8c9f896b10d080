using System.IO;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stimulsoft.Base.Tests
{
    public class PackerTests
    {
        [Fact]
        public void ReportTextPacksAndUnpacks()
        {
            var text = "<StiSerializer version=\"1.02\" application=\"StiReport\">" + new string('x', 2000) + "</StiSerializer>";

            var packed = CydeRoer.PackToBytes(text, true);

            Assert.True(packed.Length < text.Length);
            Assert.Equal(text, CydeRoer.UnpackToString(packed));
        }

        [Fact]
        public void UnpackPassesUnpackedDataThrough()
        {
            var plain = CydeRoer.PackToBytes("plain text", false);

            Assert.Equal("plain text", CydeRoer.UnpackToString(plain));
            Assert.Equal("ä€", Encoding.UTF8.GetString(CydeRoer.UnpackFromString(CydeRoer.PackToString(Encoding.UTF8.GetBytes("ä€")))));
        }
    }

    public class SerializerTests
    {
        [StiSerializable]
        public class Holder
        {
            [StiSerializable(StiSerializationVisibility.List)]
            public StiAppExpressionCollection Expressions { get; } = new StiAppExpressionCollection();

            [StiSerializable]
            public string Title { get; set; }

            [StiSerializable]
            public System.Type ValueType { get; set; }
        }

        [Fact]
        public void ObjectWrittenAndReadThroughSerializer()
        {
            var source = new Holder { Title = "Orders", ValueType = typeof(decimal) };
            source.Expressions.Add("Text", "{Orders.Name}");
            source.Expressions.Add("Enabled", "true");

            var writer = new StringWriter();
            new StiSerializing().Serialize(source, writer, "StiReport");

            var target = new Holder();
            new StiSerializing().Deserialize(target, new StringReader(writer.ToString()), "StiReport");

            Assert.Equal("Orders", target.Title);
            Assert.Equal(typeof(decimal), target.ValueType);
            Assert.Equal(2, target.Expressions.Count);
            Assert.Equal("{Orders.Name}", target.Expressions[0].Expression);
            Assert.Equal("Enabled", target.Expressions[1].Name);
        }
    }

    public class LocalizationTests
    {
        [Fact]
        public void TextComesFromLoadedLanguageElseKey()
        {
            StiLocalization.LoadDefaultLocalization();
            Assert.Equal("Name", StiLocalization.Get("PropertyMain", "Name"));

            var manager = new StiLocalizationManager();
            manager.Add("PropertyMain", "Name", "Nom");
            var stream = new MemoryStream();
            manager.Save(stream);

            try
            {
                StiLocalization.Load(new MemoryStream(stream.ToArray()));

                Assert.Equal("Nom", StiLocalization.Get("PropertyMain", "Name"));
                Assert.Equal("Nom", StiLocalization.PropertyMain.Name);
                Assert.Equal("Alias", StiLocalization.Get("PropertyMain", "Alias"));
                Assert.Null(StiLocalization.Get("PropertyMain", "Alias", false));
            }
            finally
            {
                StiLocalization.LoadDefaultLocalization();
            }
        }
    }
}

namespace Stimulsoft.Base.Tests
{
    public class JsonTests
    {
        [Fact]
        public void ExpressionsWrittenAndReadThroughJson()
        {
            var source = new StiAppExpressionCollection();
            source.Add("Text", "{Orders.Name}");
            source.Add("Tag", null);

            var json = source.SaveToJsonObject(StiJsonSaveMode.Report).ToString();

            var target = new StiAppExpressionCollection();
            target.LoadFromJsonObject(Newtonsoft.Json.Linq.JObject.Parse(json));

            Assert.Equal(2, target.Count);
            Assert.Equal("{Orders.Name}", target[0].Expression);
            Assert.Null(target[1].Expression);
            Assert.Null(new StiAppExpressionCollection().SaveToJsonObject(StiJsonSaveMode.Report));
        }

        [Fact]
        public void JsonTextBecomesTablesWithTypedColumns()
        {
            var dataSet = StiJsonToDataSetConverterV3.GetDataSet(
                "{\"orders\":[{\"id\":1,\"price\":12.50,\"paid\":true,\"name\":\"Ann\",\"huge\":1e300},{\"id\":2,\"price\":3,\"paid\":false,\"name\":\"Bob\",\"huge\":2}]}");

            var orders = dataSet.Tables["orders"];
            Assert.Equal(2, orders.Rows.Count);
            Assert.Equal(typeof(decimal), orders.Columns["price"].DataType);
            Assert.Equal(12.5m, orders.Rows[0]["price"]);
            Assert.Equal(typeof(bool), orders.Columns["paid"].DataType);
            Assert.Equal("Bob", orders.Rows[1]["name"]);
            Assert.Throws<Newtonsoft.Json.JsonReaderException>(() => StiJsonToDataSetConverterV3.GetDataSet("{\"a\":1} x"));
        }

        [Fact]
        public void EmptyFirstEntryKeepsNestedRowsOnTheirOwner()
        {
            var dataSet = StiJsonToDataSetConverterV3.GetDataSet("{\"list\":[{},{\"items\":[{\"x\":1}]}]}");

            var list = dataSet.Tables["list"];
            Assert.Equal(2, list.Rows.Count);
            Assert.Single(list.Rows[1].GetChildRows(dataSet.Relations[0]));
        }
    }

    public class BuildVersionTests
    {
        // The accounts' update check and build notices compare the running version with the cloud's builds through this.
        [Fact]
        public void VersionDecodesToYearReleaseAndBuild()
        {
            Assert.True(StiBuildHelper.DecodeVersion(StiVersion.Version, out var year, out var release, out var build));
            Assert.Equal(StiVersion.Version.Split('.')[2], build.ToString());

            Assert.True(StiBuildHelper.DecodeVersion("2024.3.12", out year, out release, out build));
            Assert.Equal((2024, 3, 12), (year, release, build));

            Assert.False(StiBuildHelper.DecodeVersion("2024.3", out _, out _, out _));
            Assert.False(StiBuildHelper.DecodeVersion("2024.beta.1", out year, out release, out build));
            Assert.Equal((0, 0, 0), (year, release, build));
            Assert.False(StiBuildHelper.DecodeVersion(null, out _, out _, out _));
        }
    }
}
