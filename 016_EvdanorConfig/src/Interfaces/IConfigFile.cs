/*
 * Generic contract for creating, loading and saving a settings file typed as T.
 */
namespace Evdanor.Config.Interfaces
{
    public interface IConfigFile<T>
    {
        T ConfigSettings { get; set; }

        string ConfigFileName { get; }

        void CreateConfigIfNotExists();

        T Load();

        void Save(T configSettings);
    }
}
