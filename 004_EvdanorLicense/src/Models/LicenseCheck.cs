/*
 * One condition of a license: Type picks what is tested, Object holds the expected value, and the
 * flags say whether it must pass and whether it did.
 */
using Evdanor.License.Models.Enums;
using System;

namespace Evdanor.License.Models
{
    public class LicenseCheck
    {
        public ValidationCheck Type { get; set; }

        public Object Object { get; set; }

        public bool Required { get; set; }

        public bool IsValid { get; set; }

        public override string ToString()
        {
            return $"LicenseCheck - Type: {Type}, Object: {Object}, Required: {Required}, IsValid: {IsValid}";
        }
    }
}
