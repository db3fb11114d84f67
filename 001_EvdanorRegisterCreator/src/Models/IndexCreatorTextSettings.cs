using System.Collections.Generic;
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents the settings for creating an index or hyperlink (printed paper version) of a register.<br />
///     This class is now being used for <b><u>all</u></b> index/toc creators and can - as of TADA/B-5593 - be (in part) configured in the
///     configExt_register.xml file.<br /><br />
/// </summary>
public class IndexCreatorTextSettings
{
    /// <summary>
    ///     The available (visible) hint text on the register detailed index/toc.<br />
    ///     This text gets shown if the register has one of the enabled/listed structures in use
    /// </summary>
    public string HintText { get; set; }
    /// <summary>
    ///     The list of all configured/deducted enabled structures available for use within the register creator.<br />
    ///     On app start, the list is filled with the text of all enabled structures (<see cref="StructureType"/>) and the
    ///     structure-specific hint text. These are obtained from the configExt_register.xml file.<br />
    ///     In case the (still) existing but no longer needed configuration gets loaded the default structures are also loaded, along
    ///     with their appropriate hint text.<br />
    ///     This contains the list of TOC contents of each enabled structure (<see cref="Toc"/>).
    /// </summary>
    public List<Toc> RegisterToc { get; set; } = [];

    #region methods
    /// <summary>
    ///     Fills <see cref="RegisterToc"/> with the default/predefined text received from the BA and Datev teams.
    /// </summary>
    public void CreateDefaultContents()
    {
        // The hint text is overwritten again by CreateDefaultMt below with the identical sentence,
        // so the final HintText does not depend on call order here.
        HintText = "Bitte verwenden Sie beim Einsortieren keine Heft- bzw. Büroklammern.";

        // This block builds the same six entries as CreateDefaultUo but does not call it; a change
        // to the Uo defaults has to be made in both places to stay consistent.
        Toc toc = new Toc(StructureType.DatevUo);
        toc.RegisterToc.Add(new RegisterContent("Rechnungseingang", "Rechnungseingang", "- "));
        toc.RegisterToc.Add(new RegisterContent("Rechnungsausgang", "Rechnungsausgang", "- "));
        toc.RegisterToc.Add(new RegisterContent("Kasse", "Kasse", "- "));
        toc.RegisterToc.Add(new RegisterContent("Sonstiges", "Sonstiges", "- "));
        toc.RegisterToc.Add(new RegisterContent("DATEVLohnkosten", "DATEV Lohnkosten", "- "));
        toc.RegisterToc.Add(new RegisterContent("DATEVReisekosten", "DATEV Reisekosten", "- "));
        RegisterToc.Add(toc);

        // CreateDefaultMt also assigns HintText as a side effect, not just returning a Toc.
        Toc toc100 = CreateDefaultMt();

        // RegisterToc is appended to, not cleared, so calling CreateDefaultContents twice yields
        // duplicate Uo and MyTaxes entries.
        RegisterToc.Add(toc100);
    }

    /// <summary>
    ///     Fills <see cref="RegisterToc"/> with the default/predefined text received and only for the Uo app structure.
    /// </summary>
    public Toc CreateDefaultUo()
    {
            // Despite the summary, this method does not add to RegisterToc; it only sets HintText
            // and returns a new Toc that the caller must store.
            HintText = "Bitte verwenden Sie beim Einsortieren keine Heft- bzw. Büroklammern.";

            // The collection initializer adds to the list created by the Toc constructor rather
            // than replacing it, which is why RegisterToc needs no explicit assignment here.
            Toc toc = new Toc(StructureType.DatevUo)
            {
                RegisterToc =
                {
                    new RegisterContent("Rechnungseingang", "Rechnungseingang", "- "),
                    new RegisterContent("Rechnungsausgang", "Rechnungsausgang", "- "),
                    new RegisterContent("Kasse", "Kasse", "- "),
                    new RegisterContent("Sonstiges", "Sonstiges", "- "),
                    new RegisterContent("DATEVLohnkosten", "DATEV Lohnkosten", "- "),
                    new RegisterContent("DATEVReisekosten", "DATEV Reisekosten", "- ")
                }
            };

        return toc;
    }

