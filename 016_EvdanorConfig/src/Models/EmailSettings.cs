/*
 * Holds e-mail data: a list of used e-mail ids, and five named message texts, each an EmailContent
 * with a subject, several body parts and an HTML body. The constructors create the list and all
 * five contents, so a new instance has no null sections, while the content strings themselves
 * start null.
 */
namespace Evdanor.Config.Models
{
    public class EmailSettings
    {
        /// <summary>
        /// Public field rather than a property, created empty in the constructor; being a plain
        /// List, it does not stop the same id from being added twice.
        /// </summary>
        public List<UsedEmail> UsedEmails;

        public EmailSettings()
        {
            UsedEmails = new List<UsedEmail>();
        }
    }

    public class UsedEmail
    {
        public string? Id { get; set; }

        public UsedEmail()
        {
        }

        /// <summary>
        /// Stores the given id unchanged; the parameterless constructor leaves Id null.
        /// </summary>
        public UsedEmail(string id)
        {
            Id = id;
        }
    }


    public class EmailTextSettings
    {   
        public EmailContent TransferVolumenKritischEmailContent { get; set; }

        public EmailContent TestMailEmailContent { get; set; }

        public EmailContent TransferJobDataEmailContent { get; set; }

        public EmailContent EvdanorPinGenerationEmailContent { get; set; }

        public EmailContent EvdanorPinGenerationAdminEmailContent { get; set; }

        public EmailTextSettings()
        {
            TransferVolumenKritischEmailContent = new EmailContent();
            TestMailEmailContent = new EmailContent();
            TransferJobDataEmailContent = new EmailContent();
            EvdanorPinGenerationEmailContent = new EmailContent();
            EvdanorPinGenerationAdminEmailContent= new EmailContent();
        }
    }

    public class EmailContent
    {
        public string? Subject { get; set; }

        public string? Anrede { get; set; }

        public string? Text { get; set; }

        public string? Subtext { get; set; }

        public string? Mfg { get; set; }

        public string? Gruss { get; set; }

        public string? htmlBody { get; set; }
    }
}
