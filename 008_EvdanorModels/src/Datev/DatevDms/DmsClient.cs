using System;
using Evdanor.Models.Datev.DatevUo;
using Newtonsoft.Json;

namespace Evdanor.Models.Datev.DatevDms;

/// <summary>
/// A document management client as returned by the DMS API. Properties with private setters are
/// only filled by deserialization or inside this class, never by the public constructors.
/// </summary>
public class DmsClient
{
    /// <summary>
    /// Gets or Sets Status
    /// </summary>
    public StatusEnum? Status { get; set; }

    /// <summary>
    /// Gets or Sets Type
    /// </summary>
    public TypeEnum Type { get; set; }

    /// <summary>
    /// Gets or Sets Id
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Ein Mandant ist ein eigenständiger Datenbestand innerhalb eines Unternehmens. Das Datum bei DATEV \&quot;Betreuung des Mandanten ab\&quot; dient für die Prüfung, ob ein Mandant innerhalb des ausgewählten Zeitraums tätig war. In der Klassifizierung von Mandantendaten bedeutet \&quot;ab\&quot;, dass das Datum inklusive ist. Dieses Feld muss immer gepflegt werden.
    /// </summary>
    /// <value>Ein Mandant ist ein eigenständiger Datenbestand innerhalb eines Unternehmens. Das Datum bei DATEV \&quot;Betreuung des Mandanten ab\&quot; dient für die Prüfung, ob ein Mandant innerhalb des ausgewählten Zeitraums tätig war. In der Klassifizierung von Mandantendaten bedeutet \&quot;ab\&quot;, dass das Datum inklusive ist. Dieses Feld muss immer gepflegt werden.</value>
    public DateTime? ClientSince { get; set; }

    /// <summary>
    /// Ein Mandant ist ein eigenständiger Datenbestand innerhalb eines Unternehmens. Das Datum bei DATEV \&quot;Betreuung des Mandanten bis\&quot; dient für die Prüfung, ob ein Mandant innerhalb des ausgewählten Zeitraums tätig war. In der Klassifizierung der Mandantendaten bedeutet \&quot;bis\&quot;, dass das Datum exklusive ist. Dieses Feld kann auch leer bleiben, falls man den Mandanten weiterhin betreut.
    /// </summary>
    /// <value>Ein Mandant ist ein eigenständiger Datenbestand innerhalb eines Unternehmens. Das Datum bei DATEV \&quot;Betreuung des Mandanten bis\&quot; dient für die Prüfung, ob ein Mandant innerhalb des ausgewählten Zeitraums tätig war. In der Klassifizierung der Mandantendaten bedeutet \&quot;bis\&quot;, dass das Datum exklusive ist. Dieses Feld kann auch leer bleiben, falls man den Mandanten weiterhin betreut.</value>
    public DateTime? ClientTo { get; set; }

    /// <summary>
    /// Ein Mandant kann gegebenenfalls in verschiedenen Dokumenten, z.B. in Abkürzungs- und Firmenlexika, unter einem anderen Namen geführt sein. Tragen Sie hier diesen abweichenden Namen ein. Eine spätere Änderung wirkt sich nicht auf den ursprünglichen Mandantennamen aus.
    /// </summary>
    /// <value>Ein Mandant kann gegebenenfalls in verschiedenen Dokumenten, z.B. in Abkürzungs- und Firmenlexika, unter einem anderen Namen geführt sein. Tragen Sie hier diesen abweichenden Namen ein. Eine spätere Änderung wirkt sich nicht auf den ursprünglichen Mandantennamen aus.</value>
    public string DifferingName { get; set; }

    /// <summary>
    /// Gets or Sets LegalPersonId
    /// </summary>
    public string LegalPersonId { get; set; }

    /// <summary>
    /// Wenn Sie in diesem Feld einen Mandantennamen mit weniger als 30 Zeichen eintragen, ergänzt die DATEV automatisch die Bezeichnungen \&quot;Mandant\&quot; und die Mandantennummer. Ihr Eintrag kann daher auch nur den eigentlichen Namen des Mandanten enthalten, z.B. \&quot;Metallbau Mustermann\&quot; statt \&quot;Mandant 1111 Metallbau Mustermann\&quot;. Die Bezeichnung \&quot;Mandant\&quot; können Sie auch bei Mandanten mit anderen Rechtsformen verwenden, z.B. bei GmbHs oder steuerpflichtigen Vereinen.
    /// </summary>
    /// <value>Wenn Sie in diesem Feld einen Mandantennamen mit weniger als 30 Zeichen eintragen, ergänzt die DATEV automatisch die Bezeichnungen \&quot;Mandant\&quot; und die Mandantennummer. Ihr Eintrag kann daher auch nur den eigentlichen Namen des Mandanten enthalten, z.B. \&quot;Metallbau Mustermann\&quot; statt \&quot;Mandant 1111 Metallbau Mustermann\&quot;. Die Bezeichnung \&quot;Mandant\&quot; können Sie auch bei Mandanten mit anderen Rechtsformen verwenden, z.B. bei GmbHs oder steuerpflichtigen Vereinen.</value>
    public string Name { get; set; }

