/*
 * Internal form contract: ShowDialogForm returns a bool, and the form exposes its authorization
 * code, realm id and error strings.
 */
namespace Stimulsoft.Base;

internal interface IStiQuickBooksOAuthForm
{
    string AuthorizationCode { get; set; }
    string RealmId { get; set; }
    string Error { get; set; }

    bool ShowDialogForm();
}
