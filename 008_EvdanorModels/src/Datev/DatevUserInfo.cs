/*
 * Carries a DATEV user's identity fields. ToString starts with the type's full name from
 * object.ToString, then adds one line each for Sub and the three name fields; Email and
 * EmailVerified are left out.
 */
namespace Evdanor.Models.Datev
{
    public class DatevUserInfo
    {
        public string Name { get; set; }

        public string GivenName { get; set; }

        public string FamilyName { get; set; }

        public string Sub { get; set; }

        public string Email { get; set; }

        public bool EmailVerified { get; set; }

        public override string ToString()
        {
            return base.ToString() + $"\nSub: {Sub}\nName: {Name}\nGivenName: {GivenName}\nFamilyName: {FamilyName}";
        }
    }
}
