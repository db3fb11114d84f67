/*
 * Supplies register tables of contents and hint text, loaded from a file path or a config file and
 * clearable with ResetToc.
 */
using Evdanor.Config.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Interfaces
{
    public interface IRegisterContentManager
    {
        bool MatchRegisterName(string registerSearchName, out string foundRegisterName);

        List<RegisterContent> GetToc(StructureType structureType);

        string GetHintText();

        bool ReadTocFile(string tocFile);

        bool ReadTocFile(IConfigFile<IndexCreatorTextSettings> tocFile);

        void ResetToc();
    }
}
