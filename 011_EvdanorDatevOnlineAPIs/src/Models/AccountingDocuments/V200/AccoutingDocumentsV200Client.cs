/*
 * Maps the JSON for one client of the accounting documents API: the client itself, whether
 * document management is available, and a list of basic accounting settings. The nesting follows
 * the JSON, since each BasicAccountingInformation holds exactly one Ledger object of availability
 * flags under the key ledgers.
 */
using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.Models.AccountingClients;
using System.Collections.Generic;
using System.Diagnostics.Metrics;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments.V200
{
    internal class AccoutingDocumentsV200Client
    {
        /// <summary>
        /// Gets or Sets Client
        /// </summary>
        [JsonProperty("client")]
        public DatevApiClient Client { get; set; }

        /// <summary>
        /// Gets or Sets IsDocumentManagementAvailable
        /// </summary>
        [JsonProperty("is_document_management_available")]
        public bool IsDocumentManagementAvailable { get; set; }

        /// <summary>
        /// This is a list, so one client can carry several sets of settings, each with its own
        /// fiscal year bounds.
        /// </summary>
        [JsonProperty("basic_accounting_information")]
        public List<BasicAccountingInformation> BasicAccountingInformation { get; set; }
    }

    internal class BasicAccountingInformation
    {
        /// <summary>
        /// The fiscal year bounds stay raw strings; nothing here parses or checks them as dates.
        /// </summary>
        [JsonProperty("fiscal_year_start")]
        public string FiscalYearStart { get; set; }

        [JsonProperty("fiscal_year_end")]
        public string FiscalYearEnd { get; set; }

        [JsonProperty("account_length")]  //// Sachkontenlänge
        public int AccountLength { get; set; }

        [JsonProperty("datev_chart_of_accounts")]
        public int DatevChartOfAccounts { get; set; }

        /// <summary>
        /// Despite the plural key, this is a single Ledger object, not a list.
        /// </summary>
        [JsonProperty("ledgers")]
        public Ledger Ledgers { get; set; }
    }

    internal class Ledger
    {

        [JsonProperty("is_accounts_payable_ledger_available")] //// Kreditorenbuchhaltung verfügbar
        public bool IsAccountsPayableLedgerAvailable { get; set; }

        [JsonProperty("is_accounts_receivable_ledger_available")]  ////Debitorenbuchhaltung verfügbar
        public bool IsAccountsReceivableLedgerAvailable { get; set; }

        [JsonProperty("is_cash_ledger_available")]  //// Kassenbuch verfügbar
        public bool IsCashLedgerAvailable { get; set; }
    }
}
