/*
 * Plan limits for cloud use, built from decimal multiples K = 1000 and M = 1000 * K.
 */
namespace Stimulsoft.Base
{
    public static class StiCloudConsts
    {
        #region Properties
        public const int K = 1000;

        public const int M = 1000 * K;
        #endregion

        public static class Developer
        {
            #region Properties
            /// <summary>
            /// 10 * 1000 * 3 = 30,000 rows.
            /// </summary>
            public const int MaxDataRows = 10 * K * 3;

            public const int MaxReportPages = 100;

            /// <summary>
            /// 10 * 1,000,000 = 10,000,000.
            /// </summary>
            public const int MaxFileSize = 10 * M;

            public const int MaxResourceSize = 2 * M;
            #endregion
        }

        public static class Trial
        {
            #region Properties
            /// <summary>
            /// 3 * 1000 = 3,000 rows, a tenth of the Developer limit.
            /// </summary>
            public const int MaxDataRows = 3 * K;

            public const int MaxReportPages = 20;

            public const int MaxFileSize = M;

            /// <summary>
            /// Integer division: 1,000,000 / 2 = 500,000.
            /// </summary>
            public const int MaxResourceSize = M / 2;

            public const int MaxItems = 20;
            #endregion
        }
    }
}
