/*
 * Declares categories for database errors and a provider that shows a not-found notice for a named
 * package, with or without an owning form. Also declares an internal analyzer contract that turns
 * an exception into StiDbErrorInfo.
 */
using Stimulsoft.Base;
using System;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Exceptions
{
    #region enum StiDbErrorCategory
    public enum StiDbErrorCategory
    {
        Authorization,
        Connectivity,
        Timeout,
        Syntax,
        ObjectNotFound,
        PermissionDenied,
        ConstraintViolation,
        TypeMismatch,
        Deadlock,
        TransactionAborted,
        ResourceExhausted,
        Throttled,
        ServerError,
        ClientError,
        Canceled,
        DriverNotFound,
        Unknown
    }
    #endregion

    #region interface IStiNotFoundProvider
    public interface IStiNotFoundProvider
    {
        void Show(string namePackage);
        void Show(string namePackage, Form owner);
    }
    #endregion

    #region interface IStiDbAnalyzer
    internal interface IStiDbAnalyzer
    {
        /// <summary>
        /// Try pattern: false means the analyzer did not recognize ex.
        /// </summary>
        bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info);
    }
    #endregion
}
