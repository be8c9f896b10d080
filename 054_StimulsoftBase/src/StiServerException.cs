/*
 * An exception that carries an optional StiNotice built from a message or a notice identifier. The
 * exception message follows whatever was given: the text, the identifier's name, the notice or the
 * inner exception.
 */
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using System;

namespace Stimulsoft.Base
{
    public class StiServerException : Exception
    {
        public StiNotice Notice { get; }

        /// <summary>
        /// Leaves Notice null, as the inner-exception-only constructor does too.
        /// </summary>
        public StiServerException()
        {
        }

        public StiServerException(string message, Exception innerException = null)
            : base(message, innerException)
        {
            this.Notice = StiNotice.Create(message);
        }

        public StiServerException(StiNoticeIdent noticeIdent, Exception innerException = null)
            : base(noticeIdent.ToString(), innerException)
        {
            this.Notice = StiNotice.Create(noticeIdent);
        }

        /// <summary>
        /// A null notice gives an empty message and a null Notice.
        /// </summary>
        public StiServerException(StiNotice notice, Exception innerException = null)
            : base(notice != null ? notice.ToString() : string.Empty, innerException)
        {
            this.Notice = notice;
        }

        /// <summary>
        /// Passes on the inner exception's message, or null when there is no inner exception;
        /// Notice stays null.
        /// </summary>
        public StiServerException(Exception innerException) : base(innerException?.Message, innerException)
        {
        }
    }
}
