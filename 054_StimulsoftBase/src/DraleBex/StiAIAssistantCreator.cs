/*
 * Creates AI chat sessions and opens the chat window without a compile-time reference to the
 * assemblies that implement them, by resolving types by name at run time through reflection. Each
 * session method turns a SessionType member into a nested type name through GetSessionType, which
 * caches the lookup. It then builds an instance with StiActivator and casts it to the expected
 * interface. When the implementing assembly or type can't be found, the session methods return
 * null and ShowAI does nothing, so callers must check for null. CloseAI acts only after ShowAI has
 * resolved the window type, and IsAIChatEnabled reports false on any failure.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace Stimulsoft.Base.DraleBex
{
    public static class StiAIAssistantCreator
    {
        #region Enums

        /// <summary>
        /// Member names are put verbatim into SessionPath, so each must match the name of a nested
        /// session class; renaming a member changes the type that is looked up.
        /// </summary>
        private enum SessionType
        {
            DatabaseQuery,
            TextAndExpression,
            EventScript,
            Globalization,
            Blockly,
            TextFormat,
            UserFunction,
            SqlConnection,
            OnlyExpression,
            TypedExpression,
            DbsTypedExpression,
            IntTextAndExpression,
            DataException,
            GenerateOneTableDataExample,
            ReportEditing,
            ValidationRegex,
            SmtpSettings,
        }

        #endregion

        #region Constants

        /// <summary>
        /// Assembly-qualified name template: {0} receives the SessionType name and the plus sign
        /// marks a nested type, so SessionType.Blockly resolves to the nested class Blockly inside
        /// the session container class.
        /// </summary>
        private const string SessionPath = "Stimulsoft.Accounts.Wpf.DraleBex.StiAIChatSessions+{0}, Stimulsoft.Accounts.Wpf";

        #endregion

        #region Fields

        /// <summary>
        /// Set by the first ShowAI call that finds the type and reused afterwards; stays null while
        /// the assembly can't be loaded.
        /// </summary>
        private static Type winformsWindowType;
        /// <summary>
        /// Set by the first IsAIChatEnabled call that finds the helper type and reused afterwards;
        /// stays null until then.
        /// </summary>
        private static Type aiHelperType;

        /// <summary>
        /// Cache of resolved session types keyed by session kind; a stored value may be null when
        /// the lookup failed.
        /// </summary>
        private static readonly Dictionary<SessionType, Type> types = new Dictionary<SessionType, Type>();

        #endregion

        #region Common methods

        /// <summary>
        /// Returns the cached type for a session kind and resolves it by name on first request.
        /// Type.GetType returns null rather than throwing when the type or assembly can't be
        /// loaded. That null is cached as well, so a failed lookup isn't retried for the rest of
        /// the process.
        /// </summary>
        private static Type GetSessionType(SessionType sessionType)
        {
            if (!types.TryGetValue(sessionType, out var createdType))
            {
                createdType = Type.GetType(string.Format(SessionPath, sessionType.ToString()));

                types.Add(sessionType, createdType);
            }

            return createdType;
        }

        #endregion

        #region Session methods

        /// <summary>
        /// Each session factory follows the same pattern: resolve the type, return null when it is
        /// unavailable, otherwise construct it with the given arguments passed to its constructor.
        /// The as cast also yields null if the created object doesn't implement the requested
        /// interface.
        /// </summary>
        public static IPriviVelQueryAIChatSession GetDatabaseQuerySession(IPriviVelQueryEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.DatabaseQuery);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IPriviVelQueryAIChatSession;
        }

        public static IStiSmtpSettingsAIChatSession GetSmtpSettingsSession(IStiSmtpSettingsEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.SmtpSettings);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiSmtpSettingsAIChatSession;
        }

        public static IStiTextAndExpressionAIChatSession GetTextAndExpressionSession(IStiTextAndExpressionEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.TextAndExpression);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiTextAndExpressionAIChatSession;
        }

        public static IStiEventScriptAIChatSession GetEventScriptSession(IStiEventScriptEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.EventScript);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiEventScriptAIChatSession;
        }

        /// <summary>
        /// Passes a single null constructor argument because this session takes no editor.
        /// </summary>
        public static IStiGlobalizationSession GetGlobalizationChatSession()
        {
            var type = GetSessionType(SessionType.Globalization);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, null) as IStiGlobalizationSession;
        }

        public static IStiBlocklyAIChatSession GetBlocklySession(IStiBlocklyEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.Blockly);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiBlocklyAIChatSession;
        }

        public static IStiTextFormatAIChatSession GetTextFormatAIChatSession(IStiTextFormatEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.TextFormat);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiTextFormatAIChatSession;
        }

        public static IStiUserFunctionSession GetUserFunctionSession(IStiUserFunctionEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.UserFunction);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiUserFunctionSession;
        }

        public static IStiSqlConnectionAIChatSession GetSqlConnectionSession(IStiSqlConnectionEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.SqlConnection);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiSqlConnectionAIChatSession;
        }

        public static IStiOnlyExpressionAIChatSession GetOnlyExpressionSession(IStiOnlyExpressionEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.OnlyExpression);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiOnlyExpressionAIChatSession;
        }

        /// <summary>
        /// Uses the TypedExpression session kind, despite the method name.
        /// </summary>
        public static IStiTypedExpressionAIChatSession GetCalcColumnExpressionSession(IStiTypedExpressionEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.TypedExpression);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiTypedExpressionAIChatSession;
        }

        public static IStiDbsTypedExpressionAIChatSession GetDbsTypedExpressionSession(IStiDbsTypesExpressionEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.DbsTypedExpression);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiDbsTypedExpressionAIChatSession;
        }

        public static IStiIntTextAndExpressionAIChatSession GetIntTextAndExpressionSession(IStiIntTextAndExpressionEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.IntTextAndExpression);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiIntTextAndExpressionAIChatSession;
        }

        public static IStiDataExceptionSession GetDataExceptionSession()
        {
            var type = GetSessionType(SessionType.DataException);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, null) as IStiDataExceptionSession;
        }

        /// <summary>
        /// The flag is passed as the only constructor argument, so it defaults to false when
        /// omitted.
        /// </summary>
        public static IStiGenerateOneTableDataExampleSession GetGenerateOneTableDataExampleSession(bool showCreateDataManually = false)
        {
            var type = GetSessionType(SessionType.GenerateOneTableDataExample);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, showCreateDataManually) as IStiGenerateOneTableDataExampleSession;
        }

        public static IStiValidationRegexAIChatSession GetValidationRegexSession(IStiValidationRegexEditorDraleBex editor)
        {
            var type = GetSessionType(SessionType.ValidationRegex);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, editor) as IStiValidationRegexAIChatSession;
        }

        /// <summary>
        /// Passes both the editor and the designer object, so the resolved session type needs a
        /// constructor that accepts two arguments.
        /// </summary>
        public static IStiReportEditingSession GetReportEditingSession(IStiReportEditingEditorDraleBex reportEditor, object designer)
        {
            var type = GetSessionType(SessionType.ReportEditing);
            if (type == null)
                return null;

            return StiActivator.CreateObject(type, reportEditor, designer) as IStiReportEditingSession;
        }

        #endregion

        #region Winforms methods

        /// <summary>
        /// Calls the static ShowAI method of the window type by reflection, with the session and
        /// the owner window as arguments. If the type can't be resolved, the call returns silently
        /// and the lookup is tried again next time, since only a found type is cached.
        /// </summary>
        public static void ShowAI(IStiAIChatSession session, IWin32Window window)
        {
            if (winformsWindowType == null)
            {
                winformsWindowType = Type.GetType("Stimulsoft.Accounts.Wpf.DraleBex.StiDraleBexForm, Stimulsoft.Accounts.Wpf");
                if (winformsWindowType == null)
                    return;
            }

            var showAI = winformsWindowType.GetMethod("ShowAI", BindingFlags.Public | BindingFlags.Static);

            showAI.Invoke(null, new object[] { session, window });
        }

        /// <summary>
        /// Does nothing until ShowAI has resolved the window type, because this method never loads
        /// that type itself.
        /// </summary>
        public static void CloseAI()
        {
            if (winformsWindowType == null)
                return;

            var closeAI = winformsWindowType.GetMethod("CloseAI", BindingFlags.Public | BindingFlags.Static);

            closeAI.Invoke(null, null);
        }

        /// <summary>
        /// Asks the helper type's static IsAIOptionEnabled method through reflection. Any failure
        /// is caught and reported as false, so this method never throws. Failures include a missing
        /// assembly, a missing method, or a result that isn't a bool.
        /// </summary>
        public static bool IsAIChatEnabled()
        {
            try
            {
                if (aiHelperType == null)
                {
                    aiHelperType = Type.GetType("Stimulsoft.Report.Helpers.StiAIHelper, Stimulsoft.Report");
                    if (aiHelperType == null)
                        return false;
                }

                var done = aiHelperType.GetMethod("IsAIOptionEnabled", BindingFlags.Public | BindingFlags.Static);

                return (bool)done.Invoke(null, null);
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
