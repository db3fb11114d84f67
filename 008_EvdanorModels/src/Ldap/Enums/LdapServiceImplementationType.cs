namespace Evdanor.Models.Ldap.Enums
{
    /// <summary>
    ///     Enum LdapServiceImplementationType
    /// </summary>
    public enum LdapServiceImplementationType
    {
        /// <summary>
        /// Picks which directory client implementation is used; Default is the zero value for unset
        /// settings.
        /// </summary>
        Default,
        // ReSharper disable once InconsistentNaming
        EvdanorLdap,
        // ReSharper disable once InconsistentNaming
        EvdanorLdapV3,
        // ReSharper disable once InconsistentNaming
        Ldap4Net
    }
}
