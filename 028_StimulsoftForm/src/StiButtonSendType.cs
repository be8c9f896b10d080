/*
 * Lists the send formats FDF, HTML, XFDF and PDF, which take the implicit values 0 through 3.
 */
namespace Stimulsoft.Form;

public enum StiButtonSendType 
{
    FDF,
    HTML,
    XFDF,
    PDF
}
