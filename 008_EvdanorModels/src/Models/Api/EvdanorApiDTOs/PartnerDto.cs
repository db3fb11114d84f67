/*
 * Partner record that includes administrator credentials and a pin. ToString masks AdminPassword
 * and Pin: a non-empty value prints as ***, while null or empty prints as is. So "abc" shows '***'
 * and null shows ''.
 */
namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class PartnerDto
    {
        public int PartnerId { get; set; }

        public string ShortName { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string Email { get; set; }

        public string AdminPassword { get; set; }

        public string AdminName { get; set; }

        public string AdminShortHand { get; set; }

        public string Pin { get; set; }

        public string AdditionalInformation { get; set; }

        public bool IsDeleted { get; set; }

        public override string ToString()
        {
            // All other fields, including Email and Address, print unmasked.
            return $"PartnerDto - PartnerId: {PartnerId}, ShortName: '{ShortName}', Name: '{Name}', Address: '{Address}', Email: '{Email}', AdminPassword: '{(string.IsNullOrEmpty(AdminPassword) ? AdminPassword : "***")}', AdminName: '{AdminName}', AdminShortHand: '{AdminShortHand}', Pin: '{(string.IsNullOrEmpty(Pin) ? Pin : "***")}', AdditionalInformation: '{AdditionalInformation}', IsDeleted: {IsDeleted}";
        }
    }
}
