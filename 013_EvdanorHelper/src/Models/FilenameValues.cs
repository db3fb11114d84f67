/*
 * Groups values named after the filename element kinds, such as user, workflow, file number and
 * extension. PageNumber is nullable, so a missing page differs from page zero.
 */
using Evdanor.Models.Common.User;

namespace Evdanor.Helper.Models
{
    public class FilenameValues
    {
        public User User { get; set; }
        public int WorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public long FileNumber { get; set; }
        public string Extension { get; set; }
        public int? PageNumber { get; set; }
        public string DocumentTag { get; set; }
        public string ClientNumber { get; set; }
        public string Text { get; set; }
        public string ActivationKey { get; set; }
    }
}
