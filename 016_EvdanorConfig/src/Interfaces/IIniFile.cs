/*
 * Contract for editing an INI file: Open takes a path, settings are then read, listed, added or
 * deleted by section, and the file is saved in place or to a new path.
 */
namespace Evdanor.Config.Interfaces
{
    public interface IIniFile
    {
        void Open(string iniPath);

        string GetSetting(string sectionName, string settingName);

        string[] EnumSection(string sectionName);

        void AddSetting(string sectionName, string settingName, string settingValue);

        /// <summary>
        /// This overload takes a section and setting name but no value.
        /// </summary>
        void AddSetting(string sectionName, string settingName);

        void DeleteSetting(string sectionName, string settingName);

        void SaveSettings(string newFilePath);

        void SaveSettings();
    }
}
