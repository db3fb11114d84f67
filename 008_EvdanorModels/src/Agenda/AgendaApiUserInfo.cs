/*
 * Extends ApiUserInfo with a list of AgendaKanzlei entries, which the constructor starts as an
 * empty list.
 */
#nullable disable

using Evdanor.Models.Models.Api;
using System.Collections.Generic;

namespace Evdanor.Models.Agenda
{
    public class AgendaApiUserInfo : ApiUserInfo
    {
        public List<AgendaKanzlei> AgendaKanzleis;

        public AgendaApiUserInfo()
        {
            AgendaKanzleis = new List<AgendaKanzlei>();
        }
    }
}
