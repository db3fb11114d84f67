/*
 * Pairs a type name with a string value. The empty constructor lets serializers create instances,
 * and the two-argument one fills both values at once.
 */
namespace Evdanor.Models.Models.Api
{
    public class DeviceInfoValue
    {
        public string? TypeName { get; set; }

        public string? Value { get; set; }

        public DeviceInfoValue()
        {

        }

        public DeviceInfoValue(string typeName, string value)
        {
            TypeName = typeName;
            Value = value;
        }

        public override string ToString()
        {
            return $"DeviceInfoValue - TypeName: '{TypeName}', Value: '{Value}'";
        }
    }
}
