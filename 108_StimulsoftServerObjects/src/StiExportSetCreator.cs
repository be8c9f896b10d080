/*
 * Maps export-set ident names or enum values to new export-set instances. The string overload
 * returns null for empty or unparsable names, while the enum overload throws for any value it does
 * not handle.
 */
#region Usings

using System;

#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiExportSetCreator

    internal static class StiExportSetCreator
    {
        #region Methods
        public static StiExportSet New(string identName)
        {
            // Parsing ignores case, so "pdf" returns a StiPdfExportSet; numeric strings also
            // parse, even when they match no defined member.
            if (string.IsNullOrEmpty(identName)) return null;

            StiExportSetIdent ident;
            if (!Enum.TryParse(identName, true, out ident)) return null;

            return New(ident);
        }

        public static StiExportSet New(StiExportSetIdent ident)
        {
            // Twelve idents are handled, and each call creates a new instance.
            switch (ident)
            {
                case StiExportSetIdent.Pdf:
                    return new StiPdfExportSet();

                case StiExportSetIdent.Xps:
                    return new StiXpsExportSet();

                case StiExportSetIdent.PowerPoint:
                    return new StiPowerPointExportSet();

                case StiExportSetIdent.Html:
                    return new StiHtmlExportSet();

                case StiExportSetIdent.Text:
                    return new StiTextExportSet();

                case StiExportSetIdent.RichText:
                    return new StiRichTextExportSet();

                case StiExportSetIdent.Word:
                    return new StiWordExportSet();

                case StiExportSetIdent.OpenDocumentWriter:
                    return new StiOpenDocumentWriterExportSet();

                case StiExportSetIdent.Excel:
                    return new StiExcelExportSet();

                case StiExportSetIdent.OpenDocumentCalc:
                    return new StiOpenDocumentCalcExportSet();

                case StiExportSetIdent.Data:
                    return new StiDataExportSet();

                case StiExportSetIdent.Image:
                    return new StiImageExportSet();
            }

            // Reached by any enum value that the switch does not list, such as an undefined
            // numeric value parsed above.
            throw StiNotRecognizedException.Get(ident);
        }
        #endregion
    }
    #endregion
}
