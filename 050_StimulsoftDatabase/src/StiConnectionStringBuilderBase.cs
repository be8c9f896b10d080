using System;

namespace Stimulsoft.Database
{
    public abstract class StiConnectionStringBuilderBase
    {
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
        public sealed class KeywordAttribute : Attribute
        {
            public string Keyword { get; }

            public KeywordAttribute(string keyword)
            {
                Keyword = keyword;
            }
        }

        public string ConnectionString { get; set; }
    }
}
