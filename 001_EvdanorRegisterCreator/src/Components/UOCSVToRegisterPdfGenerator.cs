/*
 * Creates one PDF of register divider pages for a list of clients. For each client, it makes one
 * page for every entry of the UO CSV structure, each with a barcode built from the client number
 * and the entry name. The base class renders all pages into a single file in the save directory.
 */
using GdPicture14;
using Evdanor.Config.Configuration;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.ImageProcessing.Processing;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.CSVStructure;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings.CSVToRegisterSetting;
using Evdanor.Translation;

namespace Evdanor.RegisterCreator.Components;

public class UOCSVToRegisterPdfGenerator : CsvToRegisterPdfGenerator
{
    protected IRegisterBarcodeGenerator _registerBarcodeGenerator;
    protected ILogger _log;
    private readonly string _textClientNumber = LanguageSource.Instance["SBIC_PDF_ClientNumber"];
    private readonly string _textClientName = LanguageSource.Instance["SBIC_PDF_ClientName"];
    private List<CsvMandant> _mandants;
    private string _saveDir;

    /// <summary>
    /// The logger is kept in this class's own field and is also used to build the barcode
    /// generator.
    /// </summary>
    public UOCSVToRegisterPdfGenerator(ILogger log, CSVToRegisterSetting setting, List<CsvMandant> mandants, string saveDir,IRegisterContentManager registerContentManager, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo) : base(log, setting, registerContentManager, gdPictureActivation, version, includeLogo)
    {
        _log = log;
        _registerBarcodeGenerator = new RegisterBarcodeGenerator(_log);
        _mandants = mandants;
        _saveDir = saveDir;
    }

    private RegisterPage CreateRegisterPage(string number, string name, int index, string tabText, int tabNumber, string category)
    {
        // The client number goes into ClientNumber and the structure entry name into ClientId, so
        // every page of a client gets a barcode that differs only by entry.
        var barcodeInformation = new BarcodeInformation
        {
            StructureType = StructureType.CsvToRegister,
            ClientNumber = number,
            ClientId = category,
            Category = "evdanor"
        };

        var barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, false, false);

        var tableOfContents = new ContentWithTitles
        {
            Label1 = "Mandantennr: ",
            Value1 = number,
            Label2 = "Mandant:",
            Value2 = name
        };

        return new RegisterPage
        {
            Title = category,
            TableOfContents = tableOfContents,
            BarcodeValue = barcodeValue,
            TabText = tabText,
            Index = index,
            TabNumber = tabNumber,
            HintText = " Bitte verwenden Sie beim Einsortieren keine Heft- bzw. Büroklammern.",
        };
    }

    /// <summary>
    /// Produces clients × entries pages, grouped by client. For example, 2 clients and 4 entries
    /// give 8 pages with indexes 0–3 repeated for each client.
    /// </summary>
    private List<RegisterPage> InitRegisterPages()
    {
        var registerPages = new List<RegisterPage>();
        var idx = 0;

        foreach (var mandant in _mandants)
        {
            // The index restarts at zero for each client, so page indexes count positions within
            // one client's set. The tab number is always 5.
            idx = 0;
            foreach (var str in CSVStructure.GetCSVUO())
            {
                var registerPage = CreateRegisterPage(mandant.Number, mandant.Name, idx, str.PositionName, 5, str.Name);
                registerPages.Add(registerPage);
                idx++;
            }
        }

        return registerPages;
    }

    public override void CreateDatevRegister()
    {
        _log.Info($"CreateDatevRegisterPdfAsync()");

        var registerPages = InitRegisterPages();

        // The name depends only on the current time to the second, so two runs within the same
        // second produce the same path.
        var filename = CreatePdfFilename(StructureType.CsvToRegister, _saveDir);

        CreatePdf(filename, registerPages);
    }

    private string CreatePdfFilename(StructureType structureType, string dir)
    {
        var filename = $"UO_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
        // Any character that is invalid in a file name is replaced with an underscore.
        filename = string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
        return Path.Combine(dir, filename);
    }
}
