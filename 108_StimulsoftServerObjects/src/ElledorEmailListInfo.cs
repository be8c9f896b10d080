namespace Stimulsoft.Server.Objects
{
    public class ElledorEmailListInfo : ElledorContactListInfo
    {
        public override ElledorContactListInfoIdent Ident => ElledorContactListInfoIdent.EMailList;

        public string Emails { get; set; }

        public override bool Equals(object obj)
        {
            var list = obj as ElledorEmailListInfo;
            if (list == null) return false;

            // Emails must match exactly, with ordinal and case-sensitive comparison. Two null
            // lists are equal.
            return string.Equals(this.Emails, list.Emails);
        }

        public override int GetHashCode()
        {
            // A null list hashes to 0, consistent with Equals treating two nulls as equal.
            if (this.Emails == null) return 0;
            return this.Emails.GetHashCode();
        }
    }
}
