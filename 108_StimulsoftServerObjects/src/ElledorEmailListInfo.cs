/*
 * Contact list whose addresses are held in one Emails string. Two lists are equal when those
 * strings match exactly, and a null Emails hashes to 0, so equal lists share a hash code.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiEmailListInfo : StiContactListInfo
    {
        public override StiContactListInfoIdent Ident => StiContactListInfoIdent.EMailList;

        public string Emails { get; set; }

        public override bool Equals(object obj)
        {
            var list = obj as StiEmailListInfo;
            if (list == null) return false;

            return string.Equals(this.Emails, list.Emails);
        }

        public override int GetHashCode()
        {
            if (this.Emails == null) return 0;
            return this.Emails.GetHashCode();
        }
    }
}
