// Stand-in: the program's own decryption of its hidden strings (Stimulsoft.Base.Licenses.StiCryptHelper), which the
// web client asks for the keys of the Dropbox and OneDrive storages. No decoder is written here: it refuses by
// answering null, so the page gives no key and those cloud storages are not reached.
namespace Stimulsoft.Base.Licenses
{
    internal static class StiCryptHelper
    {
        public static string Decrypt(string text, string key)
        {
            return null;
        }
    }
}
