/*
 * Four automatic-update switches, each true by default, so every update stays on unless switched
 * off.
 */
namespace Evdanor.Config.Models
{
    public class KiUpdateSettings
    {
        public bool AutoUpdateOsirisVersions { get; set; } = true;
        public bool AutoUpdateOsirisSettings { get; set; } = true;
        public bool AutoUpdateOcrSettings { get; set; } = true;
        public bool AutoUpdateTrainDataSettings { get; set; } = true;
    }
}
