/*
 * Success bodies built from parsed data: the available tax years and a year's subfolders. Each
 * constructor stores the caller's list as given, and neither class has a parameterless
 * constructor.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;

internal class ClientYearsResponse : ApiResponseObject
{

    public List<int> AvailableYears { get; set; }

    public ClientYearsResponse(List<int> availableYears)
    {
        AvailableYears = availableYears;
    }
}

internal class FoldersByYearResponse : ApiResponseObject
{

    public List<Subfolder> Subfolder { get; set; }

    public FoldersByYearResponse(List<Subfolder> subfolders)
    {
        Subfolder = subfolders;
    }
}
