using Evdanor.Datev.OnlineAPIs.Interfaces;
using Evdanor.Models.Datev.DatevMyTaxes;

namespace Evdanor.Datev.OnlineAPIs.Components;

public class StructureGenerator<TStructure> : IStructureGenerator<TStructure> where TStructure : DatevMyTaxesStructure, new()
{
    /// <summary>
    /// Contains structured DATEV data in form of <see cref="DatevMyTaxesStructure"/>
    /// </summary>
    private TStructure StructureModel { get; set; }

    /// <summary>
    /// Tax years from four years back to one year ahead of the current year
    /// </summary>
    private readonly int[] _years =
    [
        DateTime.Now.Year - 4,
        DateTime.Now.Year - 3,
        DateTime.Now.Year - 2,
        DateTime.Now.Year - 1,
        DateTime.Now.Year,
        DateTime.Now.Year+1,
    ];

    /// <summary>
    /// random value
    /// </summary>
    private readonly Random _rand = new(DateTime.Now.Millisecond);

    public void Generate(List<DatevMyTaxesConsultant> consultants)
    {
    }

    /// <summary>
    /// Generates typed <see cref="DatevMyTaxesStructure"/> from clients
    /// </summary>
    /// <param name="clients">List of <see cref="DatevMyTaxesClient"/></param>
    /// <typeparam name="T">Type of <paramref name="clients" /></typeparam>
    /// <exception cref="NotSupportedException"></exception>
    public IStructureGenerator<TStructure> Generate<T>(T clients)
    {
        // Only List<DatevMyTaxesClient> is accepted; any other argument type throws, even though
        // the method is generic.
        switch (clients)
        {
            case List<DatevMyTaxesClient> list:
                // The structure is built once: a second call with a new list is ignored while
                // StructureModel is set, so the first list wins.
                if (StructureModel == null)
                {
                    GenerateBasicStructure(list);
                }

                break;
            default:
                // The message names TStructure, not T, so it reports the structure type rather
                // than the rejected argument type.
                throw new NotSupportedException(
                    $"Type: {typeof(TStructure)} is not supported. Use '{nameof(List<DatevMyTaxesClient>)}'");
        }

        return this;
    }


    /// <param name="createCategories">If 'true' creates the tax years for each client</param>
    public IStructureGenerator<TStructure> GenerateDemoStructure(int countConsultants, int countClients,
        bool createCategories = true)
    {
        var clients = new List<DatevMyTaxesClient>();
        var consultantNumbers = new List<int>();
        for (var i = 0; i < countConsultants; i++)
        {
            // Consultant numbers are random six-digit values and may repeat; duplicates collapse
            // into one consultant in GenerateConsultants.
            consultantNumbers.Add(_rand.Next(100000, 999999));
        }

        for (var i = 0; i < countClients; i++)
        {
            // Each client picks one of the generated consultant numbers, so countConsultants must
            // be above zero when countClients is, or the index lookup throws.
            DatevMyTaxesClient c = new()
            {
                ConsultantNumber = consultantNumbers[_rand.Next(0, countConsultants)],
                ClientNumber = _rand.Next(1000000, 9999999),
                BaseNumber = 999,
                Name = GenerateDemoClientName(_rand.Next(5, 8)) + " " + GenerateDemoClientName(_rand.Next(5, 11)),
            };
            clients.Add(c);
        }

        if (createCategories)
        {
            GenerateBasicStructure(clients);
        }
        else
        {
            // Without categories the clients are added with no TaxYears list, unlike
            // GenerateBasicStructure which gives each client six years.
            GenerateConsultants(clients);
            foreach (var c in clients)
            {
                var myTaxesClient = new DatevMyTaxesClient
                {
                    Id = c.Id,
                    ConsultantNumber = c.ConsultantNumber,
                    ClientNumber = c.ClientNumber,
                    BaseNumber = c.BaseNumber,
                    Name = c.Name
                };
                // First is safe here because every client's consultant number came from the list
                // just turned into consultants; a miss would throw.
                StructureModel.DatevMyTaxesConsultants.First(cc =>
                        cc.ConsultantNumber == myTaxesClient.ConsultantNumber.ToString())
                    .DatevMyTaxesClients.Add(myTaxesClient);
            }
        }

        return this;
    }

    private void GenerateConsultants(List<DatevMyTaxesClient> clients)
    {
        // Each call replaces the whole structure, so earlier consultants and clients are
        // discarded.
        TStructure result = new() { DatevMyTaxesConsultants = new List<DatevMyTaxesConsultant>() };
        StructureModel = result;
        
        // Distinct keeps one consultant per number; the number is stored as a string, so later
        // lookups compare with ToString().
        foreach (var cId in clients.Select(c => c.ConsultantNumber).Distinct())
        {
            DatevMyTaxesConsultant consultant = new()
            {
                ConsultantNumber = cId.ToString(),
                DatevMyTaxesClients = new List<DatevMyTaxesClient>()
            };
            StructureModel.DatevMyTaxesConsultants.Add(consultant);
        }
    }

