/*
 * Kinds of DATEV authentication, with UnternehmenOnline = 0 as the default.
 */
namespace Evdanor.Models.Datev
{
    public enum DatevAuthenticationType
    {
        UnternehmenOnline = 0,
        MeineSteuern = 1,
        Personnel = 2,
        MasterDataMasterClients = 3
    }
}
