/*
 * Builds demo trees of consultants, clients and document types. Generate fills in the consultant
 * numbers and then, for each consultant, calls GenerateClients. That builds the clients and passes
 * each one's document-type list through GenerateDocumentTypes and then SetDocumentTypesId.
 * Document-type ids are MD5 hashes computed by the injected or default IHashHelper, so they are
 * derived from consultant, client and type name rather than stored anywhere.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Helpers;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.Models.Components;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Components.StructureGenerator
{
    internal class DatevUoDemoStructureGenerator
    {
        private readonly ILogger _log;
        private readonly IHashHelper _hashHelper;
        private readonly Random _rand = new(DateTime.Now.Millisecond);
        private DatevUoDemoStructureSettings? _datevUoDemoStructureSettings;

        /// <summary>
        /// Creates its own HashHelper that shares the logger; the second constructor lets a
        /// different IHashHelper be supplied.
        /// </summary>
        public DatevUoDemoStructureGenerator(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _hashHelper = new HashHelper(_log);
        }

        public DatevUoDemoStructureGenerator(ILogger logger, IHashHelper hashHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _hashHelper = hashHelper ?? throw new Exception("IHashHelper not initialized!");
        }


        public DatevUoStructure Generate(DatevUoDemoStructureSettings demoStructureSettings)
        {
            _log.Info($"Generate()");
            _datevUoDemoStructureSettings = demoStructureSettings;
            var datevStructureModel = new DatevUoStructure();


            // The completed list is written back into the caller's settings object.
            _datevUoDemoStructureSettings.ConsultantNumbers = DemoStructureGenerator.SetMissingConsultantNumbers(_datevUoDemoStructureSettings.CountConsultants, _datevUoDemoStructureSettings.ConsultantNumbers);

            for (int consultantIndex = 0; consultantIndex < _datevUoDemoStructureSettings.CountConsultants; consultantIndex++)
            {
                var datevUoConsultant = new DatevUoConsultant { ConsultantNumber = _datevUoDemoStructureSettings.ConsultantNumbers[consultantIndex] };
                // One name length, between 10 and 15, is drawn per consultant and used for all of
                // that consultant's clients.
                datevUoConsultant.DatevUoClients = GenerateClients(datevUoConsultant.ConsultantNumber, _datevUoDemoStructureSettings.CountClients, _rand.Next(10, 16), _datevUoDemoStructureSettings.CountDocumentTypes);
                datevStructureModel.DatevUoConsultants.Add(datevUoConsultant);
            }

            return datevStructureModel;
        }


        private List<DatevUoClient> GenerateClients(string consultantNumber, int numClients, int numLengthNames, int countDocumentTypes)
        {
            var datevUoClients = new List<DatevUoClient>();
            // Sized from the settings rather than numClients; Generate passes the same count for
            // both. A supplied ClientNumbers list is filled in place, so every consultant gets the
            // same client numbers, while a null list gives fresh random numbers each time.
            List<string> clientNumbers = DemoStructureGenerator.SetMissingClientNumbers(_datevUoDemoStructureSettings.CountClients, _datevUoDemoStructureSettings.ClientNumbers);

            for (int i = 0; i < numClients; i++)
            {
                var datevUoClient = new DatevUoClient
                {
                    Name = DemoStructureGenerator.GenerateDemoClientName(numLengthNames),
                    ClientNumber = clientNumbers[i],
                    ConsultantNumber = consultantNumber
                };

                // The composite id, such as "1234567-7654321", keeps clients with equal client
                // numbers under different consultants apart.
                datevUoClient.Id = datevUoClient.ConsultantNumber + "-" + datevUoClient.ClientNumber;

                datevUoClient.DatevUoDocumentTypes = GenerateDocumentTypes(countDocumentTypes);
                SetDocumentTypesId(datevUoClient.ConsultantNumber, datevUoClient.ClientNumber, datevUoClient.DatevUoDocumentTypes);

                datevUoClients.Add(datevUoClient);
            }

            return datevUoClients;
        }


        /// <summary>
        /// Cycles through the six base names, adding a numeric suffix once the cycle wraps. Because
        /// the counter is advanced before the suffix check, with a count of 8 the names run
        /// Rechnungseingang … Kasse, DATEV Lohn-Unterlagen, then "DATEV Reisekosten-Belege 2",
        /// "Rechnungseingang 2" and "Rechnungsausgang 2". Id, Category and DebitCreditIdentifier
        /// stay empty here.
        /// </summary>
        private List<DatevUoDocumentType> GenerateDocumentTypes(int countDocumentTypes)
        {
            var datevDocumentTypes = new List<DatevUoDocumentType>();

            int multiplicator = 1;
            int multiplicationIndex = 0;

            string[] names = new string[]
            {
                "Rechnungseingang",
                "Rechnungsausgang",
                "Kasse",
                "Sonstiges",
                "DATEV Lohn-Unterlagen",
                "DATEV Reisekosten-Belege",
            };

            for (int i = 0; i < countDocumentTypes; i++)
            {
                string name = names[multiplicationIndex];
                multiplicationIndex++;
                if (multiplicationIndex >= names.Length)
                {
                    multiplicator++;
                    multiplicationIndex = 0;
                }
                if (multiplicator > 1)
                {
                    name += $" {multiplicator.ToString()}";
                }

                var datevDocumentType = new DatevUoDocumentType
                {
                    Id = "",
                    Name = name,
                    Category = "",
                    DebitCreditIdentifier = "",
                };

                datevDocumentTypes.Add(datevDocumentType);
            }
            return datevDocumentTypes;
        }


        /// <summary>
        /// Replaces each empty Id with the MD5 of "consultant_client_name", so equal inputs always
        /// give the same id. Because names within one client differ, so do their ids. If hashing
        /// throws, the exception is logged and the list is returned with the ids set so far.
        /// </summary>
        protected List<DatevUoDocumentType> SetDocumentTypesId(string consultantNumber, string clientNumber, List<DatevUoDocumentType> datevDocumentTypes)
        {
            try
            {
                foreach (var datevDocumentType in datevDocumentTypes)
                {
                    if (datevDocumentType != null)
                    {
                        datevDocumentType.Id = _hashHelper.Md5($"{consultantNumber}_{clientNumber}_{datevDocumentType.Name}");
                    }
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }

            return datevDocumentTypes;
        }
    }
}
