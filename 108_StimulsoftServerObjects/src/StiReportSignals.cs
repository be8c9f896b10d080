/*
 * Defines the report signal types. Export, find-bookmark, find-hyperlink, find-text, mailing and
 * run each have a StiProgressSignal subclass and a StiResultSignal subclass, and the two are told
 * apart by their fixed Ident. The three find results add a nullable page index, and RunProgress
 * adds a page count and page metrics. FirstPageReady stands alone as a plain StiSignal that
 * carries page bytes together with a snapshot item key and a task key.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;


#region Stimulsoft.Server.Objects.StiReportSignals
namespace Stimulsoft.Server.Objects
{
    internal static class StiReportSignals
	{
        internal class ExportComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ReportExportComplete;
				}
			}
		}

        internal class ExportProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ReportExportProgress;
				}
			}
		}

        internal class FindBookmarkComplete : StiResultSignal
        {
            public override StiSignalIdent Ident
            {
                get
                {
                    return StiSignalIdent.ReportFindBookmarkComplete;
                }
            }

            /// <summary>
            /// ResultPageIndex is Int64?, so it can stay null. FindHyperlinkComplete and
            /// FindTextComplete each declare their own copy of it instead of sharing a common base.
            /// </summary>
            public Int64? ResultPageIndex { get; set; }
        }

        internal class FindBookmarkProgress : StiProgressSignal
        {
            public override StiSignalIdent Ident
            {
                get
                {
                    return StiSignalIdent.ReportFindBookmarkProgress;
                }
            }
        }

        internal class FindHyperlinkComplete: StiResultSignal
        {
            public override StiSignalIdent Ident
            {
                get
                {
                    return StiSignalIdent.ReportFindHyperlinkComplete;
                }
            }

            public Int64? ResultPageIndex { get; set; }
        }

        internal class FindHyperlinkProgress : StiProgressSignal
        {
            public override StiSignalIdent Ident
            {
                get
                {
                    return StiSignalIdent.ReportFindHyperlinkProgress;
                }
            }
        }

        internal class FindTextComplete : StiResultSignal
        {
            public override StiSignalIdent Ident
            {
                get
                {
                    return StiSignalIdent.ReportFindTextComplete;
                }
            }

            public Int64? ResultPageIndex { get; set; }
        }

        internal class FindTextProgress : StiProgressSignal
        {
            public override StiSignalIdent Ident
            {
                get
                {
                    return StiSignalIdent.ReportFindTextProgress;
                }
            }
        }

        /// <summary>
        /// FirstPageReady derives from StiSignal rather than from StiProgressSignal or
        /// StiResultSignal, so it sits outside the progress/result pairs and carries only its own
        /// three properties.
        /// </summary>
        internal class FirstPageReady : StiSignal
        {
            public override StiSignalIdent Ident
            {
                get
                {
                    return StiSignalIdent.ReportFirstPageReady;
                }
            }

            public String ReportSnapshotItemKey { get; set; }
            
            public String TaskKey { get; set; }

            /// <summary>
            /// Coontent holds raw bytes, and this class records no format for them; the receiver
            /// has to know how to read them.
            /// </summary>
            public Byte[] Coontent { get; set; }
        }

        internal class MailingComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ReportMailingComplete;
				}
			}
		}

		internal class MailingProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ReportMailingProgress;
				}
			}
		}

		internal class RunComplete : StiResultSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ReportRunComplete;
				}
			}
		}

		internal class RunProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.ReportRunProgress;
				}
			}

			/// <summary>
			/// TotalPageCount is nullable and Int32, narrower than the Int64 page indexes in the
			/// find results. Metrics is a list of StiReportPageMetricRange values that stays null
			/// until set.
			/// </summary>
			public Int32? TotalPageCount { get; set; }
			
			public List<StiReportPageMetricRange> Metrics { get; set; }
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiReportSignals
