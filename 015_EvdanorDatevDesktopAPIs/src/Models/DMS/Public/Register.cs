namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public
{
    /// <summary>
    /// Register of a DMS folder or document.
    /// </summary>
    public class Register
    {
        public string Name { get; set; }

        public int? Id { get; set; }

        public Register()
        {
        }

        public Register(int? id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            return $"Register - Id: '{Id}', Name: '{Name}'";
        }
    }
}
