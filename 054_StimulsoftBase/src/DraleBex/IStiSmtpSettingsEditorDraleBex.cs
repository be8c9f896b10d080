/*
 * An editor that returns a StiSmtpConfig, the type imported from TaskScheduler.
 */
using Stimulsoft.Base.TaskScheduler;

namespace Stimulsoft.Base.DraleBex;

public interface IStiSmtpSettingsEditorDraleBex : IStiEditorDraleBex
{
    StiSmtpConfig GetSmtpConfig();
}
