/*
 * Upload reply listing AgendaFile results; the list has no initializer, so it is null until
 * assigned.
 */
#nullable disable

using System.Collections.Generic;

namespace Evdanor.Models.Agenda
{
    public class AgendaUploadResponse
    {
        public List<AgendaFile> AgendaFiles;
    }
}