    /// <summary>
    /// Gets or Sets NaturalPersonId
    /// </summary>
    public string NaturalPersonId { get; set; }

    /// <summary>
    /// Ein Mandant darf laut DATEV nur eine Bezeichnung von 30 Stellen inklusive Leerzeichen haben, nur Ihre Berater-Nummer, und zwar maximal siebenstellig. Wenn der Name mehr als 30 Zeichen hat, müssen Sie ihn auch unterteilen, denn die Mandantenbezeichnung muss immer in der Klassifizierung \&quot;Mandantendaten\&quot; stehen. Da Sie den Mandantennamen nicht mehr als 30 Zeichen haben muss, bietet Ihnen DATEV die Möglichkeit, Zusatzinformationen einzugeben. Hier können Sie zum Beispiel Ihren Firmennamen vermerken.
    /// </summary>
    /// <value>Ein Mandant darf laut DATEV nur eine Bezeichnung von 30 Stellen inklusive Leerzeichen haben, nur Ihre Berater-Nummer, und zwar maximal siebenstellig. Wenn der Name mehr als 30 Zeichen hat, müssen Sie ihn auch unterteilen, denn die Mandantenbezeichnung muss immer in der Klassifizierung \&quot;Mandantendaten\&quot; stehen. Da Sie den Mandantennamen nicht mehr als 30 Zeichen haben muss, bietet Ihnen DATEV die Möglichkeit, Zusatzinformationen einzugeben. Hier können Sie zum Beispiel Ihren Firmennamen vermerken.</value>
    public string Note { get; set; }

    /// <summary>
    /// Die führende 1 bei der Mandantennummer wird nur aus Platzgründen abgeschnitten, z.B. im Datenkranz \&quot;Verfahren Lohn und Gehalt\&quot; im Text \&quot;angezeigen\&quot;. Sie kann aber nicht verändert werden. 2000 und 3000 bedeuten, dass der Mandant noch nicht angelegt ist.
    /// </summary>
    /// <value>Die führende 1 bei der Mandantennummer wird nur aus Platzgründen abgeschnitten, z.B. im Datenkranz \&quot;Verfahren Lohn und Gehalt\&quot; im Text \&quot;angezeigen\&quot;. Sie kann aber nicht verändert werden. 2000 und 3000 bedeuten, dass der Mandant noch nicht angelegt ist.</value>
    public long? Number { get; set; }
    
    /// <summary>
    /// Gets or Sets Timestamp
    /// </summary>
    [JsonProperty]
    public DateTime? Timestamp { get; private set; }

    /// <summary>
    /// Gets or Sets OrganizationId
    /// </summary>
    [JsonProperty]
    public string OrganizationId { get; private set; }

    /// <summary>
    /// Gets or Sets OrganizationName
    /// </summary>
    [JsonProperty]
    public string OrganizationName { get; private set; }

    /// <summary>
    /// Gets or Sets OrganizationNumber
    /// </summary>
    [JsonProperty]
    public long? OrganizationNumber { get; private set; }

    /// <summary>
    /// Gets or Sets EstablishmentId
    /// </summary>
    public string EstablishmentId { get; set; }

    /// <summary>
    /// Gets or Sets EstablishmentName
    /// </summary>
    [JsonProperty]
    public string EstablishmentName { get; private set; }

    /// <summary>
    /// Gets or Sets EstablishmentNumber
    /// </summary>
    [JsonProperty]
    public int? EstablishmentNumber { get; private set; }

    /// <summary>
    /// Gets or Sets EstablishmentShortName
    /// </summary>
    [JsonProperty]
    public string EstablishmentShortName { get; private set; }

    /// <summary>
    /// Gets or Sets FunctionalAreaId
    /// </summary>
    public string FunctionalAreaId { get; set; }

    /// <summary>
    /// Gets or Sets FunctionalAreaName
    /// </summary>
    [JsonProperty]
    public string FunctionalAreaName { get; private set; }

    /// <summary>
    /// Gets or Sets FunctionalAreaShortName
    /// </summary>
    [JsonProperty]
    public string FunctionalAreaShortName { get; private set; }

