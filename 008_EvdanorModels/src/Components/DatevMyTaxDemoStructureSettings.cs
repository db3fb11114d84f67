/*
 * Settings for a DATEV MyTax demo structure. The counts default to 1, generating years and
 * categories defaults to on, and the number lists start empty.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Components;

public class DatevMyTaxDemoStructureSettings
{
    public bool IsEnabled { get; set; }
    public int CountConsultants { get; set; } = 1;
    public int CountClients { get; set; } = 1;
    public List<string> ConsultantNumbers { get; set; } = new();
    public List<string> ClientNumbers { get; set; } = new();
    public int CountSubCategories { get; set; } = 1;
    public bool GenerateYearsAndCategories { get; set; } = true;
}
