/*
 * Result that carries schema descriptions as StiDataSet objects and filled System.Data DataSets.
 * MakeFine marks success, optionally with both lists. MakeWrong marks failure with a notice, given
 * directly or built from an exception.
 */
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.Data;

namespace Stimulsoft.Server.Objects
{
    internal class StiDataResult : StiResult
    {
        #region Properties
        public List<StiDataSet> SchemaSets { get; set; }

        public List<System.Data.DataSet> DataSets { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// This overload leaves SchemaSets and DataSets null, so callers cannot assume the lists
        /// exist.
        /// </summary>
        internal static StiDataResult MakeFine() => new StiDataResult { ResultSuccess = true };

        internal static StiDataResult MakeFine(List<StiDataSet> schemaSets, List<System.Data.DataSet> dataSets)
        {
            return new StiDataResult { SchemaSets = schemaSets, DataSets = dataSets, ResultSuccess = true };
        }

        internal static StiDataResult MakeWrong(StiNotice notice) => new StiDataResult {ResultSuccess = false, ResultNotice = notice};

        internal static StiDataResult MakeWrong(Exception exception)
        {
            return new StiDataResult { ResultSuccess = false, ResultNotice = StiNotice.Create(exception) };
        }
        #endregion
    }
}
