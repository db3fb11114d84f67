/*
 * Public entry point that creates one MyTax, one UO and one DMS generator with the shared logger
 * and passes each Generate overload to the matching one. Its static helpers fill in missing
 * consultant and client numbers and build pronounceable random names; the per-type generators call
 * them, and all of them draw from one shared static Random.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Annotations;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.Models.Components;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Components.StructureGenerator
{
    public class DemoStructureGenerator : IDemoStructureGenerator
    {
        private readonly ILogger _log;
        private readonly DatevMyTaxDemoStructureGenerator _datevMyTaxDemoStructureGenerator;
        private readonly DatevUoDemoStructureGenerator _datevUoDemoStructureGenerator;
        private readonly DatevDmsDemoStructureGenerator _datevDmsDemoStructureGenerator;

        /// <summary>
        /// Static, so every instance and every static helper draws from the same sequence.
        /// </summary>
        private static readonly Random _rand = new(DateTime.Now.Millisecond);


        public DemoStructureGenerator(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _datevMyTaxDemoStructureGenerator = new DatevMyTaxDemoStructureGenerator(_log);
            _datevUoDemoStructureGenerator = new DatevUoDemoStructureGenerator(_log);
            _datevDmsDemoStructureGenerator = new DatevDmsDemoStructureGenerator(_log);
        }


        public DatevMyTaxesStructure? Generate(DatevMyTaxDemoStructureSettings demoStructureSettings)
        {
            _log.Info($"Generate( DatevMyTaxDemoStructureSettings )");
            return _datevMyTaxDemoStructureGenerator.Generate(demoStructureSettings);
        }


        public DatevUoStructure? Generate(DatevUoDemoStructureSettings demoStructureSettings)
        {
            _log.Info($"Generate( DatevUoDemoStructureSettings )");
            return _datevUoDemoStructureGenerator.Generate(demoStructureSettings);
        }


        public DmsStructure? Generate(DatevDmsDemoStructureSettings demoStructureSettings)
        {
            _log.Info($"Generate( DatevDmsDemoStructureSettings )");
            return _datevDmsDemoStructureGenerator.Generate(demoStructureSettings);
        }


        public List<DatevMyTaxesYear> GenerateYearsAndCategories(List<int> years, int numMaxSubCategories)
        {
            return _datevMyTaxDemoStructureGenerator.GenerateYearsAndCategories(years, numMaxSubCategories);
        }


        /// <summary>
        /// Returns the supplied list, cleaned in place, or a new one, padded with random
        /// seven-digit numbers (1000000–9999998) up to countConsultants. If the list already holds
        /// more entries, nothing is removed. New numbers are not checked against existing ones.
        /// </summary>
        public static List<string> SetMissingConsultantNumbers(int countConsultants, List<string>? consultantNumbers)
        {
            if (consultantNumbers == null)
            {
                consultantNumbers = new List<string>();
            }
            else
            {
                consultantNumbers = CheckIdList(consultantNumbers);
            }

            int countMissingConsultants = countConsultants - consultantNumbers.Count;
            for (int i = 0; i < countMissingConsultants; i++)
            {
                consultantNumbers.Add(_rand.Next(1000000, 9999999).ToString());
            }

            return consultantNumbers;
        }


        /// <summary>
        /// Same rules as SetMissingConsultantNumbers, applied to client numbers.
        /// </summary>
        public static List<string> SetMissingClientNumbers(int countClients, List<string>? clientNumbers)
        {
            if (clientNumbers == null)
            {
                clientNumbers = new List<string>();
            }
            else
            {
                clientNumbers = CheckIdList(clientNumbers);
            }

            int countMissingConsultants = countClients - clientNumbers.Count;
            for (int i = 0; i < countMissingConsultants; i++)
            {
                clientNumbers.Add(_rand.Next(1000000, 9999999).ToString());
            }

            return clientNumbers;
        }

        /// <summary>
        /// Removes every entry that is empty or only whitespace, restarting the scan after each
        /// removal so that shifted indexes are not skipped. The caller's list is modified and the
        /// same instance is returned.
        /// </summary>
        private static List<string> CheckIdList(List<string> idList)
        {
            bool gotHit;
            do
            {
                gotHit = false;
                for (var index = 0; index < idList.Count; index++)
                {
                    if (string.IsNullOrEmpty(idList[index].Trim()))
                    {
                        idList.RemoveAt(index);
                        gotHit = true;
                        break;
                    }
                }
            } while (gotHit);

            return idList;
        }


        /// <summary>
        /// len counts characters only loosely: the loop advances i twice per pass, adding a
        /// consonant and a vowel each time. A len of 5 or 6 gives three consonant–vowel pairs, and
        /// a len of 7 or 8 gives four. Pieces such as "sch" or "ae" make the actual length vary.
        /// </summary>
        public static string GenerateDemoClientName(int len)
        {
            string[] csonants = new string[] { "b", "c", "d", "f", "g", "h", "j", "k", "l", "m", "l", "n", "p", "q", "r", "s", "sh", "zh", "t", "v", "w", "x", "sch" };
            string[] vowels = new string[] { "a", "e", "i", "o", "u", "ae" };
            string Name = "";
            Name += csonants[_rand.Next(csonants.Length)].ToUpper();
            Name += vowels[_rand.Next(vowels.Length)];
            for (int i = 2; i < len; i++)
            {
                Name += csonants[_rand.Next(csonants.Length)];
                i++;
                Name += vowels[_rand.Next(vowels.Length)];
            }

            return Name;
        }
    }
}
