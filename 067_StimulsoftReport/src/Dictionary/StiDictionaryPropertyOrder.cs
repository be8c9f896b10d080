/*
 * Holds four integer constants, spaced ten apart, ranking data column properties from name in
 * source to type.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.Dictionary
{
    public class StiDictionaryPropertyOrder
    {
        public const int StiDataColumnNameInSource = 100;
        public const int StiDataColumnName = 110;
        public const int StiDataColumnAlias = 120;
        public const int StiDataColumnType = 130;
    }
}
