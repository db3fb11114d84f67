/*
 * A DATEV personnel client in four public string fields; ToString quotes each of them.
 */
namespace Evdanor.Models.Datev.DatevPersonnel;

public class DatevPersonnel
{
    public string ClientGuid;
    public string ConsulantNumber;
    public string ClientNumber;
    public string Name;

    public override string ToString()
    {
        return
            $"DatevPersonnel - ClientGuid: '{ClientGuid}', ConsulantNumber: '{ConsulantNumber}', ClientNumber: '{ClientNumber}', Name: '{Name}'";
    }
}
