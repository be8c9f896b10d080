/*
 * Runs report checks for the mobile designer and keeps the resulting list of checks in the
 * designer cache under the reportCheckersId parameter. CheckReport must therefore run first:
 * GetCheckPreview and ActionCheck read that list back and locate a check by its checkIndex.
 * CheckReport compiles the report, runs the check engine, adds a compilation-error check when
 * needed, caches the list and returns it as Hashtables. ActionCheck invokes one action of a check,
 * removes that check, saves the shorter list back to the cache, and returns both the new list and
 * the updated report. CheckExpression is separate: it only parses a single expression against a
 * named component.
 */
using System;
using System.CodeDom.Compiler;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using System.Drawing.Imaging;
using System.Collections.Generic;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components.TextFormats;
using System.Reflection;
using System.Linq;
using StiAction = Stimulsoft.Report.Check.StiAction;

namespace Stimulsoft.Report.MvcMobile
{
    class StiReportCheckHelper
    {
		#region Methods.Check
		/// <summary>
		/// The element is sent only as its type name, or as null when the check has no element.
		/// </summary>
		private static Hashtable CheckItem(StiCheck check)
		{
			return new Hashtable
			{
				{ "actions", GetActions(check) },
				{ "defaultStateEnabled", check.DefaultStateEnabled },
                { "element", (check.Element != null) ? check.Element.GetType().Name : null },
				{ "elementName", check.ElementName },
				{ "enabled", check.Enabled },
				{ "longMessage", check.LongMessage },
				{ "objectType", check.ObjectType },
				{ "previewVisible", check.PreviewVisible },
				{ "shortMessage", check.ShortMessage },
				{ "status", check.Status }
			};
		}

		private static Hashtable CheckActionItem(StiAction action)
		{
			return new Hashtable
			{
				{ "name", action.Name },
				{ "description", action.Description }
			};
		}

		private static ArrayList GetActions(StiCheck check)
		{
			var actions = new ArrayList();
			foreach (StiAction action in check.Actions)
			{
				actions.Add(CheckActionItem(action));
			}
			return actions;
		}

		/// <summary>
		/// Does nothing when the list is null or does not contain the check.
		/// </summary>
		private static void RemoveCheck(StiCheck check, List<StiCheck> checks)
		{
			if (checks != null && checks.Contains(check))
			{
				checks.Remove(check);
			}
		}

		/// <summary>
		/// A null list yields an empty ArrayList rather than null.
		/// </summary>
		private static ArrayList GetChecksJSCollection(List<StiCheck> checks)
		{
			var list = new ArrayList();

			if (checks != null)
			{
				foreach (StiCheck check in checks)
				{
					list.Add(CheckItem(check));
				}
			}

			return list;
		}

		/// <summary>
		/// The zoom is parsed from its string form. The report file is overwritten only when a
		/// reportFile parameter is present. The selected object name and report GUID are copied
		/// back unchanged for the client.
		/// </summary>
		private static void UpdateCurrentReport(StiReport report, Hashtable parameters, Hashtable callbackResult)
		{
			callbackResult["selectedObjectName"] = parameters["selectedObjectName"];

			report.Info.Zoom = StiReportEdit.StrToDouble((string)parameters["zoom"]);
			if (parameters["reportFile"] != null) report.ReportFile = (string)parameters["reportFile"];

			callbackResult["reportObject"] = StiReportEdit.WriteReportInObject(report);
			callbackResult["reportGuid"] = parameters["reportGuid"];
		}

		/// <summary>
		/// Both outputs stay null when the check has no visible preview or when CreatePreviewImage
		/// returns no image. Otherwise each returned image is wrapped in a new Bitmap.
		/// </summary>
		private static void CreateImage(StiCheck check, out System.Drawing.Bitmap pixelElement, out System.Drawing.Bitmap pixelHighlightedElement)
		{
			pixelElement = null;
			pixelHighlightedElement = null;

			if (!check.PreviewVisible) return;

			System.Drawing.Image imageElement;
			System.Drawing.Image imageHighlightedElement;

			check.CreatePreviewImage(out imageElement, out imageHighlightedElement);

			if (imageElement != null) pixelElement = new System.Drawing.Bitmap(imageElement);
			if (imageHighlightedElement != null) pixelHighlightedElement = new System.Drawing.Bitmap(imageHighlightedElement);
		}

