/*
 * Supplies fixed folder structures as lists of CSVStructure entries, plus default
 * table-of-contents texts. Each GetCSV method fills a name list, then walks it with a running
 * counter so Position holds the zero-based index as a string. Depending on the method,
 * PositionName stays null, repeats that index, or comes from a parallel list of short codes.
 * GetMyTaxesDefaultToc returns twelve TextBoxContent objects, the same count as the GetCSVMyTaxes
 * list, built by splitting fixed strings on newlines. Every call builds new lists and objects, so
 * changing a result does not affect later calls.
 */
using System;
using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Models.CSVStructure
{
    /// <summary>
    /// Plain data record with public string fields, so positions are stored as text such as "0".
    /// </summary>
    public class CSVStructure
    {
        public string Name;
        /// <summary>
        /// Zero-based index of the entry in its list, as text; the first entry is "0".
        /// </summary>
        public string Position;
        /// <summary>
        /// Short label for the position. It stays null in the lists that do not set it, GetCSVUO
        /// and GetCSV36JahrAbschluss.
        /// </summary>
        public string PositionName;

        /// <summary>
        /// Five entries with Position "0" to "4"; PositionName is left null.
        /// </summary>
        public static List<CSVStructure> GetCSVUO()
        {
            // Names in their listed order; each name's place in this list becomes its Position
            // below.
            List<string> dataList = new List<string>();
            dataList.Add("Rechnungseingang");
            dataList.Add("Rechnungsausgang");
            dataList.Add("Kasse");
            dataList.Add("Sonstige");
            dataList.Add("Personalakte");

            List<CSVStructure> dataListT = new List<CSVStructure>();

            // The counter advances after each add, so Position always equals the entry's index in
            // the returned list.
            int posi = 0;
            foreach (var item in dataList)
            {
                CSVStructure subent = new CSVStructure();
                subent.Name = item;
                subent.Position = posi.ToString();
                dataListT.Add(subent);
                posi++;
            }

            return dataListT;
        }

        /// <summary>
        /// Twelve entries; PositionName repeats Position, so both read "0" to "11".
        /// </summary>
        public static List<CSVStructure> GetCSVMyTaxes()
        {
            List<string> dataList = new List<string>();
            dataList.Add("Arbeitnehmer");
            dataList.Add("Außergewöhnliche Belastungen");
            dataList.Add("Außergewöhnliche/Selbstständigkeit");
            dataList.Add("Handwerker- und haushaltsnahe Dienstleistungen");
            dataList.Add("Kapitalanlagen");
            dataList.Add("Kinder");
            dataList.Add("Renten");
            dataList.Add("Renten/Spenden");
            dataList.Add("Vermietungen");
            dataList.Add("Versicherungen");
            dataList.Add("Weitere Einnahmen");
            dataList.Add(" Unsortierte Steuerdokumente");

            List<CSVStructure> dataListT = new List<CSVStructure>();
            int posi = 0;
            foreach (var item in dataList)
            {
                CSVStructure subent = new CSVStructure();
                subent.Name = item;
                subent.Position = posi.ToString();
                // Copies the numeric index here, whereas the two methods with code lists take
                // PositionName from those lists.
                subent.PositionName = posi.ToString();
                dataListT.Add(subent);
                posi++;
            }

            return dataListT;
        }

        /// <summary>
        /// Twelve entries whose PositionName comes from a parallel list of twelve codes, matched by
        /// index.
        /// </summary>
        public static List<CSVStructure> GetCSV12JahrAbschluss()
        {
            List<string> dataList = new List<string>();
            dataList.Add("Deckblatt/Inhaltsverzeichnis");
            dataList.Add("Auftrag/Grundlagen (1.-2.)");
            dataList.Add("rechtliche Verhältnisse (3.1-3.2)");
            dataList.Add("wirtschaftliche Verhältnisse (3.3)");
            dataList.Add("Arbeiten/Bescheinigung (4.-7.)");
            dataList.Add("Erläuterungen Anlagevermögen (8)");
            dataList.Add("Erläuterungen Umlaufvermögen (8)");
            dataList.Add("Erläuterungen Eigenkapital/Rückstellungen (8)");
            dataList.Add("Erläuterungen Verbindlichkeiten (8)");
            dataList.Add("Erläuterungen G*V (8)");
            dataList.Add("Jahresabschluss  (Bilanz, G+V, Anhang) ggf. Lagebericht (9.)");
            dataList.Add("Bescheinigung Anlagen (9)");

            // This list must hold at least as many codes as dataList has names: dataList2[posi]
            // throws ArgumentOutOfRangeException for a missing code, and extra codes are ignored.
            // The braces only form a block and change nothing.
            List<string> dataList2 = new List<string>();
            {
                dataList2.Add("DI");
                dataList2.Add("AG");
                dataList2.Add("RV");
                dataList2.Add("WV");
                dataList2.Add("AB");
                dataList2.Add("AV");
                dataList2.Add("UV");
                dataList2.Add("EKR");
                dataList2.Add("VB");
                dataList2.Add("G+V");
                dataList2.Add("JA");
                dataList2.Add("ANL");
            }


            List<CSVStructure> dataListT = new List<CSVStructure>();
            int posi = 0;
            foreach (var item in dataList)
            {
                CSVStructure subent = new CSVStructure();
                subent.Name = item;
                subent.Position = posi.ToString();

                // Pairing is by index: the first name gets "DI", the second "AG" and so on, so
                // both lists must keep the same order when entries are added or moved.
                subent.PositionName = dataList2[posi];

                dataListT.Add(subent);
                posi++;
            }

            return dataListT;
        }

        /// <summary>
        /// Twenty-four entries paired with single letters, so Position "0" pairs with "A" and
        /// Position "23" with "X".
        /// </summary>
        public static List<CSVStructure> GetCSV24JahrAbschluss()
        {
            List<string> dataList = new List<string>();
            dataList.Add("USt-Berechnung");
            dataList.Add("KSt-Berechnung");
            dataList.Add("GewSt-Berechnung");
            dataList.Add("Tantieme-Berechnung");
            dataList.Add("Bilanz + + GuV nach Rückstellung");
            dataList.Add("Bilanz + + GuV vor Rückstellung");
            dataList.Add("Gewinnermittlung");
            dataList.Add("Buchungsliste");
            dataList.Add("Kontenklasse 7");
            dataList.Add("Kontenklasse 6");
            dataList.Add("Kontenklasse 5");
            dataList.Add("Kontenklasse 4");
            dataList.Add("Kontenklasse 3");
            dataList.Add("Kontenklasse 2");
            dataList.Add("Kontenklasse 1");
            dataList.Add("Anlagevermögen");
            dataList.Add("IAB");
            dataList.Add("Lohnjournal");
            dataList.Add("latente Steuer/steuerlicher Luftposten");
            dataList.Add("SuSa vor JA");
            dataList.Add("BWA vor JA");
            dataList.Add("Notizen");
            dataList.Add("Sonstige");
            dataList.Add("Fahrtenbuch");
            // Same length rule as the twelve-entry method: one letter per name, added in the same
            // order as the names.
            List<string> dataList2 = new List<string>();
            {
                dataList2.Add("A");
                dataList2.Add("B");
                dataList2.Add("C");
                dataList2.Add("D");
                dataList2.Add("E");
                dataList2.Add("F");
                dataList2.Add("G");
                dataList2.Add("H");
                dataList2.Add("I");
                dataList2.Add("J");
                dataList2.Add("K");
                dataList2.Add("L");
                dataList2.Add("M");
                dataList2.Add("N");
                dataList2.Add("O");
                dataList2.Add("P");
                dataList2.Add("Q");
                dataList2.Add("R");
                dataList2.Add("S");
                dataList2.Add("T");
                dataList2.Add("U");
                dataList2.Add("V");
                dataList2.Add("W");
                dataList2.Add("X");
            }


            List<CSVStructure> dataListT = new List<CSVStructure>();
            int posi = 0;
            foreach (var item in dataList)
            {
                CSVStructure subent = new CSVStructure();
                subent.Name = item;
                subent.Position = posi.ToString();

                subent.PositionName = dataList2[posi];

                dataListT.Add(subent);
                posi++;
            }

            return dataListT;
        }

        /// <summary>
        /// Thirty-four entries with Position "0" to "33" and no PositionName.
        /// </summary>
        public static List<CSVStructure> GetCSV36JahrAbschluss()
        {
            List<string> dataList = new List<string>();
            dataList.Add("JA-/EÜ-Bericht");
            dataList.Add("Gesellschafterbeschlüsse, Vollständigkeitserklärung");
            dataList.Add("Offenlegung/Hinterlegung");
            dataList.Add("Anhang");
            dataList.Add("Lagebericht");
            dataList.Add("Umsatzsteuer");
            dataList.Add("Gewerbesteuer");
            dataList.Add("Körperschaftsteuer");
            dataList.Add("Gesonderte (und einheitliche) Feststellung");
            dataList.Add("Einkommensteuer");
            dataList.Add("Mantelbogen, SA, agB´s, Steuerermäßigungen, Kinder");
            dataList.Add("L+F");
            dataList.Add("Gewerbe");
            dataList.Add("Selbständig");
            dataList.Add("Nichtselbständig");
            dataList.Add("Kapitalvermögen");
            dataList.Add("V+V");
            dataList.Add("SO");
            dataList.Add("Ausländische Einkünfte");
            dataList.Add("diverse Unterlagen Steuern");
            dataList.Add("JA/EÜ - Besprechungsnotizen");
            dataList.Add("Anlagevermögen");
            dataList.Add("Vorräte");
            dataList.Add("Forderungen und sonstige Vermögensgegenstände");
            dataList.Add("Wertpapiere, Kasse, Bankguthaben");
            dataList.Add("Aktive RAP, Aktive latente Steuern");
            dataList.Add("Eigenkapital");
            dataList.Add("Rückstellungen");
            dataList.Add("Verbindlichkeiten");
            dataList.Add("Passive RAP, Passive latente Steuern");
            dataList.Add("Betriebseinnahmen");
            dataList.Add("Betriebsausgaben");
            dataList.Add("JA/EÜ - Sonstige Dokumente (SuSa, BWA, div. FIBU-Unterlagen)");
            dataList.Add("Steuerrecht");

            List<CSVStructure> dataListT = new List<CSVStructure>();

            int posi = 0;
            foreach (var item in dataList)
            {
                CSVStructure subent = new CSVStructure();
                subent.Name = item;
                // Position is set but PositionName is not, so readers of PositionName get null for
                // these entries.
                subent.Position = posi.ToString();
                dataListT.Add(subent);
                posi++;
            }

            return dataListT;
        }

        /// <summary>
        /// Builds twelve TextBoxContent objects in a fixed order. Each holds one TextBoxLine per
        /// newline-separated piece of its source string. Pieces starting with "- " or wrapped in
        /// asterisks are stored as they are; nothing here parses those marks.
        /// </summary>
        public static List<TextBoxContent> GetMyTaxesDefaultToc()
        {
            var s1 = new TextBoxContent();
            var s2 = new TextBoxContent();
            var s3 = new TextBoxContent();
            var s4 = new TextBoxContent();
            var s5 = new TextBoxContent();
            var s6 = new TextBoxContent();
            var s7 = new TextBoxContent();
            var s8 = new TextBoxContent();
            var s9 = new TextBoxContent();
            var s10 = new TextBoxContent();
            var s11 = new TextBoxContent();
            var s12 = new TextBoxContent();

            // Each piece of these strings becomes a line verbatim, leading marks included, in the
            // order it appears.
            var line1 = "- Lohnsteuerbescheinigungen\n- Bescheinigungen über Lohnersatzleistungen\n* z.B. Arbeitslosengeld, Krankengeld, Elterngeld*\n- Entfernungskilometer zwischen Wohnung und erster Tätigkeitsstätte\n- Beiträge zu Berufsverbänden und Gewerkschaften\n- Ausgaben\n* z.B. Arbeitsmittel, Berufsbekleidung, Werkzeuge, Fachliteratur*\n- Nachweise für Fortbildungs-/Dienstreisen\n- Bewerbungskosten\n- Nachweise über Kosten der doppelten Haushaltsführung\n* z.B. Nebenkosten, Miete am Arbeitsort, Fahrtkosten, Erstattungen des Arbeitgebers*\n- Beruflich genutztes Arbeitszimmer\n* z.B. Wohnungsskizze, Miete, Betriebskosten*\n- Umzugskosten bei beruflich bedingtem Umzug\n- Unfallkosten auf dem Arbeitsweg oder Dienstreisen\n- Berufliche Unfall-/Rechtsschutzversicherungen\n- Kontoauszüge zum Nachweis von Zahlungen";
            var line2 = "- Krankheitskosten\n* z.B. Medikamente, Zuzahlung zu Verordnungen, Fahrtkosten, Brillenkosten, Zahnersatz*\n- Unterhalt an bedürftige Angehörige\n* z.B. Zahlungsnachweise, Nachweise der Einkünfte der Angehörigen*\n- Pflegekosten\n- Behindertenausweis\n- Beerdigungskosten\n- Prozesskosten\n- Kurkosten\n- Schuldzinsen\n* z.B. Finanzierung von Krankheitskosten*\n- Kontoauszüge zum Nachweis von Zahlungen";
            var line3 = "- Bilanz/GuV/Einnahmen-Überschuss-Rechnung\n- Eingangs-/Ausgangsrechnungen\n- Kontoauszüge\n- Umsatzsteuervoranmeldungen\n- Reisekosten\n- Informationen zu Investitionsvorhaben der folgenden 3 Jahre\n- Vergütungen als Aufsichtsrat";
            var line4 = "- Betriebskostenabrechnungen der Miet- oder Eigentumswohnungen\n- Handwerker- und Reparaturkosten\n- Belege und Verträge zur Haushaltshilfe\n* z.B. Putzfrau, Gärtner, Hausmeister, Kinderbetreuung*\n- Kontoauszüge zum Nachweis von Zahlungen";
            // This string ends with a newline, so splitting it yields a final empty piece and s5
            // gets a trailing empty line.
            var line5 = "- Steuerbescheinigungen der Banken\n- Erträgnisaufstellungen der Banken\n- Zinseinnahmen aus privaten Darlehen\n- Bescheinigungen über Gewinnausschüttungen\n- Depotauszüge\n- Unterlagen zu Spekulationsgeschäften\n- Kontoauszüge zum Nachweis von Zahlungen\n";
            var line6 = "- Persönliche Daten der Kinder\n* z.B. Identifikationsnummer, Geburtsdatum*\n- Kindergeld\n- Kinderbetreuungskosten\n* Belege, Zahlungsnachweise*\n- Ausbildungs-/Studienbescheinigung\n* volljährige Kinder bis zum 25. Lebensjahr*\n- Einkünfte der Kinder\n* z.B. Zinsen, Arbeitslohn, Aushilfslohn*\n- Nachweise über auswärtige Unterbringung\n* volljährige Kinder*\n- Angaben zu Behinderungen\n- Schulgeld\n- Von den Eltern gezahlte Kranken-/Pflegeversicherungen\n- Bescheinigungen Wehrdienst/freiwilliges Soziales Jahr\n- Angaben zur Meldung der Kinder und Übertragung von Freibeträgen\n* bei getrennt lebenden Eltern*\n- Kontoauszüge zum Nachweis von Zahlungen";
            var line7 = "- Renten-/Rentenanpassungsbescheide\n- Abrechnungen privater Rentenverträge\n- Auszahlungen aus Lebensversicherungen\n- Beratungskosten\n- Kontoauszüge zum Nachweis von Zahlungen";
            var line8 = "- Spenden an Vereine, politische Vereinigungen und Parteibeiträge\n- Aufwendungen für die erstmalige Berufsausbildung/Studium\n* z.B. Kursgebühren, Arbeitsmittel, Fachliteratur*\n- Kirchensteuer\n- Unterhaltsleistungen\n* an geschiedenen oder getrennt lebenden Ehegatten*\n- Kontoauszüge zum Nachweis von Zahlungen";
            var line9 = "- Mietverträge\n* z.B. Mieteinnahmen, Nebenkosten*\n- Kauf-/Darlehensverträge für Neuobjekte\n- Nachweise der Nebenkosten des Erwerbs\n* z.B. Notar, Grunderwerbsteuer, Grundbucheintrag*\n- Schuldzinsbescheinigungen\n- Reparatur-/Instandhaltungskosten\n- Unterhaltskosten der Objekte\n* z.B. Versicherungen, Schornsteinfeger, Grundsteuer, Hausverwaltung*\n- Kontoauszüge zum Nachweis von Zahlungen";
            var line10 = "- Kranken-/Pflegeversicherungen\n- Berufsunfähigkeitsversicherungen\n- Renten-/Lebensversicherungen\n- Unfallversicherungen\n- Riester-/Rürup-Renten\n- Haftpflichtversicherungen\n* z.B. Personenhaftpflicht, Kfz-Haftpflicht, Tierhalterhaftpflicht*\n- Rechtsschutzversicherungen\n- Kontoauszüge zum Nachweis von Zahlungen";
            var line11 = "- Veräußerungsgeschäfte\n- Aufwandsentschädigungen\n- Abgeordnetenbezüge\n- Sonstige ausländische Einkünfte/Steuerbescheinigungen";
            // Empty text, so s12 gets no lines but still takes the twelfth slot of the result.
            string line12 = "";
            

            // Split on '\n' keeps empty pieces, so consecutive or trailing newlines produce empty
            // lines.
            foreach (var line in line1.Split(new char[] { '\n' }))
            {
                s1.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line2.Split(new char[] { '\n' }))
            {
                s2.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line3.Split(new char[] { '\n' }))
            {
                s3.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line4.Split(new char[] { '\n' }))
            {
                s4.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line5.Split(new char[] { '\n' }))
            {
                s5.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line6.Split(new char[] { '\n' }))
            {
                s6.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line7.Split(new char[] { '\n' }))
            {
                s7.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line8.Split(new char[] { '\n' }))
            {
                s8.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line9.Split(new char[] { '\n' }))
            {
                s9.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line10.Split(new char[] { '\n' }))
            {
                s10.Lines.Add(new TextBoxLine() { Text = line });
            }
            foreach (var line in line11.Split(new char[] { '\n' }))
            {
                s11.Lines.Add(new TextBoxLine() { Text = line });
            }
            // The guard matters because splitting an empty string yields one empty piece; without
            // it s12 would get a single empty line.
            if (!string.IsNullOrEmpty(line12))
            {
                foreach (var line in line12.Split(new char[] { '\n' }))
                {
                    s12.Lines.Add(new TextBoxLine() { Text = line });
                }
            }

            // Returned in order s1 to s12, so index 0 holds the first text block and index 11 the
            // empty one.
            return new List<TextBoxContent> { s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11, s12 };
        }
    }
}
