/*
 * Holds the values TransfervermerkGenerator writes into the Transfervermerk XML: document identity
 * and hash, operator, system environment, scan sessions, quality-control and four-eyes results,
 * signing, and the parties involved. The non-nullable strings start as null! only to satisfy
 * nullable analysis, so callers must set them. Nullable members left null are either omitted by
 * the generator or replaced by its defaults. Timestamps are plain strings that are written as
 * given.
 */
using System.Collections.Generic;
using Evdanor.Models.Models;

namespace Evdanor.ImageProcessing;

public class TransfervermerkData
{
    // Document info
    public string DocumentId { get; set; } = null!;
    public string WorkflowId { get; set; } = null!;
    public string WorkflowName { get; set; } = null!;
    public int TotalPages { get; set; }
    public string DocumentHash { get; set; } = null!;
    /// <summary>
    /// Also serves as the time of the fallback Scan step and of the scan quality-control step, and
    /// as the batch creation time; when it is null, the generator uses the current time for the
    /// batch.
    /// </summary>
    public string? ScanTimestamp { get; set; } // ISO 8601
    public string? FinalizationTimestamp { get; set; }

    // User info
    public string UserName { get; set; } = null!; // Windows-Anmeldename
    public string? UserRole { get; set; }

    // System info
    public string? SoftwareVersion { get; set; }
    public string? WindowsVersion { get; set; } // Environment.OSVersion.Version (numeric)
    public string? WindowsVersionReadable { get; set; } // e.g. "Windows 11 Pro (Build 22000)"
    public string? MachineName { get; set; }
    public string? HardwareId { get; set; }

    // Scan details
    public List<ScanSessionInfo>? ScanSessions { get; set; }

    // Control details
    public string? ScanControlPercentage { get; set; }
    public string? ScanControlScrolled { get; set; }
    public string? ScanControlSampleRate { get; set; }
    public string? ScanControlUser { get; set; }
    public string? DocControlResult { get; set; }
    public string? DocControlDetails { get; set; }
    public string? DocControlSampleRate { get; set; }
    /// <summary>
    /// Only the exact value "Bestätigt" marks both the visual and the content check as matching;
    /// anything else is written as not checked.
    /// </summary>
    public string? DocControlContentMatch { get; set; }
    public string? DocControlTimestamp { get; set; }
    public string? DocControlUser { get; set; }
    public string? DocControlDefectNotes { get; set; }

    // TR-RESISCAN
    public bool TrResiEnabled { get; set; }
    public string? TrResiSecurityLevel { get; set; }

    // Digital signing
    public bool SignatureEnabled { get; set; }

    // Four-eyes
    public bool FourEyesPrincipleUsed { get; set; }
    /// <summary>
    /// A null value in any reviewer field is written as a literal {{FOUR_EYES_...}} token in the
    /// review step.
    /// </summary>
    public string? ReviewerUserName { get; set; }
    public string? ReviewerUserRole { get; set; }
    public string? ReviewTimestamp { get; set; }
    public string? ReviewerComments { get; set; }
    public string? ReviewResult { get; set; }
    /// <summary>
    /// Used as the signer only when FourEyesPrincipleUsed is true; otherwise UserName is named as
    /// the signer.
    /// </summary>
    public string? SigningUserName { get; set; }

    // Prüfumfang / Qualitätsprüfung details
    public string? ReviewControlledDetails { get; set; } // e.g. "Alle 3 Seiten + Barcode"
    /// <summary>
    /// The same value fills both the visual and the content result of the review step.
    /// </summary>
    public string? ReviewContentMatch { get; set; }

    // Verfahren metadata (optional)
    public string? VerfahrenBezeichnung { get; set; }
    /// <summary>
    /// When this is null the generator writes a fixed default maintainer name, so the Pfleger block
    /// always appears.
    /// </summary>
    public string? PflegerName { get; set; }
    public string? PflegerOrt { get; set; }
    public string? PflegerStrasse { get; set; }
    public string? PflegerPLZ { get; set; }
    public string? PflegerOrgEinheit { get; set; }

    // Auftragnehmer (wer erstellt/homologiert das Dokument)
    public string? AuftragnehmerName { get; set; }
    /// <summary>
    /// The whole Auftragnehmer block, these address fields included, is skipped when
    /// AuftragnehmerName is null or empty; the same holds for Auftraggeber.
    /// </summary>
    public string? AuftragnehmerOrt { get; set; }
    public string? AuftragnehmerStrasse { get; set; }
    public string? AuftragnehmerPLZ { get; set; }
    public string? AuftragnehmerOrgEinheit { get; set; }

    // Auftraggeber (in wessen Auftrag?)
    public string? AuftraggeberName { get; set; }
    public string? AuftraggeberOrt { get; set; }
    public string? AuftraggeberStrasse { get; set; }
    public string? AuftraggeberPLZ { get; set; }
    public string? AuftraggeberOrgEinheit { get; set; }

    // Full audit log entries (for page operations and other events)
    public List<AuditLogEntryData>? AuditLogEntries { get; set; }
}

/// <summary>
/// Only entries whose EventType is PageDeleted, PageRestored or PageRotated become process steps.
/// They are sorted by Timestamp as strings, so a sortable format such as ISO 8601 keeps them in
/// chronological order.
/// </summary>
public class AuditLogEntryData
{
    public string? Timestamp { get; set; } // ISO 8601
    public string? EventType { get; set; }
    public string? Category { get; set; }
    public string? User { get; set; }
    /// <summary>
    /// Read for a PageNumber property and, for rotations, a Direction property; unparsable JSON
    /// leaves the step without attributes.
    /// </summary>
    public string? Details { get; set; } // JSON
}
