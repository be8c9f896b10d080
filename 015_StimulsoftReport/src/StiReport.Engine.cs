using System.ComponentModel;
using System.Linq;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report
{
    public partial class StiReport
    {
        #region Properties.Engine
        /// <summary>
        /// Gets or sets the engine that renders the report; null while the report is not being rendered.
        /// </summary>
        [Browsable(false)]
        public StiEngine Engine { get; set; }

        private Data.XDataEngine dataEngine;
        /// <summary>
        /// Gets the engine that joins the data of the report's infographics and runs their queries.
        /// </summary>
        [Browsable(false)]
        public Data.XDataEngine DataEngine => dataEngine ?? (dataEngine = new Data.XDataEngine(this));

        /// <summary>
        /// Gets or sets the number of the page being rendered or printed (from 1).
        /// </summary>
        [Browsable(false)]
        public int PageNumber { get; set; } = 1;

        /// <summary>
        /// Gets or sets the number of rendered pages of the last rendering.
        /// </summary>
        [Browsable(false)]
        public int TotalPageCount { get; set; }

        /// <summary>
        /// Gets or sets the number of the page being rendered, counted across the whole report: PageNumber starts
        /// again on a page that resets the page numbers, this one does not.
        /// </summary>
        [Browsable(false)]
        public int PageNumberThrough { get; set; } = 1;

        /// <summary>
        /// Gets or sets the number of rendered pages of the whole report; TotalPageCount counts the pages of the
        /// numbering (see PageNumber) of the page being rendered.
        /// </summary>
        [Browsable(false)]
        public int TotalPageCountThrough { get; set; }

        /// <summary>
        /// Gets a value which indicates whether the report has forms (dialogs shown before it is rendered).
        /// </summary>
        [Browsable(false)]
        public bool ContainsForm => Pages.OfType<Dialogs.StiForm>().Any();

        /// <summary>
        /// Gets or sets a value which indicates whether the forms are shown by the viewer (as a preview of the dialogs)
        /// instead of by the rendering.
        /// </summary>
        [Browsable(false)]
        public bool IsPreviewDialogs { get; set; }
        #endregion

        #region Methods.Render
        /// <summary>
        /// Renders the report into RenderedPages.
        /// </summary>
        public void Render()
        {
            Render(true);
        }

        /// <summary>
        /// Renders the report into RenderedPages; no progress window is shown by this engine.
        /// </summary>
        public void Render(bool showProgress)
        {
            // A compiled report renders its compiled instance, whose pages are this report's rendered pages.
            if (CompiledReport != null)
            {
                CompiledReport.IsInteractionRendering = IsInteractionRendering;
                CompiledReport.Render(showProgress);
                RenderedPages = CompiledReport.RenderedPages;
                IsRendered = CompiledReport.IsRendered;
                return;
            }

            Dictionary.Connect();

            // The forms of the report are shown first (those started at the end after the rendering): one closed
            // without OK stops the report. A render again for a viewer's interaction shows them no more.
            if (ContainsForm && !IsPreviewDialogs && !IsInteractionRendering && !Dialogs.StiDialogsProvider.GetProvider(this).Render(this, Dialogs.StiFormStartMode.OnStart))
            {
                IsStopped = true;
                return;
            }

            IsRendering = true;
            Engine = new StiEngine(this);
            try
            {
                Engine.Render();
                IsRendered = true;
                if (ContainsForm && !IsPreviewDialogs && !IsInteractionRendering)
                    Dialogs.StiDialogsProvider.GetProvider(this).Render(this, Dialogs.StiFormStartMode.OnEnd);
            }
            finally
            {
                Engine = null;
                IsRendering = false;
            }
        }
        #endregion
    }
}
