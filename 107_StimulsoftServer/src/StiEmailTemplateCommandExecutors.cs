/*
 * Executors for email template commands, each taking the workspace from the session rather than
 * the command and failing when it is empty. Stored templates are addressed by a key from
 * StiEmailTemplateHelper.GetKey built from workspace, type and culture: Save writes content under
 * that key, Reset deletes it, and FetchAll, Get and Reset read content back through
 * StiEmailTemplateHelper.Get. Content is loaded only when IncludeContent is set; otherwise the
 * returned templates carry null content.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server {
	
	internal static class StiEmailTemplateCommandExecutors {

		internal class FetchAll : StiCommandExecutor {
			
			public override void RunCommand(StiCommandContext context) {
				StiEmailTemplateCommands.FetchAll commands = context.Command as StiEmailTemplateCommands.FetchAll;

				try {
					string workspaceKey = SessionKey.Do(commands).WorkspaceKey;
					if (commands.MakeWrong().IsEmptyKey(workspaceKey).IsNotRecognized("WorkspaceKey")) {
						return;
					}

					// Every template type is listed in three fixed cultures, so four enum values
					// would give twelve entries.
					string[] cultures = new[] { "en", "ru", "de" };
					List<StiEmailTemplate> templates = new List<StiEmailTemplate>();
					foreach (StiEmailTemplateType type in typeof(StiEmailTemplateType).GetEnumValues()) {
						foreach (string culture in cultures) {
							templates.Add(new StiEmailTemplate(type, culture, commands.IncludeContent ? StiEmailTemplateHelper.Get(workspaceKey, type, culture) : null));
						}
					}

					foreach (StiEmailTemplateType type in typeof(StiEmailTemplateType).GetEnumValues()) {
						if (templates.Find(e => e.Type == type && e.Culture != null && e.Culture.ToLowerInvariant() == "en") == null) {
							templates.Add(new StiEmailTemplate(type, "En", commands.IncludeContent ? StiEmailTemplateHelper.Get(workspaceKey, type, "En") : null));
						}
					}

					commands.ResultEmailTemplates = templates;
				}
				catch (Exception ex) {
					commands.MakeWrong(ex, true);
					return;
				}

				commands.MakeFine(true);
			}
		}

		internal class Get : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiEmailTemplateCommands.Get commands = context.Command as StiEmailTemplateCommands.Get;

				try {
					string workspaceKey = SessionKey.Do(commands).WorkspaceKey;
					if (commands.MakeWrong().IsEmptyKey(workspaceKey).IsNotRecognized("WorkspaceKey")) {
						return;
					}

					// Type and culture from the command are used without validation.
					commands.ResultEmailTemplate = new StiEmailTemplate(commands.Type, commands.Culture, 
						commands.IncludeContent ? StiEmailTemplateHelper.Get(workspaceKey, commands.Type, commands.Culture) : null);
				}
				catch (Exception ex) {
					commands.MakeWrong(ex, true);
					return;
				}

				commands.MakeFine(true);
			}
		}

		internal class Reset : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiEmailTemplateCommands.Reset commands = context.Command as StiEmailTemplateCommands.Reset;;

				try {
					string workspaceKey = SessionKey.Do(commands).WorkspaceKey;
					if (commands.MakeWrong().IsEmptyKey(workspaceKey).IsNotRecognized("WorkspaceKey")) {
						return;
					}

					string key = StiEmailTemplateHelper.GetKey(workspaceKey, commands.Type, commands.Culture);
					// Deleting only an existing key lets Reset succeed when no stored copy exists;
					// the content returned afterwards is whatever StiEmailTemplateHelper.Get
					// yields once the stored copy is gone.
					if (StiEmailTemplates.Resource.Exists(key)) {
						StiEmailTemplates.Resource.Delete(key);
					}

					commands.ResultEmailTemplate = new StiEmailTemplate(commands.Type, commands.Culture, 
						commands.IncludeContent ? StiEmailTemplateHelper.Get(workspaceKey, commands.Type, commands.Culture) : null);
				}
				catch (Exception ex) {
					commands.MakeWrong(ex, true);
					return;
				}

				commands.MakeFine(true);
			}
		}

		internal class Save : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiEmailTemplateCommands.Save commands = context.Command as StiEmailTemplateCommands.Save;;

				try {
					string workspaceKey = SessionKey.Do(commands).WorkspaceKey;
					// Save reports an empty session workspace as not correct, where the other
					// executors report it as not recognized.
					if (commands.MakeWrong().IsEmptyKey(workspaceKey).IsNotCorrect("WorkspaceKey")) {
						return;
					}

					if (commands.MakeWrong().IsNull(commands.EmailTemplate).IsNotSpecified("EmailTemplate")) {
						return;
					}

					// Type and culture come from the template object itself, so this key matches
					// the one Get and Reset build from the same pair.
					string key = StiEmailTemplateHelper.GetKey(workspaceKey, commands.EmailTemplate.Type, commands.EmailTemplate.Culture);
					StiEmailTemplates.Resource.SaveString(key, commands.EmailTemplate.Content);
				}
				catch (Exception ex) {
					commands.MakeWrong(ex, true);
					return;
				}

				commands.MakeFine(true);
			}
		}
	}
}
