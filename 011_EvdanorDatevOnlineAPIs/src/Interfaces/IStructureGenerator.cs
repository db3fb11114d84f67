/*
 * Builds a DatevMyTaxesStructure subtype; the new() constraint lets implementations create
 * TStructure themselves.
 */
using System.Collections.Generic;
using Evdanor.Models.Datev.DatevMyTaxes;

namespace Evdanor.Datev.OnlineAPIs.Interfaces
{
    public interface IStructureGenerator<TStructure> where TStructure : DatevMyTaxesStructure, new()
    {
        /// <summary>
        /// Returns the generator itself so calls can be chained before GetStructure.
        /// </summary>
        IStructureGenerator<TStructure> Generate<T>(T clients);

        IStructureGenerator<TStructure> GenerateDemoStructure(int countConsultants, int countClients, bool createCategories = true);

        List<DatevMyTaxesYear> GenerateYearsAndCategories(List<int> years);

        TStructure GetStructure();
    }
}
