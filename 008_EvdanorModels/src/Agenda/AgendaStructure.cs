/*
 * Top of the Agenda tree, holding AgendaKanzlei entries in a list that the constructor starts
 * empty.
 */
#nullable enable

using System.Collections.Generic;


namespace Evdanor.Models.Agenda
{
    public class AgendaStructure
    {
        public List<AgendaKanzlei> AgendaKanzleis;

        public AgendaStructure() {
            AgendaKanzleis = new List<AgendaKanzlei>();
        }
    }
}
