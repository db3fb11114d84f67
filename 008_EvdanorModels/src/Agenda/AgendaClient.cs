/*
 * Holds a name and its AgendaTarget list, which the constructor starts empty so targets can be
 * added at once.
 */
#nullable disable

using System.Collections.Generic;

namespace Evdanor.Models.Agenda
{
    public class AgendaClient
    {
        public string Name;
        public List<AgendaTarget> AgendaTargets;

        public AgendaClient() {
            AgendaTargets = new List<AgendaTarget>();
        }
    }
}
