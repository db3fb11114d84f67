using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// Other nationalities of the customer
    /// </summary>
    [DataContract]
        internal class MasterClientFullAddresseeDetailOtherNationality :  IEquatable<MasterClientFullAddresseeDetailOtherNationality>
    {
        /// <summary>
        /// Free text field that represents the nationality.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum NationalityEnum
        {
            
            /// <summary>
            /// Enum Afghanisch for value: Afghanisch
            /// </summary>
            [EnumMember(Value = "Afghanisch")]
            Afghanisch = 1,
            
            /// <summary>
            /// Enum Gyptisch for value: Ägyptisch
            /// </summary>
            [EnumMember(Value = "Ägyptisch")]
            Gyptisch = 2,
            
            /// <summary>
            /// Enum Albanisch for value: Albanisch
            /// </summary>
            [EnumMember(Value = "Albanisch")]
            Albanisch = 3,
            
            /// <summary>
            /// Enum Algerisch for value: Algerisch
            /// </summary>
            [EnumMember(Value = "Algerisch")]
            Algerisch = 4,
            
            /// <summary>
            /// Enum Amerikanisch for value: Amerikanisch
            /// </summary>
            [EnumMember(Value = "Amerikanisch")]
            Amerikanisch = 5,
            
            /// <summary>
            /// Enum Andorranisch for value: Andorranisch
            /// </summary>
            [EnumMember(Value = "Andorranisch")]
            Andorranisch = 6,
            
            /// <summary>
            /// Enum Angolanisch for value: Angolanisch
            /// </summary>
            [EnumMember(Value = "Angolanisch")]
            Angolanisch = 7,
            
            /// <summary>
            /// Enum Antiguanisch for value: Antiguanisch
            /// </summary>
            [EnumMember(Value = "Antiguanisch")]
            Antiguanisch = 8,
            
            /// <summary>
            /// Enum Quatorialguineisch for value: Äquatorialguineisch
            /// </summary>
            [EnumMember(Value = "Äquatorialguineisch")]
            Quatorialguineisch = 9,
            
            /// <summary>
            /// Enum Argentinisch for value: Argentinisch
            /// </summary>
            [EnumMember(Value = "Argentinisch")]
            Argentinisch = 10,
            
            /// <summary>
            /// Enum Armenisch for value: Armenisch
            /// </summary>
            [EnumMember(Value = "Armenisch")]
            Armenisch = 11,
            
            /// <summary>
            /// Enum Aserbaidschanisch for value: Aserbaidschanisch
            /// </summary>
            [EnumMember(Value = "Aserbaidschanisch")]
            Aserbaidschanisch = 12,
            
            /// <summary>
            /// Enum Thiopisch for value: Äthiopisch
            /// </summary>
            [EnumMember(Value = "Äthiopisch")]
            Thiopisch = 13,
            
            /// <summary>
            /// Enum Australisch for value: Australisch
            /// </summary>
            [EnumMember(Value = "Australisch")]
            Australisch = 14,
            
            /// <summary>
            /// Enum Bahamaisch for value: Bahamaisch
            /// </summary>
            [EnumMember(Value = "Bahamaisch")]
            Bahamaisch = 15,
            
            /// <summary>
            /// Enum Bahrainisch for value: Bahrainisch
            /// </summary>
            [EnumMember(Value = "Bahrainisch")]
            Bahrainisch = 16,
            
            /// <summary>
            /// Enum Bangladeschisch for value: Bangladeschisch
            /// </summary>
            [EnumMember(Value = "Bangladeschisch")]
            Bangladeschisch = 17,
            
            /// <summary>
            /// Enum Barbadisch for value: Barbadisch
            /// </summary>
            [EnumMember(Value = "Barbadisch")]
            Barbadisch = 18,
            
            /// <summary>
            /// Enum Belarussisch for value: Belarussisch
            /// </summary>
            [EnumMember(Value = "Belarussisch")]
            Belarussisch = 19,
            
            /// <summary>
            /// Enum Belgisch for value: Belgisch
            /// </summary>
            [EnumMember(Value = "Belgisch")]
            Belgisch = 20,
            
            /// <summary>
            /// Enum Belizisch for value: Belizisch
            /// </summary>
            [EnumMember(Value = "Belizisch")]
            Belizisch = 21,
            
            /// <summary>
            /// Enum Beninisch for value: Beninisch
            /// </summary>
            [EnumMember(Value = "Beninisch")]
            Beninisch = 22,
            
            /// <summary>
            /// Enum Bhutanisch for value: Bhutanisch
            /// </summary>
            [EnumMember(Value = "Bhutanisch")]
            Bhutanisch = 23,
            
            /// <summary>
            /// Enum Bolivianisch for value: Bolivianisch
            /// </summary>
            [EnumMember(Value = "Bolivianisch")]
            Bolivianisch = 24,
            
            /// <summary>
            /// Enum BosnischHerzegowinisch for value: Bosnisch-herzegowinisch
            /// </summary>
            [EnumMember(Value = "Bosnisch-herzegowinisch")]
            BosnischHerzegowinisch = 25,
            
            /// <summary>
            /// Enum Botsuanisch for value: Botsuanisch
            /// </summary>
            [EnumMember(Value = "Botsuanisch")]
            Botsuanisch = 26,
            
            /// <summary>
            /// Enum Brasilianisch for value: Brasilianisch
            /// </summary>
            [EnumMember(Value = "Brasilianisch")]
            Brasilianisch = 27,
            
            /// <summary>
            /// Enum Britisch for value: Britisch
            /// </summary>
            [EnumMember(Value = "Britisch")]
            Britisch = 28,
            
            /// <summary>
            /// Enum Bruneiisch for value: Bruneiisch
            /// </summary>
            [EnumMember(Value = "Bruneiisch")]
            Bruneiisch = 29,
            
            /// <summary>
            /// Enum Bulgarisch for value: Bulgarisch
            /// </summary>
            [EnumMember(Value = "Bulgarisch")]
            Bulgarisch = 30,
            
            /// <summary>
            /// Enum Burkinisch for value: Burkinisch
            /// </summary>
            [EnumMember(Value = "Burkinisch")]
            Burkinisch = 31,
            
            /// <summary>
            /// Enum Burundisch for value: Burundisch
            /// </summary>
            [EnumMember(Value = "Burundisch")]
            Burundisch = 32,
            
            /// <summary>
            /// Enum Chilenisch for value: Chilenisch
            /// </summary>
            [EnumMember(Value = "Chilenisch")]
            Chilenisch = 33,
            
            /// <summary>
            /// Enum Chinesisch for value: Chinesisch
            /// </summary>
            [EnumMember(Value = "Chinesisch")]
            Chinesisch = 34,
            
            /// <summary>
            /// Enum CostaRicanisch for value: Costa-ricanisch
            /// </summary>
            [EnumMember(Value = "Costa-ricanisch")]
            CostaRicanisch = 35,
            
            /// <summary>
            /// Enum Dnisch for value: Dänisch
            /// </summary>
            [EnumMember(Value = "Dänisch")]
            Dnisch = 36,
            
            /// <summary>
            /// Enum Deutsch for value: Deutsch
            /// </summary>
            [EnumMember(Value = "Deutsch")]
            Deutsch = 37,
            
            /// <summary>
            /// Enum Dominicanisch for value: Dominicanisch
            /// </summary>
            [EnumMember(Value = "Dominicanisch")]
            Dominicanisch = 38,
            
            /// <summary>
            /// Enum Dominikanisch for value: Dominikanisch
            /// </summary>
            [EnumMember(Value = "Dominikanisch")]
            Dominikanisch = 39,
            
            /// <summary>
            /// Enum Dschibutisch for value: Dschibutisch
            /// </summary>
            [EnumMember(Value = "Dschibutisch")]
            Dschibutisch = 40,
            
            /// <summary>
            /// Enum Ecuadorianisch for value: Ecuadorianisch
            /// </summary>
            [EnumMember(Value = "Ecuadorianisch")]
            Ecuadorianisch = 41,
            
            /// <summary>
            /// Enum Eritreisch for value: Eritreisch
            /// </summary>
            [EnumMember(Value = "Eritreisch")]
            Eritreisch = 42,
            
            /// <summary>
            /// Enum Estnisch for value: Estnisch
            /// </summary>
            [EnumMember(Value = "Estnisch")]
            Estnisch = 43,
            
            /// <summary>
            /// Enum Fidschianisch for value: Fidschianisch
            /// </summary>
            [EnumMember(Value = "Fidschianisch")]
            Fidschianisch = 44,
            
            /// <summary>
            /// Enum Finnisch for value: Finnisch
            /// </summary>
            [EnumMember(Value = "Finnisch")]
            Finnisch = 45,
            
            /// <summary>
            /// Enum Franzsisch for value: Französisch
            /// </summary>
            [EnumMember(Value = "Französisch")]
            Franzsisch = 46,
            
            /// <summary>
            /// Enum Gabunisch for value: Gabunisch
            /// </summary>
            [EnumMember(Value = "Gabunisch")]
            Gabunisch = 47,
            
            /// <summary>
            /// Enum Gambisch for value: Gambisch
            /// </summary>
            [EnumMember(Value = "Gambisch")]
            Gambisch = 48,
            
            /// <summary>
            /// Enum Georgisch for value: Georgisch
            /// </summary>
            [EnumMember(Value = "Georgisch")]
            Georgisch = 49,
            
            /// <summary>
            /// Enum Ghanaisch for value: Ghanaisch
            /// </summary>
            [EnumMember(Value = "Ghanaisch")]
            Ghanaisch = 50,
            
            /// <summary>
            /// Enum Grenadisch for value: Grenadisch
            /// </summary>
            [EnumMember(Value = "Grenadisch")]
            Grenadisch = 51,
            
            /// <summary>
            /// Enum Griechisch for value: Griechisch
            /// </summary>
            [EnumMember(Value = "Griechisch")]
            Griechisch = 52,
            
            /// <summary>
            /// Enum Guatemaltekisch for value: Guatemaltekisch
            /// </summary>
            [EnumMember(Value = "Guatemaltekisch")]
            Guatemaltekisch = 53,
            
            /// <summary>
            /// Enum GuineaBissauisch for value: Guinea-bissauisch
            /// </summary>
            [EnumMember(Value = "Guinea-bissauisch")]
            GuineaBissauisch = 54,
            
            /// <summary>
            /// Enum Guineisch for value: Guineisch
            /// </summary>
            [EnumMember(Value = "Guineisch")]
            Guineisch = 55,
            
            /// <summary>
            /// Enum Guyanisch for value: Guyanisch
            /// </summary>
            [EnumMember(Value = "Guyanisch")]
            Guyanisch = 56,
            
            /// <summary>
            /// Enum Haitianisch for value: Haitianisch
            /// </summary>
            [EnumMember(Value = "Haitianisch")]
            Haitianisch = 57,
            
            /// <summary>
            /// Enum Honduranisch for value: Honduranisch
            /// </summary>
            [EnumMember(Value = "Honduranisch")]
            Honduranisch = 58,
            
            /// <summary>
            /// Enum Indisch for value: Indisch
            /// </summary>
            [EnumMember(Value = "Indisch")]
            Indisch = 59,
            
            /// <summary>
            /// Enum Indonesisch for value: Indonesisch
            /// </summary>
            [EnumMember(Value = "Indonesisch")]
            Indonesisch = 60,
            
            /// <summary>
            /// Enum Irakisch for value: Irakisch
            /// </summary>
            [EnumMember(Value = "Irakisch")]
            Irakisch = 61,
            
            /// <summary>
            /// Enum Iranisch for value: Iranisch
            /// </summary>
            [EnumMember(Value = "Iranisch")]
            Iranisch = 62,
            
            /// <summary>
            /// Enum Irisch for value: Irisch
            /// </summary>
            [EnumMember(Value = "Irisch")]
            Irisch = 63,
            
            /// <summary>
            /// Enum Islndisch for value: Isländisch
            /// </summary>
            [EnumMember(Value = "Isländisch")]
            Islndisch = 64,
            
            /// <summary>
            /// Enum Israelisch for value: Israelisch
            /// </summary>
            [EnumMember(Value = "Israelisch")]
            Israelisch = 65,
            
            /// <summary>
            /// Enum Italienisch for value: Italienisch
            /// </summary>
            [EnumMember(Value = "Italienisch")]
            Italienisch = 66,
            
            /// <summary>
            /// Enum Ivorisch for value: Ivorisch
            /// </summary>
            [EnumMember(Value = "Ivorisch")]
            Ivorisch = 67,
            
            /// <summary>
            /// Enum Jamaikanisch for value: Jamaikanisch
            /// </summary>
            [EnumMember(Value = "Jamaikanisch")]
            Jamaikanisch = 68,
            
            /// <summary>
            /// Enum Japanisch for value: Japanisch
            /// </summary>
            [EnumMember(Value = "Japanisch")]
            Japanisch = 69,
            
            /// <summary>
            /// Enum Jemenitisch for value: Jemenitisch
            /// </summary>
            [EnumMember(Value = "Jemenitisch")]
            Jemenitisch = 70,
            
            /// <summary>
            /// Enum Jordanisch for value: Jordanisch
            /// </summary>
            [EnumMember(Value = "Jordanisch")]
            Jordanisch = 71,
            
            /// <summary>
            /// Enum Kambodschanisch for value: Kambodschanisch
            /// </summary>
            [EnumMember(Value = "Kambodschanisch")]
            Kambodschanisch = 72,
            
            /// <summary>
            /// Enum Kamerunisch for value: Kamerunisch
            /// </summary>
            [EnumMember(Value = "Kamerunisch")]
            Kamerunisch = 73,
            
            /// <summary>
            /// Enum Kanadisch for value: Kanadisch
            /// </summary>
            [EnumMember(Value = "Kanadisch")]
            Kanadisch = 74,
            
            /// <summary>
            /// Enum KapVerdisch for value: Kap-verdisch
            /// </summary>
            [EnumMember(Value = "Kap-verdisch")]
            KapVerdisch = 75,
            
            /// <summary>
            /// Enum Kasachisch for value: Kasachisch
            /// </summary>
            [EnumMember(Value = "Kasachisch")]
            Kasachisch = 76,
            
            /// <summary>
            /// Enum Katarisch for value: Katarisch
            /// </summary>
            [EnumMember(Value = "Katarisch")]
            Katarisch = 77,
            
            /// <summary>
            /// Enum Kenianisch for value: Kenianisch
            /// </summary>
            [EnumMember(Value = "Kenianisch")]
            Kenianisch = 78,
            
            /// <summary>
            /// Enum Kirgisisch for value: Kirgisisch
            /// </summary>
            [EnumMember(Value = "Kirgisisch")]
            Kirgisisch = 79,
            
            /// <summary>
            /// Enum Kiribatisch for value: Kiribatisch
            /// </summary>
            [EnumMember(Value = "Kiribatisch")]
            Kiribatisch = 80,
            
            /// <summary>
            /// Enum Kolumbianisch for value: Kolumbianisch
            /// </summary>
            [EnumMember(Value = "Kolumbianisch")]
            Kolumbianisch = 81,
            
            /// <summary>
            /// Enum Komorisch for value: Komorisch
            /// </summary>
            [EnumMember(Value = "Komorisch")]
            Komorisch = 82,
            
            /// <summary>
            /// Enum Kongolesisch for value: Kongolesisch
            /// </summary>
            [EnumMember(Value = "Kongolesisch")]
            Kongolesisch = 83,
            
            /// <summary>
            /// Enum Koreanisch for value: Koreanisch
            /// </summary>
            [EnumMember(Value = "Koreanisch")]
            Koreanisch = 84,
            
            /// <summary>
            /// Enum Kosovarisch for value: Kosovarisch
            /// </summary>
            [EnumMember(Value = "Kosovarisch")]
            Kosovarisch = 85,
            
            /// <summary>
            /// Enum Kroatisch for value: Kroatisch
            /// </summary>
            [EnumMember(Value = "Kroatisch")]
            Kroatisch = 86,
            
            /// <summary>
            /// Enum Kubanisch for value: Kubanisch
            /// </summary>
            [EnumMember(Value = "Kubanisch")]
            Kubanisch = 87,
            
            /// <summary>
            /// Enum Kuwaitisch for value: Kuwaitisch
            /// </summary>
            [EnumMember(Value = "Kuwaitisch")]
            Kuwaitisch = 88,
            
            /// <summary>
            /// Enum Laotisch for value: Laotisch
            /// </summary>
            [EnumMember(Value = "Laotisch")]
            Laotisch = 89,
            
            /// <summary>
            /// Enum Lesothisch for value: Lesothisch
            /// </summary>
            [EnumMember(Value = "Lesothisch")]
            Lesothisch = 90,
            
            /// <summary>
            /// Enum Lettisch for value: Lettisch
            /// </summary>
            [EnumMember(Value = "Lettisch")]
            Lettisch = 91,
            
            /// <summary>
            /// Enum Libanesisch for value: Libanesisch
            /// </summary>
            [EnumMember(Value = "Libanesisch")]
            Libanesisch = 92,
            
            /// <summary>
            /// Enum Liberianisch for value: Liberianisch
            /// </summary>
            [EnumMember(Value = "Liberianisch")]
            Liberianisch = 93,
            
            /// <summary>
            /// Enum Libysch for value: Libysch
            /// </summary>
            [EnumMember(Value = "Libysch")]
            Libysch = 94,
            
            /// <summary>
            /// Enum Liechtensteinisch for value: Liechtensteinisch
            /// </summary>
            [EnumMember(Value = "Liechtensteinisch")]
            Liechtensteinisch = 95,
            
            /// <summary>
            /// Enum Litauisch for value: Litauisch
            /// </summary>
            [EnumMember(Value = "Litauisch")]
            Litauisch = 96,
            
            /// <summary>
            /// Enum Lucianisch for value: Lucianisch
            /// </summary>
            [EnumMember(Value = "Lucianisch")]
            Lucianisch = 97,
            
            /// <summary>
            /// Enum Luxemburgisch for value: Luxemburgisch
            /// </summary>
            [EnumMember(Value = "Luxemburgisch")]
            Luxemburgisch = 98,
            
            /// <summary>
            /// Enum Madagassisch for value: Madagassisch
            /// </summary>
            [EnumMember(Value = "Madagassisch")]
            Madagassisch = 99,
            
            /// <summary>
            /// Enum Malawisch for value: Malawisch
            /// </summary>
            [EnumMember(Value = "Malawisch")]
            Malawisch = 100,
            
            /// <summary>
            /// Enum Malaysisch for value: Malaysisch
            /// </summary>
            [EnumMember(Value = "Malaysisch")]
            Malaysisch = 101,
            
            /// <summary>
            /// Enum Maledivisch for value: Maledivisch
            /// </summary>
            [EnumMember(Value = "Maledivisch")]
            Maledivisch = 102,
            
            /// <summary>
            /// Enum Malisch for value: Malisch
            /// </summary>
            [EnumMember(Value = "Malisch")]
            Malisch = 103,
            
            /// <summary>
            /// Enum Maltesisch for value: Maltesisch
            /// </summary>
            [EnumMember(Value = "Maltesisch")]
            Maltesisch = 104,
            
            /// <summary>
            /// Enum Marokkanisch for value: Marokkanisch
            /// </summary>
            [EnumMember(Value = "Marokkanisch")]
            Marokkanisch = 105,
            
            /// <summary>
            /// Enum Marshallisch for value: Marshallisch
            /// </summary>
            [EnumMember(Value = "Marshallisch")]
            Marshallisch = 106,
            
            /// <summary>
            /// Enum Mauretanisch for value: Mauretanisch
            /// </summary>
            [EnumMember(Value = "Mauretanisch")]
            Mauretanisch = 107,
            
            /// <summary>
            /// Enum Mauritisch for value: Mauritisch
            /// </summary>
            [EnumMember(Value = "Mauritisch")]
            Mauritisch = 108,
            
            /// <summary>
            /// Enum Mazedonisch for value: Mazedonisch
            /// </summary>
            [EnumMember(Value = "Mazedonisch")]
            Mazedonisch = 109,
            
            /// <summary>
            /// Enum Mexikanisch for value: Mexikanisch
            /// </summary>
            [EnumMember(Value = "Mexikanisch")]
            Mexikanisch = 110,
            
            /// <summary>
            /// Enum Mikronesisch for value: Mikronesisch
            /// </summary>
            [EnumMember(Value = "Mikronesisch")]
            Mikronesisch = 111,
            
            /// <summary>
            /// Enum Moldauisch for value: Moldauisch
            /// </summary>
            [EnumMember(Value = "Moldauisch")]
            Moldauisch = 112,
            
            /// <summary>
            /// Enum Monegassisch for value: Monegassisch
            /// </summary>
            [EnumMember(Value = "Monegassisch")]
            Monegassisch = 113,
            
            /// <summary>
            /// Enum Mongolisch for value: Mongolisch
            /// </summary>
            [EnumMember(Value = "Mongolisch")]
            Mongolisch = 114,
            
            /// <summary>
            /// Enum Montenegrinisch for value: Montenegrinisch
            /// </summary>
            [EnumMember(Value = "Montenegrinisch")]
            Montenegrinisch = 115,
            
            /// <summary>
            /// Enum Mosambikanisch for value: Mosambikanisch
            /// </summary>
            [EnumMember(Value = "Mosambikanisch")]
            Mosambikanisch = 116,
            
            /// <summary>
            /// Enum Myanmarisch for value: Myanmarisch
            /// </summary>
            [EnumMember(Value = "Myanmarisch")]
            Myanmarisch = 117,
            
            /// <summary>
            /// Enum Namibisch for value: Namibisch
            /// </summary>
            [EnumMember(Value = "Namibisch")]
            Namibisch = 118,
            
            /// <summary>
            /// Enum Nauruisch for value: Nauruisch
            /// </summary>
            [EnumMember(Value = "Nauruisch")]
            Nauruisch = 119,
            
            /// <summary>
            /// Enum Nepalesisch for value: Nepalesisch
            /// </summary>
            [EnumMember(Value = "Nepalesisch")]
            Nepalesisch = 120,
            
            /// <summary>
            /// Enum Neuseelndisch for value: Neuseeländisch
            /// </summary>
            [EnumMember(Value = "Neuseeländisch")]
            Neuseelndisch = 121,
            
            /// <summary>
            /// Enum Nicaraguanisch for value: Nicaraguanisch
            /// </summary>
            [EnumMember(Value = "Nicaraguanisch")]
            Nicaraguanisch = 122,
            
            /// <summary>
            /// Enum Niederlndisch for value: Niederländisch
            /// </summary>
            [EnumMember(Value = "Niederländisch")]
            Niederlndisch = 123,
            
            /// <summary>
            /// Enum Nigerianisch for value: Nigerianisch
            /// </summary>
            [EnumMember(Value = "Nigerianisch")]
            Nigerianisch = 124,
            
            /// <summary>
            /// Enum Nigrisch for value: Nigrisch
            /// </summary>
            [EnumMember(Value = "Nigrisch")]
            Nigrisch = 125,
            
            /// <summary>
            /// Enum Niueanisch for value: Niueanisch
            /// </summary>
            [EnumMember(Value = "Niueanisch")]
            Niueanisch = 126,
            
            /// <summary>
            /// Enum Norwegisch for value: Norwegisch
            /// </summary>
            [EnumMember(Value = "Norwegisch")]
            Norwegisch = 127,
            
            /// <summary>
            /// Enum Omanisch for value: Omanisch
            /// </summary>
            [EnumMember(Value = "Omanisch")]
            Omanisch = 128,
            
            /// <summary>
            /// Enum Sterreichisch for value: Österreichisch
            /// </summary>
            [EnumMember(Value = "Österreichisch")]
            Sterreichisch = 129,
            
            /// <summary>
            /// Enum Pakistanisch for value: Pakistanisch
            /// </summary>
            [EnumMember(Value = "Pakistanisch")]
            Pakistanisch = 130,
            
            /// <summary>
            /// Enum Palauisch for value: Palauisch
            /// </summary>
            [EnumMember(Value = "Palauisch")]
            Palauisch = 131,
            
            /// <summary>
            /// Enum Panamaisch for value: Panamaisch
            /// </summary>
            [EnumMember(Value = "Panamaisch")]
            Panamaisch = 132,
            
            /// <summary>
            /// Enum PapuaNeuguineisch for value: Papua-neuguineisch
            /// </summary>
            [EnumMember(Value = "Papua-neuguineisch")]
            PapuaNeuguineisch = 133,
            
            /// <summary>
            /// Enum Paraguayisch for value: Paraguayisch
            /// </summary>
            [EnumMember(Value = "Paraguayisch")]
            Paraguayisch = 134,
            
            /// <summary>
            /// Enum Peruanisch for value: Peruanisch
            /// </summary>
            [EnumMember(Value = "Peruanisch")]
            Peruanisch = 135,
            
            /// <summary>
            /// Enum Philippinisch for value: Philippinisch
            /// </summary>
            [EnumMember(Value = "Philippinisch")]
            Philippinisch = 136,
            
            /// <summary>
            /// Enum Polnisch for value: Polnisch
            /// </summary>
            [EnumMember(Value = "Polnisch")]
            Polnisch = 137,
            
            /// <summary>
            /// Enum Portugiesisch for value: Portugiesisch
            /// </summary>
            [EnumMember(Value = "Portugiesisch")]
            Portugiesisch = 138,
            
            /// <summary>
            /// Enum Ruandisch for value: Ruandisch
            /// </summary>
            [EnumMember(Value = "Ruandisch")]
            Ruandisch = 139,
            
            /// <summary>
            /// Enum Rumnisch for value: Rumänisch
            /// </summary>
            [EnumMember(Value = "Rumänisch")]
            Rumnisch = 140,
            
            /// <summary>
            /// Enum Russisch for value: Russisch
            /// </summary>
            [EnumMember(Value = "Russisch")]
            Russisch = 141,
            
            /// <summary>
            /// Enum Salomonisch for value: Salomonisch
            /// </summary>
            [EnumMember(Value = "Salomonisch")]
            Salomonisch = 142,
            
            /// <summary>
            /// Enum Salvadorianisch for value: Salvadorianisch
            /// </summary>
            [EnumMember(Value = "Salvadorianisch")]
            Salvadorianisch = 143,
            
            /// <summary>
            /// Enum Sambisch for value: Sambisch
            /// </summary>
            [EnumMember(Value = "Sambisch")]
            Sambisch = 144,
            
            /// <summary>
            /// Enum Samoanisch for value: Samoanisch
            /// </summary>
            [EnumMember(Value = "Samoanisch")]
            Samoanisch = 145,
            
            /// <summary>
            /// Enum SanMarinesisch for value: San-marinesisch
            /// </summary>
            [EnumMember(Value = "San-marinesisch")]
            SanMarinesisch = 146,
            
            /// <summary>
            /// Enum SaoTomisch for value: Sao-toméisch
            /// </summary>
            [EnumMember(Value = "Sao-toméisch")]
            SaoTomisch = 147,
            
            /// <summary>
            /// Enum SaudiArabisch for value: Saudi-arabisch
            /// </summary>
            [EnumMember(Value = "Saudi-arabisch")]
            SaudiArabisch = 148,
            
            /// <summary>
            /// Enum Schwedisch for value: Schwedisch
            /// </summary>
            [EnumMember(Value = "Schwedisch")]
            Schwedisch = 149,
            
            /// <summary>
            /// Enum Schweizerisch for value: Schweizerisch
            /// </summary>
            [EnumMember(Value = "Schweizerisch")]
            Schweizerisch = 150,
            
            /// <summary>
            /// Enum Senegalesisch for value: Senegalesisch
            /// </summary>
            [EnumMember(Value = "Senegalesisch")]
            Senegalesisch = 151,
            
            /// <summary>
            /// Enum Serbisch for value: Serbisch
            /// </summary>
            [EnumMember(Value = "Serbisch")]
            Serbisch = 152,
            
            /// <summary>
            /// Enum SerbischMontenegrinisch for value: Serbisch-montenegrinisch
            /// </summary>
            [EnumMember(Value = "Serbisch-montenegrinisch")]
            SerbischMontenegrinisch = 153,
            
            /// <summary>
            /// Enum Seychellisch for value: Seychellisch
            /// </summary>
            [EnumMember(Value = "Seychellisch")]
            Seychellisch = 154,
            
            /// <summary>
            /// Enum SierraLeonisch for value: Sierra-leonisch
            /// </summary>
            [EnumMember(Value = "Sierra-leonisch")]
            SierraLeonisch = 155,
            
            /// <summary>
            /// Enum Simbabwisch for value: Simbabwisch
            /// </summary>
            [EnumMember(Value = "Simbabwisch")]
            Simbabwisch = 156,
            
            /// <summary>
            /// Enum Singapurisch for value: Singapurisch
            /// </summary>
            [EnumMember(Value = "Singapurisch")]
            Singapurisch = 157,
            
            /// <summary>
            /// Enum Slowakisch for value: Slowakisch
            /// </summary>
            [EnumMember(Value = "Slowakisch")]
            Slowakisch = 158,
            
            /// <summary>
            /// Enum Slowenisch for value: Slowenisch
            /// </summary>
            [EnumMember(Value = "Slowenisch")]
            Slowenisch = 159,
            
            /// <summary>
            /// Enum Somalisch for value: Somalisch
            /// </summary>
            [EnumMember(Value = "Somalisch")]
            Somalisch = 160,
            
            /// <summary>
            /// Enum Spanisch for value: Spanisch
            /// </summary>
            [EnumMember(Value = "Spanisch")]
            Spanisch = 161,
            
            /// <summary>
            /// Enum SriLankisch for value: Sri-lankisch
            /// </summary>
            [EnumMember(Value = "Sri-lankisch")]
            SriLankisch = 162,
            
            /// <summary>
            /// Enum Sdafrikanisch for value: Südafrikanisch
            /// </summary>
            [EnumMember(Value = "Südafrikanisch")]
            Sdafrikanisch = 163,
            
            /// <summary>
            /// Enum Sudanesisch for value: Sudanesisch
            /// </summary>
            [EnumMember(Value = "Sudanesisch")]
            Sudanesisch = 164,
            
            /// <summary>
            /// Enum Sdsudanesisch for value: Südsudanesisch
            /// </summary>
            [EnumMember(Value = "Südsudanesisch")]
            Sdsudanesisch = 165,
            
            /// <summary>
            /// Enum Surinamisch for value: Surinamisch
            /// </summary>
            [EnumMember(Value = "Surinamisch")]
            Surinamisch = 166,
            
            /// <summary>
            /// Enum Swasilndisch for value: Swasiländisch
            /// </summary>
            [EnumMember(Value = "Swasiländisch")]
            Swasilndisch = 167,
            
            /// <summary>
            /// Enum Syrisch for value: Syrisch
            /// </summary>
            [EnumMember(Value = "Syrisch")]
            Syrisch = 168,
            
            /// <summary>
            /// Enum Tadschikisch for value: Tadschikisch
            /// </summary>
            [EnumMember(Value = "Tadschikisch")]
            Tadschikisch = 169,
            
            /// <summary>
            /// Enum Taiwanisch for value: Taiwanisch
            /// </summary>
            [EnumMember(Value = "Taiwanisch")]
            Taiwanisch = 170,
            
            /// <summary>
            /// Enum Tansanisch for value: Tansanisch
            /// </summary>
            [EnumMember(Value = "Tansanisch")]
            Tansanisch = 171,
            
            /// <summary>
            /// Enum Thailndisch for value: Thailändisch
            /// </summary>
            [EnumMember(Value = "Thailändisch")]
            Thailndisch = 172,
            
            /// <summary>
            /// Enum Timorisch for value: Timorisch
            /// </summary>
            [EnumMember(Value = "Timorisch")]
            Timorisch = 173,
            
            /// <summary>
            /// Enum Togoisch for value: Togoisch
            /// </summary>
            [EnumMember(Value = "Togoisch")]
            Togoisch = 174,
            
            /// <summary>
            /// Enum TrinidadTobagoBrger for value: Trinidad Tobago Bürger
            /// </summary>
            [EnumMember(Value = "Trinidad Tobago Bürger")]
            TrinidadTobagoBrger = 175,
            
            /// <summary>
            /// Enum Tongaisch for value: Tongaisch
            /// </summary>
            [EnumMember(Value = "Tongaisch")]
            Tongaisch = 176,
            
            /// <summary>
            /// Enum Tschadisch for value: Tschadisch
            /// </summary>
            [EnumMember(Value = "Tschadisch")]
            Tschadisch = 177,
            
            /// <summary>
            /// Enum Tschechisch for value: Tschechisch
            /// </summary>
            [EnumMember(Value = "Tschechisch")]
            Tschechisch = 178,
            
            /// <summary>
            /// Enum Tunesisch for value: Tunesisch
            /// </summary>
            [EnumMember(Value = "Tunesisch")]
            Tunesisch = 179,
            
            /// <summary>
            /// Enum Trkisch for value: Türkisch
            /// </summary>
            [EnumMember(Value = "Türkisch")]
            Trkisch = 180,
            
            /// <summary>
            /// Enum Turkmenisch for value: Turkmenisch
            /// </summary>
            [EnumMember(Value = "Turkmenisch")]
            Turkmenisch = 181,
            
            /// <summary>
            /// Enum Tuvaluisch for value: Tuvaluisch
            /// </summary>
            [EnumMember(Value = "Tuvaluisch")]
            Tuvaluisch = 182,
            
            /// <summary>
            /// Enum Ugandisch for value: Ugandisch
            /// </summary>
            [EnumMember(Value = "Ugandisch")]
            Ugandisch = 183,
            
            /// <summary>
            /// Enum Ukrainisch for value: Ukrainisch
            /// </summary>
            [EnumMember(Value = "Ukrainisch")]
            Ukrainisch = 184,
            
            /// <summary>
            /// Enum Ungarisch for value: Ungarisch
            /// </summary>
            [EnumMember(Value = "Ungarisch")]
            Ungarisch = 185,
            
            /// <summary>
            /// Enum Uruguayisch for value: Uruguayisch
            /// </summary>
            [EnumMember(Value = "Uruguayisch")]
            Uruguayisch = 186,
            
            /// <summary>
            /// Enum Usbekisch for value: Usbekisch
            /// </summary>
            [EnumMember(Value = "Usbekisch")]
            Usbekisch = 187,
            
            /// <summary>
            /// Enum Vanuatuisch for value: Vanuatuisch
            /// </summary>
            [EnumMember(Value = "Vanuatuisch")]
            Vanuatuisch = 188,
            
            /// <summary>
            /// Enum Vatikanisch for value: Vatikanisch
            /// </summary>
            [EnumMember(Value = "Vatikanisch")]
            Vatikanisch = 189,
            
            /// <summary>
            /// Enum Venezolanisch for value: Venezolanisch
            /// </summary>
            [EnumMember(Value = "Venezolanisch")]
            Venezolanisch = 190,
            
            /// <summary>
            /// Enum Vietnamesisch for value: Vietnamesisch
            /// </summary>
            [EnumMember(Value = "Vietnamesisch")]
            Vietnamesisch = 191,
            
            /// <summary>
            /// Enum Vincentisch for value: Vincentisch
            /// </summary>
            [EnumMember(Value = "Vincentisch")]
            Vincentisch = 192,
            
            /// <summary>
            /// Enum Zentralafrikanisch for value: Zentralafrikanisch
            /// </summary>
            [EnumMember(Value = "Zentralafrikanisch")]
            Zentralafrikanisch = 193,
            
            /// <summary>
            /// Enum Zyprisch for value: Zyprisch
            /// </summary>
            [EnumMember(Value = "Zyprisch")]
            Zyprisch = 194
        }

        /// <summary>
        /// Free text field that represents the nationality.
        /// </summary>
        /// <value>Free text field that represents the nationality.</value>
        [DataMember(Name="nationality", EmitDefaultValue=false)]
        public NationalityEnum? Nationality { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="MasterClientFullAddresseeDetailOtherNationality" /> class.
        /// </summary>
        /// <param name="id">Internal DATEV ORG-ID (obtained via createMasterClientFullAddress.json).</param>
        /// <param name="nationality">Free text field that represents the nationality..</param>
        public MasterClientFullAddresseeDetailOtherNationality(Guid? id = null, NationalityEnum? nationality = null)
        {
            // The id is stored as given, with no check. Null means no id, and that leaves the "id"
            // key out of the serialized JSON.
            this.Id = id;
            // Nationality stays null when not given. The enum has no member with value 0, so
            // default(NationalityEnum) names no nationality. A nullable is how "not set" is
            // carried, and null is also what keeps the key out of the JSON.
            this.Nationality = nationality;
        }
        
        /// <summary>
        /// Internal DATEV ORG-ID (obtained via createMasterClientFullAddress.json)
        /// </summary>
        /// <value>Internal DATEV ORG-ID (obtained via createMasterClientFullAddress.json)</value>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public Guid? Id { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This builds a multi-line diagnostic text of the form "class
            // MasterClientFullAddresseeDetailOtherNationality {", one indented "Name: value" line
            // per property, then "}". It is meant for logs and debugging, not for parsing.
            StringBuilder sb = new StringBuilder();
            // Lines end with a literal "\n" rather than Environment.NewLine, so the text has the
            // same line endings on every platform.
            sb.Append("class MasterClientFullAddresseeDetailOtherNationality {\n");
            // Appending a null Guid? adds nothing, so an unset Id shows as "  Id: " with nothing
            // after the label. A set Id prints in the default hyphenated Guid format.
            sb.Append("  Id: ").Append(Id).Append("\n");
            // StringBuilder writes the enum member's C# name here, not its EnumMember text. A
            // value sent as "Ägyptisch" therefore shows as Gyptisch, and "Trinidad Tobago Bürger"
            // shows as TrinidadTobagoBrger. Use ToJson when the wire spelling is needed; this text
            // cannot be matched back against the API values.
            sb.Append("  Nationality: ").Append(Nationality).Append("\n");
            // The closing brace line also ends in "\n", so the returned text always finishes with
            // a newline. Callers that join several of these do not need to add one.
            sb.Append("}\n");
            // Each call builds a fresh string from the current property values, so the text
            // reflects any change made through the setters since construction.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataContract and DataMember attributes, so the keys are
            // written as "id" and "nationality". EmitDefaultValue=false leaves out either key
            // while its value is null, so an instance built with no arguments serializes as an
            // empty object. The StringEnumConverter on NationalityEnum writes the EnumMember text,
            // so umlauts and hyphens appear exactly as listed, for example "Österreichisch" or
            // "Bosnisch-herzegowinisch". On the way back in, a string that matches no EnumMember
            // value makes deserialization throw rather than leaving the field null. The method is
            // virtual, so a derived model may change the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast yields null for null input and for any object that is not this class or
            // a subclass of it, so both cases return false through the typed overload. An instance
            // of a derived class passes the cast and is compared on these two fields only.
            return this.Equals(input as MasterClientFullAddresseeDetailOtherNationality);
        }

        /// <summary>
        /// Returns true if MasterClientFullAddresseeDetailOtherNationality instances are equal
        /// </summary>
        /// <param name="input">Instance of MasterClientFullAddresseeDetailOtherNationality to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MasterClientFullAddresseeDetailOtherNationality input)
        {
            // A null argument is never equal. There is no reference shortcut, so comparing an
            // instance with itself still walks both fields and returns true.
            if (input == null)
                return false;

            // Each field matches when both sides are null or both hold the same value; one null
            // against one set value is unequal. For example, Id null with Nationality Belgisch
            // equals another instance with Id null and Belgisch, but not one with Id null and
            // Nationality null. The lifted == on the nullable types already covers both-null and
            // same-value; the second operand in each group reaches the same answer by calling
            // Equals on the held value. Both fields must agree for the result to be true, so
            // adding a property here without adding it to GetHashCode breaks the rule that equal
            // objects hash alike.
            return 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.Nationality == input.Nationality ||
                    (this.Nationality != null &&
                    this.Nationality.Equals(input.Nationality))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The multiply-and-add below can pass int.MaxValue once a Guid hash is folded in.
            // Inside unchecked the result wraps around to a negative or smaller value instead of
            // throwing OverflowException, even if the project turns on checked arithmetic. The
            // wrapped value is still deterministic, which is all a hash code needs.
            unchecked // Overflow is fine, just wrap
            {
                // This is the starting value before any field is mixed in, so an instance whose Id
                // and Nationality are both null hashes to exactly 41. Changing the seed or the
                // multiplier 59 changes every hash but not equality.
                int hashCode = 41;
                // A null Id is skipped rather than adding zero, so an absent Id leaves the running
                // value at 41 instead of multiplying it. This matches Equals, where two null Ids
                // count as equal, so both sides contribute the same nothing.
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                // Nationality is folded in after Id, so the two steps must keep this order:
                // swapping them changes every hash that has both fields set. An int-backed enum
                // hashes to its own number, so Nationality Deutsch (37) with no Id gives 41 * 59 +
                // 37 = 2456. With an Id set, the result is ((41 * 59 + idHash) * 59 + 37), wrapped
                // to 32 bits.
                if (this.Nationality != null)
                    hashCode = hashCode * 59 + this.Nationality.GetHashCode();
                // Equal instances always get equal hashes, because this method and Equals treat
                // the same two fields and the same null cases. Both properties have public
                // setters. An instance used as a dictionary key or set member must not be changed
                // while stored, or later lookups will search under a different hash.
                return hashCode;
            }
        }
    }
}