    /// <summary>
    ///     Fills <see cref="RegisterToc"/> with the default/predefined text received and only for the MyTaxes app structure.
    /// </summary>
    public Toc CreateDefaultMt()
    {
            // Like CreateDefaultUo, this overwrites HintText and returns the Toc without adding it
            // to RegisterToc.
            HintText = "Bitte verwenden Sie beim Einsortieren keine Heft- bzw. Büroklammern.";

            // Entry IDs are three-digit strings; the "010" entry is listed last, so the list order
            // is not sorted by ID and any sorting must be done by the consumer.
            Toc toc = new Toc(StructureType.DatevMyTaxes)
            {
                RegisterToc =
                {
                    new RegisterContent("020", "Arbeitnehmer", "Arbeitnehmer",
                        "- Lohnsteuerbescheinigungen\n- Bescheinigungen über Lohnersatzleistungen\n* z.B. Arbeitslosengeld, Krankengeld, Elterngeld*\n- Entfernungskilometer zwischen Wohnung und erster Tätigkeitsstätte\n- Beiträge zu Berufsverbänden und Gewerkschaften\n- Ausgaben\n* z.B. Arbeitsmittel, Berufsbekleidung, Werkzeuge, Fachliteratur*\n- Nachweise für Fortbildungs-/Dienstreisen\n- Bewerbungskosten\n- Nachweise über Kosten der doppelten Haushaltsführung\n* z.B. Nebenkosten, Miete am Arbeitsort, Fahrtkosten, Erstattungen des Arbeitgebers*\n- Beruflich genutztes Arbeitszimmer\n* z.B. Wohnungsskizze, Miete, Betriebskosten*\n- Umzugskosten bei beruflich bedingtem Umzug\n- Unfallkosten auf dem Arbeitsweg oder Dienstreisen\n- Berufliche Unfall-/Rechtsschutzversicherungen\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("030", "AußergewöhnlicheBelastungen", "Außergewöhnliche Belastungen",
                        "- Krankheitskosten\n* z.B. Medikamente, Zuzahlung zu Verordnungen, Fahrtkosten, Brillenkosten, Zahnersatz*\n- Unterhalt an bedürftige Angehörige\n* z.B. Zahlungsnachweise, Nachweise der Einkünfte der Angehörigen*\n- Pflegekosten\n- Behindertenausweis\n- Beerdigungskosten\n- Prozesskosten\n- Kurkosten\n- Schuldzinsen\n* z.B. Finanzierung von Krankheitskosten*\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("040", "GewerbebetriebeSelbstständigkeit", "Gewerbebetriebe/Selbstständigkeit",
                        "- Bilanz/GuV/Einnahmen-Überschuss-Rechnung\n- Eingangs-/Ausgangsrechnungen\n- Kontoauszüge\n- Umsatzsteuervoranmeldungen\n- Reisekosten\n- Informationen zu Investitionsvorhaben der folgenden 3 Jahre\n- Vergütungen als Aufsichtsrat"),
                    new RegisterContent("050", "HandwerkerUndHaushaltsnaheDienstleistungen", "Handwerker und Haushaltsnahe Dienstleistungen",
                        "- Betriebskostenabrechnungen der Miet- oder Eigentumswohnungen\n- Handwerker- und Reparaturkosten\n- Belege und Verträge zur Haushaltshilfe\n* z.B. Putzfrau, Gärtner, Hausmeister, Kinderbetreuung*\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("060", "Kapitalanlagen", "Kapitalanlagen",
                        "- Steuerbescheinigungen der Banken\n- Erträgnisaufstellungen der Banken\n- Zinseinnahmen aus privaten Darlehen\n- Bescheinigungen über Gewinnausschüttungen\n- Depotauszüge\n- Unterlagen zu Spekulationsgeschäften\n- Kontoauszüge zum Nachweis von Zahlungen\n"),
                    new RegisterContent("070", "Kinder", "Kinder",
                        "- Persönliche Daten der Kinder\n* z.B. Identifikationsnummer, Geburtsdatum*\n- Kindergeld\n- Kinderbetreuungskosten\n* Belege, Zahlungsnachweise*\n- Ausbildungs-/Studienbescheinigung\n* volljährige Kinder bis zum 25. Lebensjahr*\n- Einkünfte der Kinder\n* z.B. Zinsen, Arbeitslohn, Aushilfslohn*\n- Nachweise über auswärtige Unterbringung\n* volljährige Kinder*\n- Angaben zu Behinderungen\n- Schulgeld\n- Von den Eltern gezahlte Kranken-/Pflegeversicherungen\n- Bescheinigungen Wehrdienst/freiwilliges Soziales Jahr\n- Angaben zur Meldung der Kinder und Übertragung von Freibeträgen\n* bei getrennt lebenden Eltern*\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("080", "Renten", "Renten",
                        "- Renten-/Rentenanpassungsbescheide\n- Abrechnungen privater Rentenverträge\n- Auszahlungen aus Lebensversicherungen\n- Beratungskosten\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("090", "SonderausgabenSpenden", "Sonderausgaben/Spenden",
                        "- Spenden an Vereine, politische Vereinigungen und Parteibeiträge\n- Aufwendungen für die erstmalige Berufsausbildung/Studium\n* z.B. Kursgebühren, Arbeitsmittel, Fachliteratur*\n- Kirchensteuer\n- Unterhaltsleistungen\n* an geschiedenen oder getrennt lebenden Ehegatten*\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("100", "Vermietungen", "Vermietungen",
                        "- Mietverträge\n* z.B. Mieteinnahmen, Nebenkosten*\n- Kauf-/Darlehensverträge für Neuobjekte\n- Nachweise der Nebenkosten des Erwerbs\n* z.B. Notar, Grunderwerbsteuer, Grundbucheintrag*\n- Schuldzinsbescheinigungen\n- Reparatur-/Instandhaltungskosten\n- Unterhaltskosten der Objekte\n* z.B. Versicherungen, Schornsteinfeger, Grundsteuer, Hausverwaltung*\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("110", "Versicherungen", "Versicherungen",
                        "- Kranken-/Pflegeversicherungen\n- Berufsunfähigkeitsversicherungen\n- Renten-/Lebensversicherungen\n- Unfallversicherungen\n- Riester-/Rürup-Renten\n- Haftpflichtversicherungen\n* z.B. Personenhaftpflicht, Kfz-Haftpflicht, Tierhalterhaftpflicht*\n- Rechtsschutzversicherungen\n- Kontoauszüge zum Nachweis von Zahlungen"),
                    new RegisterContent("120", "WeitereEinnahmen", "Weitere Einnahmen",
                        "- Veräußerungsgeschäfte\n- Aufwandsentschädigungen\n- Abgeordnetenbezüge\n- Sonstige ausländische Einkünfte/Steuerbescheinigungen"),
                    new RegisterContent("010", "HochgeladeneDokumente", "Hochgeladene Dokumente", "")
                }
            };

        // The last entry has an empty markup text rather than null, so consumers can print it
        // without a null check.
        return toc;
    }
    #endregion
}