		public static void CheckReport(HttpContextBase httpContext, StiReport report, Hashtable parameters, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
		{
            // useWarnings is always true here, so compilation is always attempted before the
            // checks run.
            bool useWarnings = true;
            string compilationError = null;

            if (useWarnings)
            {
                try
                {
                    report.Compile();
                }
                catch (Exception exception)
                {
                    // Only a TargetInvocationException becomes a compilation-error check. Other
                    // exception types are caught without adding a check. The message takes the
                    // form "outer inner (TargetSite: Name)", with empty parentheses when there is
                    // no target site.
                    var targetInvocationException = exception as TargetInvocationException;
                    if (targetInvocationException != null)
                    {
                        var targetSite = string.Empty;
                        if (targetInvocationException.InnerException.TargetSite != null)
                        {
                            targetSite = "TargetSite: " + targetInvocationException.InnerException.TargetSite.Name;
                        }
                        compilationError = string.Format("{0} {1} ({2})", targetInvocationException.Message, targetInvocationException.InnerException.Message, targetSite);
                    }
                }
            }

            // The compilation error is appended after the engine's own checks, so it appears last
            // in the list and its index follows theirs.
            var checks = new StiCheckEngine().CheckReport(report);
            if (compilationError != null)
            {
                var error = new StiCompilationErrorCheck
                            {
                                Element = report,
                                Error = new CompilerError("", 0, 0, "", "TargetInvocation exception: '" + compilationError + "'")
                            };
                checks.Add(error);
            }

            if (report.Designer != null)
                {
                    var helper = new StiCheckHelper();

                    if (helper != null && helper.ReportRenderingMessagesCount > 0 && helper.ReportRenderingMessagesChecks != null)
                    {
                        foreach (StiCheck check in helper.ReportRenderingMessagesChecks)
                        {
                            checks.Add(check);
                        }
                    }
                }

			// The cached list is the same object whose indexes GetCheckPreview and ActionCheck
			// rely on, so its order must match the items sent to the client.
			StiMvcMobileDesigner.SaveObjectToCache(httpContext, (string)parameters["reportCheckersId"], checks, parameters, cacheHelper);
			callbackResult["checkItems"] = GetChecksJSCollection(checks);
		}

		public static void GetCheckPreview(HttpContextBase httpContext, StiReport report, Hashtable parameters, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
		{
			// Returns without setting previewImage when the cache holds no list, the index is
			// beyond the list, or the check produces no image.
			var checks = StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)parameters["reportCheckersId"], parameters, cacheHelper) as List<StiCheck>;
			var checkIndex = Convert.ToInt32(parameters["checkIndex"]);

			if (checks != null && checkIndex < checks.Count)
			{
				System.Drawing.Bitmap pixelElement;
				System.Drawing.Bitmap pixelHighlightedElement;
				CreateImage(checks[checkIndex], out pixelElement, out pixelHighlightedElement);

				if (pixelHighlightedElement != null || pixelElement != null)
				{
					// The highlighted image is preferred, and the plain element image is used only
					// when no highlighted image exists. It is sent as a base64 PNG data URI.
					callbackResult["previewImage"] = "data:image/png;base64," + StiReportEdit.ImageToBase64(pixelHighlightedElement != null ? pixelHighlightedElement : pixelElement, ImageFormat.Png);
				}
			}
		}

        public static void ActionCheck(HttpContextBase httpContext, StiReport report, Hashtable parameters, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
		{
			var checks = StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)parameters["reportCheckersId"], parameters, cacheHelper) as List<StiCheck>;
			var checkIndex = Convert.ToInt32(parameters["checkIndex"]);
			var actionIndex = Convert.ToInt32(parameters["actionIndex"]);

			if (checks != null && checkIndex < checks.Count)
			{
				StiCheck check = checks[checkIndex];
				if (check.Actions != null && actionIndex < check.Actions.Count)
				{
					// A go-to-code action on a compilation-error check returns immediately, so the
					// check stays in the list and nothing is re-cached or returned.
					if (check.Actions[actionIndex] is StiGoToCodeAction && check is StiCompilationErrorCheck)
					{
						return;
					}
					else if (check.Actions[actionIndex] is StiEditPropertyAction && check is StiCompilationErrorCheck)
					{
						// A compilation-error check points at its target through ComponentName and
						// PropertyName rather than through Element and ElementName.
						check.Actions[actionIndex].Invoke(report, (check as StiCompilationErrorCheck).ComponentName, (check as StiCompilationErrorCheck).PropertyName);
					}
					else
					{
						check.Actions[actionIndex].Invoke(report, check.Element, check.ElementName);
					}

					// The check is removed after any invoked action. This shifts the indexes of
					// the later checks, which is why the refreshed list is saved and sent back.
					RemoveCheck(check, checks);

					StiMvcMobileDesigner.SaveObjectToCache(httpContext, (string)parameters["reportCheckersId"], checks, parameters, cacheHelper);

					callbackResult["checkItems"] = GetChecksJSCollection(checks);
					UpdateCurrentReport(report, parameters, callbackResult);
				}
			}
		}

		public static void CheckExpression(StiReport report, Hashtable parameters, Hashtable callbackResult)
		{
			// The expression text arrives encoded and is decoded before parsing. The component is
			// looked up by the componentName parameter.
			var exception = StiParser.CheckExpression(StiEncodingHelper.DecodeString(parameters["expressionText"] as string), report.GetComponentByName(parameters["componentName"] as string));
			// The client receives the encoded string "OK" on success, or the parser exception's
			// BaseMessage otherwise.
			callbackResult["checkResult"] = StiEncodingHelper.Encode(exception != null ? exception.BaseMessage : "OK");
		}
		#endregion
	}
}
