/*
 * Contract for building DATEV register pages, flat or grouped, from a structure selection and
 * settings, then rendering them to a PDF.
 */
using Evdanor.Models.Models.Progress;
using Evdanor.Models.Models.Settings;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Settings;
using System;
using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Interfaces
{
    public interface IDatevRegisterPdfGenerator
    {
        string LogoFile { get; set; }

        string ErrorMessage { get; }

        List<RegisterPage> InitRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings);


        List<RegisterGroup> InitGroupedRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings);


        /// <summary>
        /// Matches the signature of RegisterPdfGenerator.CreatePdf.
        /// </summary>
        bool CreatePdf(string pdfFileName, IEnumerable<RegisterPage> registerPages, IProgress<ProgressModel> progress = null);
    }
}
