using Evdanor.Helper.Windows.Models;
using System.Collections.Generic;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IFirewallHelper
    {
        /// <summary>
        /// Erstellt ein Regeln im Windows Firewall, falls die Regeln nicht schon erstellt worden sind.
        /// </summary>
        /// <param name="firewallRules">Firewall Regeln</param>
        /// <returns>Wahr, falls die Regeln erstellt werden können. Falsch, falls die eine Fehler passieren tut.</returns>
        bool CreateRulesIfNotExists(List<FirewallRule> firewallRules);
        /// <summary>
        /// This is the single-rule form of CreateRulesIfNotExists; the bool reports success or
        /// failure.
        /// </summary>
        bool CreateRuleIfNotExists(FirewallRule rule);
        /// <summary>
        /// This only asks whether a matching rule exists; creating one is left to the methods
        /// above.
        /// </summary>
        bool CheckRuleExists(FirewallRule rule);
    }
}
