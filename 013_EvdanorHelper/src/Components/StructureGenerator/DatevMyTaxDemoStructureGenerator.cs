/*
 * Builds demo tax-document trees in memory: consultants, each holding clients, each optionally
 * holding tax years, each year holding a fixed set of twelve categories. Generate stores the
 * settings in a field and calls GenerateDemoStructure, which fills _structureModel; both fields
 * are overwritten on every call. Consultant and client numbers are completed through the static
 * helpers of DemoStructureGenerator, which also makes the client names. GenerateYearsAndCategories
 * and GenerateSubCategories can be called on their own and add randomly sized lists of
 * sub-categories drawn from a fixed name pool.
 */
using Evdanor.Helper.Annotations;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Components;
using Evdanor.Logging.Interfaces;


namespace Evdanor.Helper.Components.StructureGenerator
{
    internal class DatevMyTaxDemoStructureGenerator
    {
        private readonly ILogger _log;
        /// <summary>
        /// Built by the most recent Generate or GenerateConsultants call and returned by Generate;
        /// stays null until one of them runs.
        /// </summary>
        private DatevMyTaxesStructure? _structureModel;
        private DatevMyTaxDemoStructureSettings? _datevMyTaxDemoStructureSettings;
        /// <summary>
        /// Seeded from the current millisecond, so the seed is one of only 1000 values (0–999).
        /// </summary>
        private readonly Random _rand = new(DateTime.Now.Millisecond);
        /// <summary>
        /// Six consecutive years, from four years back to next year, fixed when the instance is
        /// constructed; for 2024 this is 2020 through 2025.
        /// </summary>
        private readonly int[] _years = new int[]
        {
            DateTime.Now.Year - 4,
            DateTime.Now.Year - 3,
            DateTime.Now.Year - 2,
            DateTime.Now.Year - 1,
            DateTime.Now.Year,
            DateTime.Now.Year + 1,
        };

        /// <summary>
        /// Each row is a metadata key and a display name. Length counts all 24 cells and Rank is 2,
        /// so Length / Rank gives the 12 rows the loops iterate.
        /// </summary>
        private readonly string[,] _defaultCategories = new string[,]
        {
            { "010", "Unsortierte Dokumente" },
            { "020", "Arbeitnehmer" },
            { "030", "Außergewöhnliche Belastungen" },
            { "040", "Gewerbebetriebe & Selbstständigkeit" },
            { "050", "Handwerker- und haushaltsnahe Dienstleistungen" },
            { "060", "Kapitalanlagen" },
            { "070", "Kinder" },
            { "080", "Renten" },
            { "090", "Sonderausgaben & Spenden" },
            { "100", "Vermietungen" },
            { "110", "Versicherungen" },
            { "120", "Weitere Einnahmen" },
        };


        public DatevMyTaxDemoStructureGenerator(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }


        public DatevMyTaxesStructure? Generate(DatevMyTaxDemoStructureSettings demoStructureSettings)
        {
            _log.Info($"Generate()");
            // The settings object is kept in a field because GenerateDemoStructure reads it from
            // there instead of taking a parameter.
            _datevMyTaxDemoStructureSettings = demoStructureSettings;
            GenerateDemoStructure();

            return _structureModel;
        }


