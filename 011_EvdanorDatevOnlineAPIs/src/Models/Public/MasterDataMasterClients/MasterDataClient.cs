/*
 * A plain client record with id, data environment number, name, number and consultant number,
 * where all but id and name are int. It is built either empty or with every value through the
 * five-argument constructor.
 */
namespace Evdanor.Datev.OnlineAPIs.Models.Public.MasterDataMasterClients;

public class MasterDataClient
{
    public string Id { get; set; }
    public int DataEnvironmentNumber { get; set; }
    public string Name { get; set; }
    public int Number { get; set; }
    public int ConsultantNumber { get; set; }

    public MasterDataClient()
    {
    }

    public MasterDataClient(string id, int dataEnvironmentNumber, string name, int number, int consultantNumber)
    {
        Id = id;
        DataEnvironmentNumber = dataEnvironmentNumber;
        Name = name;
        Number = number;
        ConsultantNumber = consultantNumber;
    }
}
