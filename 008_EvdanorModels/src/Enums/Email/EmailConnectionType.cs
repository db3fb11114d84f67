/*
 * Mail retrieval protocols: plain POP3 and IMAP at 0 and 1, then Microsoft 365 variants, including
 * Graph API, at 2 to 4.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.Email
{
    public enum EmailConnectionType
    {
        [Description("POP3")]
        Pop3 = 0,

        [Description("IMAP")]
        Imap = 1,

        [Description("Microsoft 365 POP3")]
        M365Pop3 = 2,

        [Description("Microsoft 365 IMAP")]
        M365Imap = 3,

        [Description("Microsoft 365 Graph Api")]
        M365GraphApi = 4


    }
}