    /// <summary>
    /// Random generator to give us more meaningful names.
    /// </summary>
    private string GenerateDemoClientName(int len)
    {
        string[] consonants =
            { "b", "c", "d", "f", "g", "h", "j", "k", "l", "m", "l", "n", "p", "q", "r", "s", "sh", "zh", "t", "v", "w", "x" };
        string[] vowels = { "a", "e", "i", "o", "u", "ae", "y" };
        var name = "";

        // The name starts with a capitalised consonant and vowel, then adds a consonant–vowel pair
        // per step; b advances twice per pass, so len 7 gives three pairs.
        name += consonants[_rand.Next(consonants.Length)].ToUpper();
        name += vowels[_rand.Next(vowels.Length)];
        for (var b = 2; b < len; b++)
        {
            name += consonants[_rand.Next(consonants.Length)];
            b++;
            name += vowels[_rand.Next(vowels.Length)];
        }

        return name;
    }

    /// <summary>
    /// Picks a random demo sub-category name.
    /// </summary>
    private string GenerateDemoSubCategoryName()
    {
        string[] names =
        [
            "Heinrich", "Kreisliga", "Sponsoring", "Berta", "Default Company Name", "Standard Kind #1", "Kühlschrank",
            "Pritschenwagen", "Caddy", "Scheidung", "Erbschaft", "Firmenzentrale", "Lagerhalle", "Zahnoperation",
            "Wohnmobil", "Boris", "Bier"
        ];
        return names[_rand.Next(names.Length)];
    }

    public TStructure GetStructure()
    {
        return StructureModel;
    }

    private void GenerateBasicStructure(List<DatevMyTaxesClient> clients)
    {
        GenerateConsultants(clients);
        //build clients and their tax years for the given clients
        foreach (var c in clients)
        {
            var myTaxesClient = new DatevMyTaxesClient
            {
                Id = c.Id,
                ConsultantNumber = c.ConsultantNumber,
                ClientNumber = c.ClientNumber,
                BaseNumber = c.BaseNumber,
                ClientZmoid = c.ClientZmoid,
                Name = c.Name,
                TaxYears = new List<DatevMyTaxesYear>()
            };

            //Create years
            //_years are fixed years starting 4 years in back and adding one year ahead of current year
            foreach (var taxYear in _years)
            {
                DatevMyTaxesYear taxesYear = new()
                    { TaxYear = taxYear, LastUpdate = new DateTime(1970, 1, 1, 0, 0, 0) };
                myTaxesClient.TaxYears.Add(taxesYear);
            }

            // FirstOrDefault with ?. silently drops a client whose consultant number has no
            // matching consultant instead of throwing.
            StructureModel.DatevMyTaxesConsultants.FirstOrDefault(co =>
                    co.ConsultantNumber == myTaxesClient.ConsultantNumber.ToString())?
                .DatevMyTaxesClients.Add(myTaxesClient);
        }
    }

    public List<DatevMyTaxesYear> GenerateYearsAndCategories(List<int> years)
    {
        List<DatevMyTaxesYear> taxesYears = [];
        foreach (var taxYear in years)
        {
            //create an empty year for each given year
            DatevMyTaxesYear taxesYear = new()
                { TaxYear = taxYear, LastUpdate = new DateTime(1970, 1, 1, 0, 0, 0) };
            taxesYears.Add(taxesYear);
        }

        return taxesYears;
    }

    /// <summary>
    /// Adds sub-categories to given categories.
    /// </summary>
    /// <param name="numMaxSubCategories">Maximum number of sub-categories to add per category. Used as cap the for random creator. 
    /// Max amount of sub-categories will be between 0 and given number.</param>
    public void GenerateSubCategories(ref List<DatevMyTaxesYear> taxesYears, int numMaxSubCategories)
    {
        foreach (var taxYear in taxesYears)
        {
            foreach (var category in taxYear.Categories)
            {
                // Random.Next excludes its upper bound, so each category gets between 0 and
                // numMaxSubCategories - 1 sub-categories; a value of 0 or below throws.
                var numSubCategories = _rand.Next(0, numMaxSubCategories);
                for (var j = 0; j < numSubCategories; j++)
                {
                    // Sub-category ids are random six-digit strings and may repeat within a
                    // category.
                    DatevMyTaxesSubCategory subCategory = new(_rand.Next(100000, 999999).ToString(),
                        GenerateDemoSubCategoryName());
                    category.SubCategories.Add(subCategory);
                }
            }
        }
    }
}
