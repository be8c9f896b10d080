/*
 * Plain pair of subject and body strings for a contact-list email.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiContactListEmailSet
    {
        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
