/*
 * One Agenda target with an id, a name and an enabled flag.
 */
#nullable disable

namespace Evdanor.Models.Agenda
{
    public class AgendaTarget
    {
        public string Id;
        public bool Enabled;
        public string Name;
    }
}
