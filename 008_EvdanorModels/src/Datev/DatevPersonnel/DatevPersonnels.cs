/*
 * Wraps a list of DATEV personnel entries, created empty.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevPersonnel;

public class DatevPersonnels
{
    public List<DatevPersonnel> DatevPersonnelList;

    public DatevPersonnels()
    {
        DatevPersonnelList = new List<DatevPersonnel>();
    }
}
