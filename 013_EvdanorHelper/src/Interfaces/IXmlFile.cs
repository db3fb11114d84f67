/*
 * Typed XML file holding a value object of T that can be created, loaded and saved.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IXmlFile<T>
    {
        T FileValueObject { get; set; }

        void CreateFileIfNotExists();

        T Load();

        void Save(T fileValueObject);
    }
}