        private void GenerateDemoStructure()
        {
            // Writes the completed list back into the settings, so the caller's settings object
            // sees the generated consultant numbers.
            _datevMyTaxDemoStructureSettings.ConsultantNumbers = DemoStructureGenerator.SetMissingConsultantNumbers(_datevMyTaxDemoStructureSettings.CountConsultants, _datevMyTaxDemoStructureSettings.ConsultantNumbers);
            _structureModel = new DatevMyTaxesStructure();
            for (int consultantIndex = 0; consultantIndex < _datevMyTaxDemoStructureSettings.CountConsultants; consultantIndex++)
            {
                var datevMyTaxesConsultant = new DatevMyTaxesConsultant { ConsultantNumber = _datevMyTaxDemoStructureSettings.ConsultantNumbers[consultantIndex] };
                // Called once per consultant. If ClientNumbers is null, each consultant gets a new
                // random list; if a list was supplied, it is filled in place on the first call, so
                // every later consultant reuses the same client numbers.
                List<string> clientNumbers = DemoStructureGenerator.SetMissingClientNumbers(_datevMyTaxDemoStructureSettings.CountClients, _datevMyTaxDemoStructureSettings.ClientNumbers);
                for (int clientIndex = 0; clientIndex < _datevMyTaxDemoStructureSettings.CountClients; clientIndex++)
                {
                    // Both numbers must parse as Int32, or Convert.ToInt32 throws. Each name is
                    // two generated words, the first from a length of 5–7 and the second from
                    // 5–10, since Next excludes its upper bound.
                    var datevMyTaxesClient = new DatevMyTaxesClient
                    {
                        ConsultantNumber = Convert.ToInt32(datevMyTaxesConsultant.ConsultantNumber),
                        ClientNumber = Convert.ToInt32(clientNumbers[clientIndex]),
                        BaseNumber = 999,
                        ClientZmoid = Guid.NewGuid().ToString(),
                        Name = DemoStructureGenerator.GenerateDemoClientName(_rand.Next(5, 8)) + " " + DemoStructureGenerator.GenerateDemoClientName(_rand.Next(5, 11))
                    };

                    if (_datevMyTaxDemoStructureSettings.GenerateYearsAndCategories)
                    {
                        foreach (DatevMyTaxesYear taxYear in GenerateTaxYears())
                        {
                            datevMyTaxesClient.TaxYears.Add(taxYear);
                        }
                    }

                    datevMyTaxesConsultant.DatevMyTaxesClients.Add(datevMyTaxesClient);
                }

                _structureModel.DatevMyTaxesConsultants.Add(datevMyTaxesConsultant);
            }
        }


        /// <summary>
        /// Rebuilds _structureModel from an existing client list, giving each copy a fresh
        /// ClientZmoid and the full default years and categories. GenerateConsultants has to run
        /// first because it replaces _structureModel and creates one consultant per distinct
        /// number.
        /// </summary>
        private void GenerateBasicStructure(List<DatevMyTaxesClient> clients)
        {
            GenerateConsultants(clients);
            foreach (DatevMyTaxesClient client in clients)
            {
                var myTaxesClient = new DatevMyTaxesClient
                {
                    Id = client.Id,
                    ConsultantNumber = client.ConsultantNumber,
                    ClientNumber = client.ClientNumber,
                    BaseNumber = client.BaseNumber,
                    Name = client.Name,
                    ClientZmoid = Guid.NewGuid().ToString(),
                    TaxYears = []
                };

                foreach (DatevMyTaxesYear taxYear in GenerateTaxYears())
                {
                    myTaxesClient.TaxYears.Add(taxYear);
                }

                // Consultant numbers are stored as strings, so the int on the client is converted
                // before comparing. Each client's consultant was created in GenerateConsultants,
                // so the lookup finds it.
                _structureModel.DatevMyTaxesConsultants.FirstOrDefault(co => co.ConsultantNumber == myTaxesClient.ConsultantNumber.ToString())?.DatevMyTaxesClients.Add(myTaxesClient);
            }
        }


        private void GenerateConsultants(List<DatevMyTaxesClient> clients)
        {
            _structureModel = new DatevMyTaxesStructure { DatevMyTaxesConsultants = [] };
            foreach (var consultantNumber in clients.Select(c => c.ConsultantNumber).Distinct())
            {
                var datevMyTaxesConsultant = new DatevMyTaxesConsultant { ConsultantNumber = consultantNumber.ToString(), DatevMyTaxesClients = [] };
                _structureModel.DatevMyTaxesConsultants.Add(datevMyTaxesConsultant);
            }
        }