    /// <summary>
    /// This parameterless constructor lets a serializer create the object and then fill in
    /// properties, including those with private setters.
    /// </summary>
    public DmsClient()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsClient" /> class.
    /// </summary>
    /// <param name="id">The unique Client id identifying an Entity in the data repository..</param>
    /// <param name="type">Archive Type of the Client.</param>
    /// <param name="differingName">Ein Mandant kann gegebenenfalls in verschiedenen Dokumenten, z.B. in Abkürzungs- und Firmenlexika, unter einem anderen Name geführt sein. Tragen Sie hier diesen abweichenden Namen ein. Eine spätere Änderung wirkt sich nicht auf den ursprünglichen Mandantennamen aus..</param>
    /// <param name="note">Ein Mandant darf laut DATEV nur eine Bezeichnung von 30 Stellen inklusive Leerzeichen haben, nur Ihre Berater-Nummer, und zwar maximal siebenstellig. Wenn der Name mehr als 30 Zeichen hat, müssen Sie ihn auch unterteilen, denn die Mandantenbezeichnung muss immer in der Klassifizierung \&quot;Mandantendaten\&quot; stehen. Da Sie den Mandantennamen nicht mehr als 30 Zeichen haben muss, bietet Ihnen DATEV die Möglichkeit, Zusatzinformationen einzugeben. Hier können Sie zum Beispiel Ihren Firmennamen vermerken..</param>
    /// <param name="clientSince">Ein Mandant ist ein eigenständiger Datenbestand innerhalb eines Unternehmens. Das Datum bei DATEV &quot;Betreuung des Mandanten ab&quot; dient für die Prüfung, ob ein Mandant innerhalb des ausgewählten Zeitraums tätig war. In der Klassifizierung von Mandantendaten bedeutet &quot;ab&quot;, dass das Datum inklusive ist. Dieses Feld muss immer gepflegt werden..</param>
    /// <param name="clientTo">Ein Mandant ist ein eigenständiger Datenbestand innerhalb eines Unternehmens. Das Datum bei DATEV &quot;Betreuung des Mandanten bis&quot; dient für die Prüfung, ob ein Mandant innerhalb des ausgewählten Zeitraums tätig war. In der Klassifizierung der Mandantendaten bedeutet &quot;bis&quot;, dass das Datum exklusive ist. Dieses Feld kann auch leer bleiben, falls man den Mandanten weiterhin betreut..</param>
    /// <param name="legalPersonId">legalPersonId.</param>
    /// <param name="naturalPersonId">naturalPersonId.</param>
    /// <param name="status">status.</param>
    /// <param name="name">Wenn Sie in diesem Feld einen Mandantennamen mit weniger als 30 Zeichen eintragen, ergänzt die DATEV automatisch die Bezeichnungen &quot;Mandant&quot; und die Mandantennummer. Ihr Eintrag kann daher auch nur den eigentlichen Namen des Mandanten enthalten, z.B. &quot;Metallbau Mustermann&quot; statt &quot;Mandant 1111 Metallbau Mustermann&quot;. Die Bezeichnung &quot;Mandant&quot; können Sie auch bei Mandanten mit anderen Rechtsformen verwenden, z.B. bei GmbHs oder steuerpflichtigen Vereinen..</param>
    /// <param name="number">Die führende 1 bei der Mandantennummer wird nur aus Platzgründen abgeschnitten, z.B. im Datenkranz &quot;Verfahren Lohn und Gehalt&quot; im Text &quot;angezeigen&quot;. Sie kann aber nicht verändert werden. 2000 und 3000 bedeuten, dass der Mandant noch nicht angelegt ist..</param>
    /// <param name="establishmentId">establishmentId.</param>
    /// <param name="functionalAreaId">functionalAreaId.</param>
    public DmsClient(string id = default(string), DateTime? clientSince = default(DateTime?), DateTime? clientTo = default(DateTime?), string differingName = default(string), string legalPersonId = default(string), string name = default(string), string naturalPersonId = default(string), string note = default(string), long? number = default(long?), StatusEnum? status = default(StatusEnum?), TypeEnum type = default(TypeEnum), string establishmentId = default(string), string functionalAreaId = default(string))
    {
        // Every argument defaults, so any subset can be passed by name. Type falls back to the
        // first TypeEnum value when it is left out. The organization, establishment name,
        // establishment number, establishment short name and functional area name fields are never
        // set here; they stay null.
        Name = name;
        Number = number;
        Type = type;
        Id = id;
        ClientSince = clientSince;
        ClientTo = clientTo;
        DifferingName = differingName;
        LegalPersonId = legalPersonId;
        NaturalPersonId = naturalPersonId;
        Note = note;
        Status = status;
        EstablishmentId = establishmentId;
        FunctionalAreaId = functionalAreaId;
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        // Only identifying fields are printed. Dates, notes and the organization fields are left
        // out to keep log lines short.
        return $"DmsClient - Id: '{Id}', Name: '{Name}', Number: {Number}, Status: {Status}, Type: {Type}";
    }
}
