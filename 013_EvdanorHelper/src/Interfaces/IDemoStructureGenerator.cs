/*
 * Contract with three Generate overloads, one per demo settings type (MyTaxes, Uo, Dms), each
 * returning its matching structure or null. It also has a method that builds tax years and
 * categories from a list of years and a sub-category count.
 */
using System.Collections.Generic;
using Evdanor.Models.Components;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevUo;

namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Builds the demo DATEV structures used in demo mode.
    /// </summary>
    public interface IDemoStructureGenerator
    {
        DatevMyTaxesStructure? Generate(DatevMyTaxDemoStructureSettings demoStructureSettings);
        DatevUoStructure? Generate(DatevUoDemoStructureSettings demoStructureSettings);
        DmsStructure? Generate(DatevDmsDemoStructureSettings demoStructureSettings);
        List<DatevMyTaxesYear> GenerateYearsAndCategories(List<int> years, int numMaxSubCategories);
    }
}
