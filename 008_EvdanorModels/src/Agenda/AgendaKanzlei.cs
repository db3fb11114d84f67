/*
 * Names one Kanzlei and holds its AgendaClient list, which the constructor starts empty.
 */
#nullable disable

using System.Collections.Generic;

namespace Evdanor.Models.Agenda
{
    public class AgendaKanzlei
    {
        public string Name;
        public List<AgendaClient> AgendaClients;

        public AgendaKanzlei() {
            AgendaClients = new List<AgendaClient>();
        }
    }
}
