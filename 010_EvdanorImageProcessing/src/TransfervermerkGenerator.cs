/*
 * Turns a TransfervermerkData into an indented UTF-8 Transfervermerk XML document, built in memory
 * and returned as bytes. Under one root, Generate writes the contractor and client parties, the
 * capture environment, the document and the batch, in that order. The batch holds the procedure
 * and process steps for scan sessions, audit-log page operations, scan and document quality
 * checks, an optional four-eyes review and signing. All helpers write into one shared XmlWriter
 * and close each element they open. WriteAttribut and WriteElementIfNotEmpty drop empty values,
 * while several fields fall back to fixed texts or {{...}} tokens.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Xml;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Models;

namespace Evdanor.ImageProcessing;

/// <summary>
/// Generates a Transfervermerk XML conforming to GDPdU standard.
/// </summary>
public class TransfervermerkGenerator
{
    private readonly ILogger _log;

    public TransfervermerkGenerator(ILogger log)
    {
        _log = log;
    }

    /// <summary>
    /// Generates Transfervermerk XML and returns the bytes.
    /// </summary>
    public byte[] Generate(TransfervermerkData data)
    {
        _log.Info("TransfervermerkGenerator: Generating Transfervermerk XML...");

        using var stream = new MemoryStream();
        // No byte order mark is emitted, and child elements are indented with tabs.
        var settings = new XmlWriterSettings
        {
            Encoding = new UTF8Encoding(false),
            Indent = true,
            IndentChars = "\t"
        };

        // The writer is disposed at the end of this block, which flushes its buffer into the
        // stream before ToArray reads it below.
        using (var w = XmlWriter.Create(stream, settings))
        {
            w.WriteStartDocument();
            w.WriteStartElement("Transfervermerk");

            WritePartei(w, "Auftragnehmer", data.AuftragnehmerName,
                data.AuftragnehmerStrasse, data.AuftragnehmerPLZ, data.AuftragnehmerOrt, data.AuftragnehmerOrgEinheit);
            WritePartei(w, "Auftraggeber", data.AuftraggeberName,
                data.AuftraggeberStrasse, data.AuftraggeberPLZ, data.AuftraggeberOrt, data.AuftraggeberOrgEinheit);

            // The order of these calls fixes the order of the elements in the output.
            WriteErfassungsumfeld(w, data);
            WriteDokument(w, data);
            WriteStapel(w, data);

            w.WriteEndElement();
            w.WriteEndDocument();
        }

        var result = stream.ToArray();
        _log.Info($"TransfervermerkGenerator: Generated {result.Length} bytes XML.");
        return result;
    }

    private void WritePartei(XmlWriter w, string elementName, string? name,
        string? strasse, string? plz, string? ort, string? orgEinheit)
    {
        // A missing name drops the whole element, address included, so the name ?? "" below never
        // sees null; each optional child is written only when it is non-empty.
        if (string.IsNullOrEmpty(name)) return;

        w.WriteStartElement(elementName);
        w.WriteElementString("Name", name ?? "");
        if (!string.IsNullOrEmpty(strasse)) w.WriteElementString("Strasse", strasse);
        if (!string.IsNullOrEmpty(plz)) w.WriteElementString("PLZ", plz);
        if (!string.IsNullOrEmpty(ort)) w.WriteElementString("Ort", ort);
        if (!string.IsNullOrEmpty(orgEinheit)) w.WriteElementString("Organisationseinheit", orgEinheit);
        w.WriteEndElement();
    }

    private void WriteDokument(XmlWriter w, TransfervermerkData d)
    {
        w.WriteStartElement("Dokument");
        // Seiten is always written, 0 included, while WriteAttribut drops any attribute whose
        // value is null or empty; for example, no Benutzerrolle appears when UserRole is null.
        w.WriteElementString("Seiten", d.TotalPages.ToString());
        w.WriteStartElement("Attribute");
        WriteAttribut(w, "DokumentId", d.DocumentId);
        WriteAttribut(w, "WorkflowId", d.WorkflowId);
        WriteAttribut(w, "WorkflowName", d.WorkflowName);
        WriteAttribut(w, "SHA256", d.DocumentHash);
        WriteAttribut(w, "ScanZeitpunkt", d.ScanTimestamp);
        WriteAttribut(w, "FinalisierungsZeitpunkt", d.FinalizationTimestamp);
        WriteAttribut(w, "Benutzer", d.UserName);
        WriteAttribut(w, "Benutzerrolle", d.UserRole);
        w.WriteEndElement(); // Attribute
        w.WriteEndElement(); // Dokument
    }

    private void WriteErfassungsumfeld(XmlWriter w, TransfervermerkData d)
    {
        w.WriteStartElement("Erfassungsumfeld");

        w.WriteStartElement("Software");
        // Software and Betriebssystem are always written, and a null version becomes an empty
        // attribute instead of being omitted.
        w.WriteAttributeString("name", "evdanor.");
        w.WriteAttributeString("version", d.SoftwareVersion ?? "");
        w.WriteEndElement();

        w.WriteStartElement("Betriebssystem");
        w.WriteAttributeString("version", d.WindowsVersion ?? "");
        if (!string.IsNullOrEmpty(d.WindowsVersionReadable))
            w.WriteAttributeString("name", d.WindowsVersionReadable);
        w.WriteEndElement();

        WriteElementIfNotEmpty(w, "Rechner", d.MachineName);
        WriteElementIfNotEmpty(w, "HardwareId", d.HardwareId);

        w.WriteEndElement(); // Erfassungsumfeld
    }

    private void WriteStapel(XmlWriter w, TransfervermerkData d)
    {
        w.WriteStartElement("Stapel");
        // A null WorkflowId concatenates as empty, which leaves just the prefix.
        w.WriteAttributeString("name", "evdanor. Workflow " + d.WorkflowId);
        // Without a scan time, the creation time is the current local time in round-trip format,
        // so the output differs between runs.
        w.WriteAttributeString("erstellt", d.ScanTimestamp ?? DateTime.Now.ToString("o"));

        // Verfahren
        w.WriteStartElement("Verfahren");
        w.WriteElementString("Bezeichnung", d.VerfahrenBezeichnung ?? "Ersetzende Digitalisierung");
        w.WriteElementString("Auspraegung", d.TrResiSecurityLevel ?? "Standard");
        w.WriteElementString("Version", d.SoftwareVersion ?? "");
        // Stand is always today's local date and does not come from the data.
        w.WriteElementString("Stand", DateTime.Now.ToString("yyyy-MM-dd"));
        // Because of the fallback name, the Pfleger block is always written.
        WritePartei(w, "Pfleger", d.PflegerName ?? "Beispiel Software GmbH",
            d.PflegerStrasse, d.PflegerPLZ, d.PflegerOrt, d.PflegerOrgEinheit);
        w.WriteEndElement(); // Verfahren

        // Prozessschritte
        w.WriteStartElement("Prozessschritte");

        // Individual scan sessions
        WriteScanProzessschritte(w, d);

        // Page operations from audit log
        WritePageOperationProzessschritte(w, d);

        // Both quality-control steps and the signing step are always written; only the four-eyes
        // review depends on FourEyesPrincipleUsed.
        WriteScanQualitaetssicherung(w, d);
        WriteDokumentQualitaetssicherung(w, d);

        if (d.FourEyesPrincipleUsed)
            WriteZweitpruefungProzessschritt(w, d);

        WriteSignierungProzessschritt(w, d);

        w.WriteEndElement(); // Prozessschritte
        w.WriteEndElement(); // Stapel
    }

    private void WriteScanProzessschritte(XmlWriter w, TransfervermerkData d)
    {
        // With no sessions, a single Scan step is written without an Attribute element, using the
        // document's scan time and user.
        if (d.ScanSessions == null || d.ScanSessions.Count == 0)
        {
            // Fallback: single Scan prozessschritt from existing data
            w.WriteStartElement("Prozessschritt");
            w.WriteAttributeString("name", "Scan");
            w.WriteAttributeString("zeitpunkt", d.ScanTimestamp ?? "");
            w.WriteElementString("Durchfuehrung", d.UserName ?? "");
            w.WriteElementString("ITSystem", d.MachineName ?? "");
            w.WriteEndElement();
            return;
        }

        foreach (var session in d.ScanSessions)
        {
            // Example: a Rescan with RescanPageNumber 3 is named "Rescan (Seite 3)"; any reason
            // other than Rescan and Continue gives a plain Scan.
            var name = session.Reason switch
            {
                ScanSessionReason.Rescan => $"Rescan (Seite {session.RescanPageNumber})",
                ScanSessionReason.Continue => "Scan (Fortsetzung)",
                _ => "Scan"
            };

            w.WriteStartElement("Prozessschritt");
            w.WriteAttributeString("name", name);
            w.WriteAttributeString("zeitpunkt", session.Timestamp.ToString("o"));
            w.WriteElementString("Durchfuehrung", d.UserName ?? "");
            w.WriteElementString("ITSystem", d.MachineName ?? "");

            w.WriteStartElement("Attribute");
            // Example: Resolution 300 gives "300 dpi"; attributes with empty values vanish, but
            // Seitenanzahl always appears.
            WriteAttribut(w, "Auflösung", $"{session.Resolution} dpi");
            WriteAttribut(w, "Farbtiefe", session.ColorMode);
            WriteAttribut(w, "Scannertyp", session.ScannerName);
            if (!string.IsNullOrEmpty(session.ScannerSerial))
                WriteAttribut(w, "Seriennummer", session.ScannerSerial);
            WriteAttribut(w, "Seiten", session.PagesRange);
            WriteAttribut(w, "Seitenanzahl", session.PageCount.ToString());
            WriteAttribut(w, "Modus", session.FinishMode);
            // Dauer appears only when a duration is set; for example, 1500 gives "1500ms".
            if (session.DurationMs.HasValue)
                WriteAttribut(w, "Dauer", $"{session.DurationMs}ms");
            w.WriteEndElement(); // Attribute

            w.WriteEndElement(); // Prozessschritt
        }
    }

    private void WritePageOperationProzessschritte(XmlWriter w, TransfervermerkData d)
    {
        if (d.AuditLogEntries == null || d.AuditLogEntries.Count == 0)
            return;

        // Event names must match exactly, and because OrderBy is stable, entries with equal
        // timestamps keep their log order.
        var pageOps = d.AuditLogEntries
            .Where(e => e.EventType == "PageDeleted" || e.EventType == "PageRestored" || e.EventType == "PageRotated")
            .OrderBy(e => e.Timestamp)
            .ToList();

        // The check runs after filtering, so a log with no page operations writes nothing here.
        if (pageOps.Count == 0)
            return;

        foreach (var entry in pageOps)
        {
            var opName = entry.EventType switch
            {
                "PageDeleted" => "Seite gelöscht",
                "PageRestored" => "Seite wiederhergestellt",
                "PageRotated" => "Seite gedreht",
                _ => entry.EventType
            };

            w.WriteStartElement("Prozessschritt");
            w.WriteAttributeString("name", opName);
            w.WriteAttributeString("zeitpunkt", entry.Timestamp ?? "");
            // Durchfuehrung names the user from the log entry, not the document's user.
            w.WriteElementString("Durchfuehrung", entry.User ?? "");
            w.WriteElementString("ITSystem", d.MachineName ?? "");

            if (!string.IsNullOrEmpty(entry.Details))
            {
                try
                {
                    // Parsing and property reads happen before the Attribute element is opened, so
                    // a failure leaves no half-written element and the step stays well formed
                    // after the catch.
                    using var doc = JsonDocument.Parse(entry.Details);
                    var root = doc.RootElement;
                    // PageNumber is written as its raw JSON text, so 4 gives "4"; a missing
                    // property yields null and therefore no Seitennummer.
                    string? seite = root.TryGetProperty("PageNumber", out var pn) ? pn.ToString() : null;
                    // Only rotations get a direction: "Left" becomes Links and any other string,
                    // "Right" included, becomes Rechts; a non-string Direction throws and lands in
                    // the catch.
                    string? richtung = entry.EventType == "PageRotated" && root.TryGetProperty("Direction", out var dir)
                        ? (dir.GetString() == "Left" ? "Links" : "Rechts")
                        : null;
                    // If neither property is present, an empty Attribute element is still written.
                    w.WriteStartElement("Attribute");
                    WriteAttribut(w, "Seitennummer", seite);
                    WriteAttribut(w, "Richtung", richtung);
                    w.WriteEndElement();
                }
                catch
                {
                    // Ungültiges JSON in Details - nur Prozessschritt ohne Attribute schreiben
                }
            }

            w.WriteEndElement();
        }
    }

    private void WriteScanQualitaetssicherung(XmlWriter w, TransfervermerkData d)
    {
        w.WriteStartElement("Prozessschritt");
        w.WriteAttributeString("name", "Qualitätssicherung Scan");
        // The step reuses the scan time, and Durchfuehrung falls back from the control user to the
        // document user.
        w.WriteAttributeString("zeitpunkt", d.ScanTimestamp ?? "");
        w.WriteElementString("Durchfuehrung", d.ScanControlUser ?? d.UserName ?? "");
        w.WriteElementString("ITSystem", d.MachineName ?? "");
        w.WriteStartElement("Attribute");
        // Any non-null percentage counts as done, even an empty string; the detail attributes then
        // appear only if they are non-empty.
        if (d.ScanControlPercentage != null)
        {
            WriteAttribut(w, "Ergebnis", "Durchgeführt");
            WriteAttribut(w, "Kontrolliert", d.ScanControlPercentage);
            WriteAttribut(w, "Gescrollt", d.ScanControlScrolled);
            WriteAttribut(w, "Stichprobenquote", d.ScanControlSampleRate);
        }
        else
        {
            WriteAttribut(w, "Ergebnis", "Nicht durchgeführt");
        }
        w.WriteEndElement();
        w.WriteEndElement();
    }

    private void WriteDokumentQualitaetssicherung(XmlWriter w, TransfervermerkData d)
    {
        w.WriteStartElement("Prozessschritt");
        w.WriteAttributeString("name", "Qualitätssicherung Dokument");
        w.WriteAttributeString("zeitpunkt", d.DocControlTimestamp ?? "");
        w.WriteElementString("Durchfuehrung", d.DocControlUser ?? d.UserName ?? "");
        w.WriteElementString("ITSystem", d.MachineName ?? "");
        w.WriteStartElement("Attribute");
        // Without a result the step still appears, marked as not done.
        WriteAttribut(w, "Ergebnis", d.DocControlResult ?? "Nicht durchgeführt");
        WriteAttribut(w, "Stichprobenquote", d.DocControlSampleRate);
        if (d.DocControlDetails != null)
            WriteAttribut(w, "Umfang", d.DocControlDetails);
        // Both attributes depend on one field: only the exact value "Bestätigt" gives
        // übereinstimmend, and anything else, null included, gives nicht geprüft.
        WriteAttribut(w, "Ergebnis bildlich", d.DocControlContentMatch == "Bestätigt" ? "übereinstimmend" : "nicht geprüft");
        WriteAttribut(w, "Ergebnis inhaltlich", d.DocControlContentMatch == "Bestätigt" ? "übereinstimmend" : "nicht geprüft");
        // Notes that consist only of whitespace are omitted.
        if (!string.IsNullOrWhiteSpace(d.DocControlDefectNotes))
            WriteAttribut(w, "Mangel-Anmerkungen", d.DocControlDefectNotes);
        w.WriteEndElement();
        w.WriteEndElement();
    }

    private void WriteZweitpruefungProzessschritt(XmlWriter w, TransfervermerkData d)
    {
        w.WriteStartElement("Prozessschritt");
        w.WriteAttributeString("name", "Qualitätssicherung Zweitprüfung (4-Augen)");
        // A null review value becomes a literal {{FOUR_EYES_...}} token instead of being omitted,
        // while an empty string is still dropped by WriteAttribut.
        w.WriteAttributeString("zeitpunkt", d.ReviewTimestamp ?? "{{FOUR_EYES_TIMESTAMP}}");
        w.WriteElementString("Durchfuehrung", d.ReviewerUserName ?? "{{FOUR_EYES_REVIEWER}}");
        w.WriteElementString("ITSystem", d.MachineName ?? "");
        w.WriteStartElement("Attribute");
        WriteAttribut(w, "Ergebnis", d.ReviewResult ?? "{{FOUR_EYES_RESULT}}");
        WriteAttribut(w, "Umfang", d.ReviewControlledDetails ?? "{{FOUR_EYES_CONTROLLED}}");
        WriteAttribut(w, "Ergebnis bildlich", d.ReviewContentMatch ?? "{{FOUR_EYES_CONTENT_MATCH}}");
        WriteAttribut(w, "Ergebnis inhaltlich", d.ReviewContentMatch ?? "{{FOUR_EYES_CONTENT_MATCH}}");
        WriteAttribut(w, "Anmerkungen", d.ReviewerComments ?? "{{FOUR_EYES_COMMENTS}}");
        w.WriteEndElement();
        w.WriteEndElement();
    }

    private void WriteSignierungProzessschritt(XmlWriter w, TransfervermerkData d)
    {
        w.WriteStartElement("Prozessschritt");
        w.WriteAttributeString("name", "Signierung");
        // The signing time is always written as an empty attribute.
        w.WriteAttributeString("zeitpunkt", "");
        // Under the four-eyes principle the signer is SigningUserName or its token; otherwise the
        // scanning user is named.
        var durchfuehrung = d.FourEyesPrincipleUsed
            ? (d.SigningUserName ?? "{{FOUR_EYES_SIGNER}}")
            : (d.UserName ?? "");
        w.WriteElementString("Durchfuehrung", durchfuehrung);
        w.WriteElementString("ITSystem", d.MachineName ?? "");
        w.WriteStartElement("Attribute");
        WriteAttribut(w, "Signaturstatus", d.SignatureEnabled ? "Ja (qualifizierte elektronische Signatur)" : "Nein");
        w.WriteEndElement();
        w.WriteEndElement();
    }

    /// <summary>
    /// Null or empty values produce no element at all; otherwise the value becomes escaped element
    /// text under a name attribute.
    /// </summary>
    private static void WriteAttribut(XmlWriter w, string name, string? value)
    {
        if (string.IsNullOrEmpty(value)) return;

        w.WriteStartElement("Attribut");
        w.WriteAttributeString("name", name);
        w.WriteString(value);
        w.WriteEndElement();
    }

    /// <summary>
    /// Applies the same rule as WriteAttribut to plain named elements.
    /// </summary>
    private static void WriteElementIfNotEmpty(XmlWriter w, string name, string? value)
    {
        if (!string.IsNullOrEmpty(value))
            w.WriteElementString(name, value);
    }
}
