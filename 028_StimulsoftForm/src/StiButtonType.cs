/*
 * Lists the button actions: clear the form, send it, or attach files. They take the implicit
 * values 0 to 2.
 */
namespace Stimulsoft.Form;

public enum StiButtonType
{
    ClearForm,
    SendForm,
    AttachFiles,
}
