/*
 * Defines the signal types for report operations as nested classes, each overriding Ident with its
 * own StiSignalIdent. Complete signals derive from StiResultSignal, progress signals derive from
 * StiProgressSignal, and FirstPageReady derives from StiSignal directly. The three find-complete
 * signals add a nullable ResultPageIndex, matching the property on the Find commands. RunProgress
 * adds a page total and per-range metrics.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
	internal static class StiReportSignals
	{
		internal class ExportComplete : StiResultSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.ExportComplete;
		}

		internal class ExportProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.ExportProgress;
		}

		internal class FindBookmarkComplete : StiResultSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.FindBookmarkComplete;

			public long? ResultPageIndex { get; set; }
		}

		internal class FindBookmarkProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.FindBookmarkProgress;
		}
		
		internal class FindHyperlinkComplete : StiResultSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.FindHyperlinkComplete;

			public long? ResultPageIndex { get; set; }
		}

		internal class FindHyperlinkProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.FindHyperlinkProgress;
		}
		
		internal class FindTextComplete : StiResultSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.FindTextComplete;

			public long? ResultPageIndex { get; set; }
		}

		internal class FindTextProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.FindTextProgress;
		}

		/// <summary>
		/// Derives from plain StiSignal rather than a result or progress base. It pairs a snapshot
		/// key and a task key, the same two keys GetPage takes, with raw page bytes.
		/// </summary>
		internal class FirstPageReady : StiSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.FirstPageReady;

			public string ReportSnapshotItemKey { get; set; }

			public string TaskKey { get; set; }

			public byte[] Coontent { get; set; }
		}
		
		#region Processor Signals

		internal class MailingComplete : StiResultSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.MailingComplete;
		}

		internal class RunComplete : StiResultSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.RunComplete;
		}

		internal class MailingProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.MailingProgress;
		}

		internal class RunProgress : StiProgressSignal
		{
			public override StiSignalIdent Ident => StiSignalIdent.RunProgress;

			/// <summary>
			/// Nullable, so an unknown total (null) differs from a total of zero pages.
			/// </summary>
			public int? TotalPageCount { get; set; }

			public List<StiReportPageMetricRange> Metrics { get; set; }
		}

		#endregion
	}
}
