/*
 * Course, participant and exam strings from a Renlelia QR code, with a log-friendly ToString.
 */
namespace Evdanor.Models.Common.Workflow;

public class RenleliaQrInfo
{
    public string Kurs { get; set; }
    public string Teilnehmer { get; set; }
    public string Klausur { get; set; }

    public override string ToString()
    {
        return $"RenleliaQrInfo - Kurs: '{Kurs}',  Teilnehmer: '{Teilnehmer}', Klausur: '{Klausur}'";
    }
}
