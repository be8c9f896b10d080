// Stand-in: the Google Docs cloud client, an outside service that is not reached here. It never signs in
// (IsLogged stays false) and refuses every action.
using System;
using System.Collections.Generic;

namespace Stimulsoft.Cloud.GoogleDocs
{
    public class StiGoogleDocsProvider
    {
        public bool IsLogged { get; private set; }

        public string StatusString => "Not signed in";

#pragma warning disable CS0067 // nothing is ever done, so no progress is told
        public event System.EventHandler Progress;
#pragma warning restore CS0067

        public void Login(string login, string password)
        {
            IsLogged = false;
        }

        public void Logout()
        {
            IsLogged = false;
        }

        public List<StiDocumentEntry> GetDocs() => throw NotSignedIn();

        public void Rename(StiDocumentEntry entry, string title) => throw NotSignedIn();

        public List<string> GetDocsForSilverlight() => throw NotSignedIn();

        public StiDocumentEntry Create(StiDocumentEntry parent, string title, bool isCollection) => throw NotSignedIn();

        public void Delete(StiDocumentEntry entry) => throw NotSignedIn();

        public string Download(StiDocumentEntry entry) => throw NotSignedIn();

        public StiDocumentEntry Upload(StiDocumentEntry document, StiDocumentEntry collection, string content, string title) => throw NotSignedIn();

        private static Exception NotSignedIn() => new InvalidOperationException("Not signed in to Google Docs.");
    }
}