        /// <summary>
        /// Returns new objects on every call, so clients never share year or category instances.
        /// Each year gets all 12 default categories with a null Id and an epoch LastUpdate.
        /// </summary>
        private List<DatevMyTaxesYear> GenerateTaxYears()
        {
            var taxYears = new List<DatevMyTaxesYear>();
            foreach (int year in _years)
            {
                var datevMyTaxesYear = new DatevMyTaxesYear
                {
                    TaxYear = year,
                    LastUpdate = new DateTime(1970, 1, 1, 0, 0, 0)
                };

                for (int j = 0; j < _defaultCategories.Length / _defaultCategories.Rank; j++)
                {
                    var datevMyTaxesCategory = new DatevMyTaxesCategory
                    {
                        Year = year,
                        Id = null,
                        MetadataKey = _defaultCategories[j, 0],
                        Name = _defaultCategories[j, 1]
                    };

                    datevMyTaxesYear.Categories.Add(datevMyTaxesCategory);
                }

                taxYears.Add(datevMyTaxesYear);
            }

            return taxYears;
        }


        /// <summary>
        /// Works like GenerateTaxYears but takes the years from the caller and also attaches random
        /// sub-categories.
        /// </summary>
        public List<DatevMyTaxesYear> GenerateYearsAndCategories(List<int> years, int numMaxSubCategories)
        {
            var taxYears = new List<DatevMyTaxesYear>();
            foreach (int year in years)
            {
                var DatevMyTaxesYear = new DatevMyTaxesYear
                {
                    TaxYear = year,
                    LastUpdate = new DateTime(1970, 1, 1, 0, 0, 0)
                };

                for (int j = 0; j < _defaultCategories.Length / _defaultCategories.Rank; j++)
                {
                    var datevMyTaxesCategory = new DatevMyTaxesCategory
                    {
                        Year = year,
                        Id = null,
                        MetadataKey = _defaultCategories[j, 0],
                        Name = _defaultCategories[j, 1]
                    };

                    // Next excludes the upper bound, so each category gets between 0 and
                    // numMaxSubCategories − 1 sub-categories; a value of 0 or 1 always gives none,
                    // and a negative value throws.
                    int l = _rand.Next(0, numMaxSubCategories);
                    for (int k = 0; k < l; k++)
                    {
                        // The sub-category key is a random six-digit number (100000–999998). It is
                        // not checked for uniqueness within the category.
                        var datevMyTaxesSubCategories = new DatevMyTaxesSubCategory(_rand.Next(100000, 999999).ToString(), GenerateDemoSubCategoryName());
                        datevMyTaxesCategory.SubCategories.Add(datevMyTaxesSubCategories);
                    }

                    DatevMyTaxesYear.Categories.Add(datevMyTaxesCategory);
                }

                taxYears.Add(DatevMyTaxesYear);
            }

            return taxYears;
        }


        /// <summary>
        /// Adds sub-categories to the categories already in the given years, mutating them in
        /// place. The list reference itself is never reassigned, and the same 0 to max − 1 count
        /// rule applies per category.
        /// </summary>
        public void GenerateSubCategories(ref List<DatevMyTaxesYear> taxesYears, int numMaxSubCategories)
        {
            foreach (var year in taxesYears)
            {
                foreach (var category in year.Categories)
                {
                    int l = _rand.Next(0, numMaxSubCategories);
                    for (int k = 0; k < l; k++)
                    {
                        var datevMyTaxesSubCategories = new DatevMyTaxesSubCategory(_rand.Next(100000, 999999).ToString(), GenerateDemoSubCategoryName());
                        category.SubCategories.Add(datevMyTaxesSubCategories);
                    }
                }
            }
        }


        private string GenerateDemoSubCategoryName()
        {
            string[] customerSubCategoriesNames = new string[]
            {
                "Heinrich",
                "Kreisliga",
                "Sponsoring",
                "Berta",
                "Default Company Name",
                "Standard Kind #1",
                "Kühlschrank",
                "Pritschenwagen",
                "Caddy",
                "Scheidung",
                "Erbschaft",
                "Firmenzentrale",
                "Lagerhalle",
                "Zahnoperation",
                "Wohnmobil",
                "Boris",
                "Bier"
            };

            // Picks uniformly from the 17 names; repeats within one category are possible.
            return customerSubCategoriesNames[_rand.Next(customerSubCategoriesNames.Length)];
        }
    }
}
