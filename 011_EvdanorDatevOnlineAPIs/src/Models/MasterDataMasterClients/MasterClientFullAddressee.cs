using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{ 
    /// <summary>
    /// Contains information about the addressee
    /// </summary>
    [DataContract]
    internal class MasterClientFullAddressee :  IEquatable<MasterClientFullAddressee>
    { 

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {

            /// <summary>
            /// Enum Active for value: active
            /// </summary>
            [EnumMember(Value = "active")]
            Active = 1,

            /// <summary>
            /// Enum Inactive for value: inactive
            /// </summary>
            [EnumMember(Value = "inactive")]
            Inactive = 2

        }


        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public StatusEnum? Status { get; set; }

        /// <summary>
        /// Defines Type
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {

            /// <summary>
            /// Enum Naturalperson for value: natural_person
            /// </summary>
            [EnumMember(Value = "natural_person")]
            Naturalperson = 1,

            /// <summary>
            /// Enum Legalperson for value: legal_person
            /// </summary>
            [EnumMember(Value = "legal_person")]
            Legalperson = 2

        }


        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public TypeEnum Type { get; set; }

        /// <summary>
        /// Defines CurrentLegalFormId
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CurrentLegalFormIdEnum
        {

            /// <summary>
            /// Enum S01101 for value: S01101
            /// </summary>
            [EnumMember(Value = "S01101")]
            S01101 = 1,

            /// <summary>
            /// Enum S00010 for value: S00010
            /// </summary>
            [EnumMember(Value = "S00010")]
            S00010 = 2,

            /// <summary>
            /// Enum S00110 for value: S00110
            /// </summary>
            [EnumMember(Value = "S00110")]
            S00110 = 3,

            /// <summary>
            /// Enum S00112 for value: S00112
            /// </summary>
            [EnumMember(Value = "S00112")]
            S00112 = 4,

            /// <summary>
            /// Enum S00019 for value: S00019
            /// </summary>
            [EnumMember(Value = "S00019")]
            S00019 = 5,

            /// <summary>
            /// Enum S00049 for value: S00049
            /// </summary>
            [EnumMember(Value = "S00049")]
            S00049 = 6,

            /// <summary>
            /// Enum S00130 for value: S00130
            /// </summary>
            [EnumMember(Value = "S00130")]
            S00130 = 7,

            /// <summary>
            /// Enum S01502 for value: S01502
            /// </summary>
            [EnumMember(Value = "S01502")]
            S01502 = 8,

            /// <summary>
            /// Enum S00031 for value: S00031
            /// </summary>
            [EnumMember(Value = "S00031")]
            S00031 = 9,

            /// <summary>
            /// Enum S00109 for value: S00109
            /// </summary>
            [EnumMember(Value = "S00109")]
            S00109 = 10,

            /// <summary>
            /// Enum S00122 for value: S00122
            /// </summary>
            [EnumMember(Value = "S00122")]
            S00122 = 11,

            /// <summary>
            /// Enum S00061 for value: S00061
            /// </summary>
            [EnumMember(Value = "S00061")]
            S00061 = 12,

            /// <summary>
            /// Enum S00059 for value: S00059
            /// </summary>
            [EnumMember(Value = "S00059")]
            S00059 = 13,

            /// <summary>
            /// Enum S00013 for value: S00013
            /// </summary>
            [EnumMember(Value = "S00013")]
            S00013 = 14,

            /// <summary>
            /// Enum S00051 for value: S00051
            /// </summary>
            [EnumMember(Value = "S00051")]
            S00051 = 15,

            /// <summary>
            /// Enum S00012 for value: S00012
            /// </summary>
            [EnumMember(Value = "S00012")]
            S00012 = 16,

            /// <summary>
            /// Enum S00015 for value: S00015
            /// </summary>
            [EnumMember(Value = "S00015")]
            S00015 = 17,

            /// <summary>
            /// Enum S00001 for value: S00001
            /// </summary>
            [EnumMember(Value = "S00001")]
            S00001 = 18,

            /// <summary>
            /// Enum S00101 for value: S00101
            /// </summary>
            [EnumMember(Value = "S00101")]
            S00101 = 19,

            /// <summary>
            /// Enum S00026 for value: S00026
            /// </summary>
            [EnumMember(Value = "S00026")]
            S00026 = 20,

            /// <summary>
            /// Enum S00035 for value: S00035
            /// </summary>
            [EnumMember(Value = "S00035")]
            S00035 = 21,

            /// <summary>
            /// Enum S00002 for value: S00002
            /// </summary>
            [EnumMember(Value = "S00002")]
            S00002 = 22,

            /// <summary>
            /// Enum S00102 for value: S00102
            /// </summary>
            [EnumMember(Value = "S00102")]
            S00102 = 23,

            /// <summary>
            /// Enum S00006 for value: S00006
            /// </summary>
            [EnumMember(Value = "S00006")]
            S00006 = 24,

            /// <summary>
            /// Enum S00025 for value: S00025
            /// </summary>
            [EnumMember(Value = "S00025")]
            S00025 = 25,

            /// <summary>
            /// Enum S00113 for value: S00113
            /// </summary>
            [EnumMember(Value = "S00113")]
            S00113 = 26,

            /// <summary>
            /// Enum S00114 for value: S00114
            /// </summary>
            [EnumMember(Value = "S00114")]
            S00114 = 27,

            /// <summary>
            /// Enum S00107 for value: S00107
            /// </summary>
            [EnumMember(Value = "S00107")]
            S00107 = 28,

            /// <summary>
            /// Enum S00036 for value: S00036
            /// </summary>
            [EnumMember(Value = "S00036")]
            S00036 = 29,

            /// <summary>
            /// Enum S00054 for value: S00054
            /// </summary>
            [EnumMember(Value = "S00054")]
            S00054 = 30,

            /// <summary>
            /// Enum S00009 for value: S00009
            /// </summary>
            [EnumMember(Value = "S00009")]
            S00009 = 31,

            /// <summary>
            /// Enum S00105 for value: S00105
            /// </summary>
            [EnumMember(Value = "S00105")]
            S00105 = 32,

            /// <summary>
            /// Enum S00115 for value: S00115
            /// </summary>
            [EnumMember(Value = "S00115")]
            S00115 = 33,

            /// <summary>
            /// Enum S00007 for value: S00007
            /// </summary>
            [EnumMember(Value = "S00007")]
            S00007 = 34,

            /// <summary>
            /// Enum S00052 for value: S00052
            /// </summary>
            [EnumMember(Value = "S00052")]
            S00052 = 35,

            /// <summary>
            /// Enum S00048 for value: S00048
            /// </summary>
            [EnumMember(Value = "S00048")]
            S00048 = 36,

            /// <summary>
            /// Enum S00129 for value: S00129
            /// </summary>
            [EnumMember(Value = "S00129")]
            S00129 = 37,

            /// <summary>
            /// Enum S00053 for value: S00053
            /// </summary>
            [EnumMember(Value = "S00053")]
            S00053 = 38,

            /// <summary>
            /// Enum S00057 for value: S00057
            /// </summary>
            [EnumMember(Value = "S00057")]
            S00057 = 39,

            /// <summary>
            /// Enum S00050 for value: S00050
            /// </summary>
            [EnumMember(Value = "S00050")]
            S00050 = 40,

            /// <summary>
            /// Enum S00121 for value: S00121
            /// </summary>
            [EnumMember(Value = "S00121")]
            S00121 = 41,

            /// <summary>
            /// Enum S01402 for value: S01402
            /// </summary>
            [EnumMember(Value = "S01402")]
            S01402 = 42,

            /// <summary>
            /// Enum S00062 for value: S00062
            /// </summary>
            [EnumMember(Value = "S00062")]
            S00062 = 43,

            /// <summary>
            /// Enum S00063 for value: S00063
            /// </summary>
            [EnumMember(Value = "S00063")]
            S00063 = 44,

            /// <summary>
            /// Enum S00064 for value: S00064
            /// </summary>
            [EnumMember(Value = "S00064")]
            S00064 = 45,

            /// <summary>
            /// Enum S00065 for value: S00065
            /// </summary>
            [EnumMember(Value = "S00065")]
            S00065 = 46,

            /// <summary>
            /// Enum S00056 for value: S00056
            /// </summary>
            [EnumMember(Value = "S00056")]
            S00056 = 47,

            /// <summary>
            /// Enum S00022 for value: S00022
            /// </summary>
            [EnumMember(Value = "S00022")]
            S00022 = 48,

            /// <summary>
            /// Enum S00005 for value: S00005
            /// </summary>
            [EnumMember(Value = "S00005")]
            S00005 = 49,

            /// <summary>
            /// Enum S00111 for value: S00111
            /// </summary>
            [EnumMember(Value = "S00111")]
            S00111 = 50,

            /// <summary>
            /// Enum S00011 for value: S00011
            /// </summary>
            [EnumMember(Value = "S00011")]
            S00011 = 51,

            /// <summary>
            /// Enum S00017 for value: S00017
            /// </summary>
            [EnumMember(Value = "S00017")]
            S00017 = 52,

            /// <summary>
            /// Enum S00104 for value: S00104
            /// </summary>
            [EnumMember(Value = "S00104")]
            S00104 = 53,

            /// <summary>
            /// Enum S00020 for value: S00020
            /// </summary>
            [EnumMember(Value = "S00020")]
            S00020 = 54,

            /// <summary>
            /// Enum S00126 for value: S00126
            /// </summary>
            [EnumMember(Value = "S00126")]
            S00126 = 55,

            /// <summary>
            /// Enum S01701 for value: S01701
            /// </summary>
            [EnumMember(Value = "S01701")]
            S01701 = 56,

            /// <summary>
            /// Enum S00024 for value: S00024
            /// </summary>
            [EnumMember(Value = "S00024")]
            S00024 = 57,

            /// <summary>
            /// Enum S01401 for value: S01401
            /// </summary>
            [EnumMember(Value = "S01401")]
            S01401 = 58,

            /// <summary>
            /// Enum S01403 for value: S01403
            /// </summary>
            [EnumMember(Value = "S01403")]
            S01403 = 59,

            /// <summary>
            /// Enum S00802 for value: S00802
            /// </summary>
            [EnumMember(Value = "S00802")]
            S00802 = 60,

            /// <summary>
            /// Enum S00804 for value: S00804
            /// </summary>
            [EnumMember(Value = "S00804")]
            S00804 = 61,

            /// <summary>
            /// Enum S00037 for value: S00037
            /// </summary>
            [EnumMember(Value = "S00037")]
            S00037 = 62,

            /// <summary>
            /// Enum S00003 for value: S00003
            /// </summary>
            [EnumMember(Value = "S00003")]
            S00003 = 63,

            /// <summary>
            /// Enum S00103 for value: S00103
            /// </summary>
            [EnumMember(Value = "S00103")]
            S00103 = 64,

            /// <summary>
            /// Enum S00123 for value: S00123
            /// </summary>
            [EnumMember(Value = "S00123")]
            S00123 = 65,

            /// <summary>
            /// Enum S00029 for value: S00029
            /// </summary>
            [EnumMember(Value = "S00029")]
            S00029 = 66,

            /// <summary>
            /// Enum S00106 for value: S00106
            /// </summary>
            [EnumMember(Value = "S00106")]
            S00106 = 67,

            /// <summary>
            /// Enum S00004 for value: S00004
            /// </summary>
            [EnumMember(Value = "S00004")]
            S00004 = 68,

            /// <summary>
            /// Enum S00038 for value: S00038
            /// </summary>
            [EnumMember(Value = "S00038")]
            S00038 = 69,

            /// <summary>
            /// Enum S01201 for value: S01201
            /// </summary>
            [EnumMember(Value = "S01201")]
            S01201 = 70,

            /// <summary>
            /// Enum S00018 for value: S00018
            /// </summary>
            [EnumMember(Value = "S00018")]
            S00018 = 71,

            /// <summary>
            /// Enum S00060 for value: S00060
            /// </summary>
            [EnumMember(Value = "S00060")]
            S00060 = 72,

            /// <summary>
            /// Enum S00803 for value: S00803
            /// </summary>
            [EnumMember(Value = "S00803")]
            S00803 = 73,

            /// <summary>
            /// Enum S00039 for value: S00039
            /// </summary>
            [EnumMember(Value = "S00039")]
            S00039 = 74,

            /// <summary>
            /// Enum S00118 for value: S00118
            /// </summary>
            [EnumMember(Value = "S00118")]
            S00118 = 75,

            /// <summary>
            /// Enum S00040 for value: S00040
            /// </summary>
            [EnumMember(Value = "S00040")]
            S00040 = 76,

            /// <summary>
            /// Enum S01601 for value: S01601
            /// </summary>
            [EnumMember(Value = "S01601")]
            S01601 = 77,

            /// <summary>
            /// Enum S01702 for value: S01702
            /// </summary>
            [EnumMember(Value = "S01702")]
            S01702 = 78,

            /// <summary>
            /// Enum S01603 for value: S01603
            /// </summary>
            [EnumMember(Value = "S01603")]
            S01603 = 79,

            /// <summary>
            /// Enum S01602 for value: S01602
            /// </summary>
            [EnumMember(Value = "S01602")]
            S01602 = 80,

            /// <summary>
            /// Enum S01301 for value: S01301
            /// </summary>
            [EnumMember(Value = "S01301")]
            S01301 = 81,

            /// <summary>
            /// Enum S00034 for value: S00034
            /// </summary>
            [EnumMember(Value = "S00034")]
            S00034 = 82,

            /// <summary>
            /// Enum S00033 for value: S00033
            /// </summary>
            [EnumMember(Value = "S00033")]
            S00033 = 83,

            /// <summary>
            /// Enum S00021 for value: S00021
            /// </summary>
            [EnumMember(Value = "S00021")]
            S00021 = 84,

            /// <summary>
            /// Enum S00032 for value: S00032
            /// </summary>
            [EnumMember(Value = "S00032")]
            S00032 = 85,

            /// <summary>
            /// Enum S00041 for value: S00041
            /// </summary>
            [EnumMember(Value = "S00041")]
            S00041 = 86,

            /// <summary>
            /// Enum S00014 for value: S00014
            /// </summary>
            [EnumMember(Value = "S00014")]
            S00014 = 87,

            /// <summary>
            /// Enum S00027 for value: S00027
            /// </summary>
            [EnumMember(Value = "S00027")]
            S00027 = 88,

            /// <summary>
            /// Enum S00028 for value: S00028
            /// </summary>
            [EnumMember(Value = "S00028")]
            S00028 = 89,

            /// <summary>
            /// Enum S00023 for value: S00023
            /// </summary>
            [EnumMember(Value = "S00023")]
            S00023 = 90,

            /// <summary>
            /// Enum S00030 for value: S00030
            /// </summary>
            [EnumMember(Value = "S00030")]
            S00030 = 91,

            /// <summary>
            /// Enum S00008 for value: S00008
            /// </summary>
            [EnumMember(Value = "S00008")]
            S00008 = 92,

            /// <summary>
            /// Enum S00047 for value: S00047
            /// </summary>
            [EnumMember(Value = "S00047")]
            S00047 = 93,

            /// <summary>
            /// Enum S00124 for value: S00124
            /// </summary>
            [EnumMember(Value = "S00124")]
            S00124 = 94,

            /// <summary>
            /// Enum S00117 for value: S00117
            /// </summary>
            [EnumMember(Value = "S00117")]
            S00117 = 95,

            /// <summary>
            /// Enum S00042 for value: S00042
            /// </summary>
            [EnumMember(Value = "S00042")]
            S00042 = 96,

            /// <summary>
            /// Enum S00016 for value: S00016
            /// </summary>
            [EnumMember(Value = "S00016")]
            S00016 = 97,

            /// <summary>
            /// Enum S00128 for value: S00128
            /// </summary>
            [EnumMember(Value = "S00128")]
            S00128 = 98,

            /// <summary>
            /// Enum S01501 for value: S01501
            /// </summary>
            [EnumMember(Value = "S01501")]
            S01501 = 99,

            /// <summary>
            /// Enum S00055 for value: S00055
            /// </summary>
            [EnumMember(Value = "S00055")]
            S00055 = 100,

            /// <summary>
            /// Enum S00046 for value: S00046
            /// </summary>
            [EnumMember(Value = "S00046")]
            S00046 = 101,

            /// <summary>
            /// Enum S00043 for value: S00043
            /// </summary>
            [EnumMember(Value = "S00043")]
            S00043 = 102,

            /// <summary>
            /// Enum S00116 for value: S00116
            /// </summary>
            [EnumMember(Value = "S00116")]
            S00116 = 103,

            /// <summary>
            /// Enum S00058 for value: S00058
            /// </summary>
            [EnumMember(Value = "S00058")]
            S00058 = 104,

            /// <summary>
            /// Enum S00044 for value: S00044
            /// </summary>
            [EnumMember(Value = "S00044")]
            S00044 = 105,

            /// <summary>
            /// Enum S00045 for value: S00045
            /// </summary>
            [EnumMember(Value = "S00045")]
            S00045 = 106

        }


        /// <summary>
        /// Gets or Sets CurrentLegalFormId
        /// </summary>
        [DataMember(Name="current_legal_form_id", EmitDefaultValue=false)]
        public CurrentLegalFormIdEnum? CurrentLegalFormId { get; set; }

        /// <summary>
        /// Defines Sex
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum SexEnum
        {

            /// <summary>
            /// Enum Male for value: male
            /// </summary>
            [EnumMember(Value = "male")]
            Male = 1,

            /// <summary>
            /// Enum Female for value: female
            /// </summary>
            [EnumMember(Value = "female")]
            Female = 2,

            /// <summary>
            /// Enum Diverse for value: diverse
            /// </summary>
            [EnumMember(Value = "diverse")]
            Diverse = 3

        }


        /// <summary>
        /// Gets or Sets Sex
        /// </summary>
        [DataMember(Name="sex", EmitDefaultValue=false)]
        public SexEnum? Sex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterClientFullAddressee" /> class.
        /// </summary>
        /// <param name="id">id (required).</param>
        /// <param name="euVatIdCountryCode">euVatIdCountryCode.</param>
        /// <param name="euVatIdNumber">euVatIdNumber.</param>
        /// <param name="economicIdentificationNumber">economicIdentificationNumber.</param>
        /// <param name="economicIdentificationNumberDifferentiator">economicIdentificationNumberDifferentiator.</param>
        /// <param name="currentShortName">currentShortName.</param>
        /// <param name="shortNames">shortNames.</param>
        /// <param name="status">status.</param>
        /// <param name="surrogateName">surrogateName.</param>
        /// <param name="timestamp">timestamp.</param>
        /// <param name="type">type (required).</param>
        /// <param name="currentCompanyName">currentCompanyName (required).</param>
        /// <param name="companyNames">companyNames.</param>
        /// <param name="dateOfFoundation">dateOfFoundation.</param>
        /// <param name="currentLegalFormId">currentLegalFormId.</param>
        /// <param name="legalFormIds">legalFormIds.</param>
        /// <param name="dateOfBirth">dateOfBirth.</param>
        /// <param name="etin">etin.</param>
        /// <param name="firstname">firstname.</param>
        /// <param name="politicallyExposedPerson">politicallyExposedPerson.</param>
        /// <param name="sex">sex.</param>
        /// <param name="currentSurname">currentSurname (required).</param>
        /// <param name="surnames">surnames.</param>
        /// <param name="taxIdentificationNumber">taxIdentificationNumber.</param>
        /// <param name="detail">detail.</param>
        /// <param name="addresses">addresses.</param>
        /// <param name="communications">communications.</param>
        /// <param name="bankAccounts">bankAccounts.</param>
        /// <param name="taxOffices">taxOffices.</param>
        /// <param name="children">children.</param>
        /// <param name="contactPersons">contactPersons.</param>
        /// <param name="legalRepresentativesOfCompany">legalRepresentativesOfCompany.</param>
        /// <param name="legalRepresentativesOfNaturalPerson">legalRepresentativesOfNaturalPerson.</param>
        /// <param name="ultimateBeneficialOwners">ultimateBeneficialOwners.</param>
        /// <param name="proprietor">proprietor.</param>
        public MasterClientFullAddressee(Guid? id = default(Guid?), string euVatIdCountryCode = default(string), string euVatIdNumber = default(string), string economicIdentificationNumber = default(string), string economicIdentificationNumberDifferentiator = default(string), string currentShortName = default(string), List<MasterClientFullHistoricalValueString> shortNames = default(List<MasterClientFullHistoricalValueString>), StatusEnum? status = default(StatusEnum?), string surrogateName = default(string), DateTime? timestamp = default(DateTime?), TypeEnum type = default(TypeEnum), string currentCompanyName = default(string), List<MasterClientFullHistoricalValueString> companyNames = default(List<MasterClientFullHistoricalValueString>), DateTime? dateOfFoundation = default(DateTime?), CurrentLegalFormIdEnum? currentLegalFormId = default(CurrentLegalFormIdEnum?), List<MasterClientFullHistoricalValueString> legalFormIds = default(List<MasterClientFullHistoricalValueString>), DateTime? dateOfBirth = default(DateTime?), string etin = default(string), string firstname = default(string), bool? politicallyExposedPerson = default(bool?), SexEnum? sex = default(SexEnum?), string currentSurname = default(string), List<MasterClientFullHistoricalValueString> surnames = default(List<MasterClientFullHistoricalValueString>), string taxIdentificationNumber = default(string), MasterClientFullAddresseeDetail detail = default(MasterClientFullAddresseeDetail), List<MasterClientFullAddress> addresses = default(List<MasterClientFullAddress>), List<MasterClientFullCommunication> communications = default(List<MasterClientFullCommunication>), List<MasterClientFullBankAccount> bankAccounts = default(List<MasterClientFullBankAccount>), List<MasterClientFullTaxOffice> taxOffices = default(List<MasterClientFullTaxOffice>), List<MasterClientFullAddresseeChild> children = default(List<MasterClientFullAddresseeChild>), List<MasterClientFullAddresseeContactPerson> contactPersons = default(List<MasterClientFullAddresseeContactPerson>), List<MasterClientFullAddresseeLegalRepresentativeOfCompany> legalRepresentativesOfCompany = default(List<MasterClientFullAddresseeLegalRepresentativeOfCompany>), List<MasterClientFullAddresseeLegalRepresentativeOfNaturalPerson> legalRepresentativesOfNaturalPerson = default(List<MasterClientFullAddresseeLegalRepresentativeOfNaturalPerson>), List<MasterClientFullAddresseeUltimateBeneficialOwner> ultimateBeneficialOwners = default(List<MasterClientFullAddresseeUltimateBeneficialOwner>), MasterClientFullAddresseeProprietor proprietor = default(MasterClientFullAddresseeProprietor))
        {
            // Type is not checked. When it is left out, default(TypeEnum) is 0, which is neither
            // Naturalperson nor Legalperson, since both enum members start at 1.
            this.Type = type;
            // to ensure "currentCompanyName" is required (not null)
            if (currentCompanyName == null && type != TypeEnum.Naturalperson)
            {
                // A natural person may leave currentCompanyName null, and a legal person may leave
                // currentSurname null. An empty string passes, because only null is rejected.
                throw new InvalidDataException("currentCompanyName is a required property for MasterClientFullAddressee and cannot be null");
            }
            // Assigned only after the null check. If the check throws, the constructor never
            // completes, so no instance with a null required name is ever returned from it.
            this.CurrentCompanyName = currentCompanyName;
            // to ensure "currentSurname" is required (not null)
            if (currentSurname == null && type != TypeEnum.Legalperson)
            {
                // The same rule as for currentCompanyName applies. The property setters are
                // public, so these two names can still be set to null after construction.
                throw new InvalidDataException("currentSurname is a required property for MasterClientFullAddressee and cannot be null");
            }
            // The check runs in the constructor only. Deserialization paths that bypass this
            // constructor do not get this guard.
            this.CurrentSurname = currentSurname;
            // The remaining arguments are optional and stored as given, null included. A null
            // value is then left out of the JSON output because of EmitDefaultValue=false.
            this.Id = id;
            this.EuVatIdCountryCode = euVatIdCountryCode;
            this.EuVatIdNumber = euVatIdNumber;
            this.EconomicIdentificationNumber = economicIdentificationNumber;
            this.EconomicIdentificationNumberDifferentiator = economicIdentificationNumberDifferentiator;
            this.CurrentShortName = currentShortName;
            // Lists are stored by reference. Later changes the caller makes to the same list
            // object show up in this instance and affect Equals.
            this.ShortNames = shortNames;
            this.Status = status;
            this.SurrogateName = surrogateName;
            this.Timestamp = timestamp;
            this.CompanyNames = companyNames;
            this.DateOfFoundation = dateOfFoundation;
            // The legal form code is written in JSON as the EnumMember string, such as "S01101",
            // through StringEnumConverter, not as its numeric value.
            this.CurrentLegalFormId = currentLegalFormId;
            this.LegalFormIds = legalFormIds;
            this.DateOfBirth = dateOfBirth;
            this.Etin = etin;
            this.Firstname = firstname;
            this.PoliticallyExposedPerson = politicallyExposedPerson;
            this.Sex = sex;
            this.Surnames = surnames;
            this.TaxIdentificationNumber = taxIdentificationNumber;
            // Detail and Proprietor are single nested objects. They are stored by reference like
            // the lists.
            this.Detail = detail;
            this.Addresses = addresses;
            this.Communications = communications;
            this.BankAccounts = bankAccounts;
            this.TaxOffices = taxOffices;
            this.Children = children;
            this.ContactPersons = contactPersons;
            this.LegalRepresentativesOfCompany = legalRepresentativesOfCompany;
            this.LegalRepresentativesOfNaturalPerson = legalRepresentativesOfNaturalPerson;
            this.UltimateBeneficialOwners = ultimateBeneficialOwners;
            this.Proprietor = proprietor;
        }
        
        /// <summary>
        /// Addressee Id
        /// </summary>
        /// <value>Addressee Id</value>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public Guid? Id { get; set; }

        /// <summary>
        /// ISO country code from EU VAT ID
        /// </summary>
        /// <value>ISO country code from EU VAT ID</value>
        [DataMember(Name="eu_vat_id_country_code", EmitDefaultValue=false)]
        public string EuVatIdCountryCode { get; set; }

        /// <summary>
        /// Number from the EU VAT ID
        /// </summary>
        /// <value>Number from the EU VAT ID</value>
        [DataMember(Name="eu_vat_id_number", EmitDefaultValue=false)]
        public string EuVatIdNumber { get; set; }

        /// <summary>
        /// Wirtschafts- Identifikationsnummer (WiId)
        /// </summary>
        /// <value>Wirtschafts- Identifikationsnummer (WiId)</value>
        [DataMember(Name="economic_identification_number", EmitDefaultValue=false)]
        public string EconomicIdentificationNumber { get; set; }

        /// <summary>
        /// Gets or Sets EconomicIdentificationNumberDifferentiator
        /// </summary>
        [DataMember(Name="economic_identification_number_differentiator", EmitDefaultValue=false)]
        public string EconomicIdentificationNumberDifferentiator { get; set; }

        /// <summary>
        /// The addressee’s current short name
        /// </summary>
        /// <value>The addressee’s current short name</value>
        [DataMember(Name="current_short_name", EmitDefaultValue=false)]
        public string CurrentShortName { get; set; }

        /// <summary>
        /// The addressee’s short names
        /// </summary>
        /// <value>The addressee’s short names</value>
        [DataMember(Name="short_names", EmitDefaultValue=false)]
        public List<MasterClientFullHistoricalValueString> ShortNames { get; set; }

        /// <summary>
        /// A combination of the company name and legal form
        /// </summary>
        /// <value>A combination of the company name and legal form</value>
        [DataMember(Name="surrogate_name", EmitDefaultValue=false)]
        public string SurrogateName { get; set; }

        /// <summary>
        /// Timestamp data was last updated
        /// </summary>
        /// <value>Timestamp data was last updated</value>
        [DataMember(Name="timestamp", EmitDefaultValue=false)]
        public DateTime? Timestamp { get; set; }


        /// <summary>
        /// The addressee’s current name
        /// </summary>
        /// <value>The addressee’s current name</value>
        [DataMember(Name="current_company_name", EmitDefaultValue=false)]
        public string CurrentCompanyName { get; set; }

        /// <summary>
        /// The addressee’s company name
        /// </summary>
        /// <value>The addressee’s company name</value>
        [DataMember(Name="company_names", EmitDefaultValue=false)]
        public List<MasterClientFullHistoricalValueString> CompanyNames { get; set; }

        /// <summary>
        /// Date on which the addressee was founded
        /// </summary>
        /// <value>Date on which the addressee was founded</value>
        [DataMember(Name="date_of_foundation", EmitDefaultValue=false)]
        public DateTime? DateOfFoundation { get; set; }


        /// <summary>
        /// The addressee’s legal forms
        /// </summary>
        /// <value>The addressee’s legal forms</value>
        [DataMember(Name="legal_form_ids", EmitDefaultValue=false)]
        public List<MasterClientFullHistoricalValueString> LegalFormIds { get; set; }

        /// <summary>
        /// Date on which the addressee was born
        /// </summary>
        /// <value>Date on which the addressee was born</value>
        [DataMember(Name="date_of_birth", EmitDefaultValue=false)]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// The natural person’s ETIN
        /// </summary>
        /// <value>The natural person’s ETIN</value>
        [DataMember(Name="etin", EmitDefaultValue=false)]
        public string Etin { get; set; }

        /// <summary>
        /// Addressee's first name
        /// </summary>
        /// <value>Addressee's first name</value>
        [DataMember(Name="firstname", EmitDefaultValue=false)]
        public string Firstname { get; set; }


        /// <summary>
        /// Shows Addressee's Politically Exposed Person (PEP) Status
        /// </summary>
        /// <value>Shows Addressee's Politically Exposed Person (PEP) Status</value>
        [DataMember(Name="politically_exposed_person", EmitDefaultValue=false)]
        public bool? PoliticallyExposedPerson { get; set; }


        /// <summary>
        /// The addressee's current surname
        /// </summary>
        /// <value>The addressee's current surname</value>
        [DataMember(Name="current_surname", EmitDefaultValue=false)]
        public string CurrentSurname { get; set; }

        /// <summary>
        /// The addressee’s last names
        /// </summary>
        /// <value>The addressee’s last names</value>
        [DataMember(Name="surnames", EmitDefaultValue=false)]
        public List<MasterClientFullHistoricalValueString> Surnames { get; set; }

        /// <summary>
        /// The addressee’s tax identification number (Steuer-ID)
        /// </summary>
        /// <value>The addressee’s tax identification number (Steuer-ID)</value>
        [DataMember(Name="tax_identification_number", EmitDefaultValue=false)]
        public string TaxIdentificationNumber { get; set; }

        /// <summary>
        /// Gets or Sets Detail
        /// </summary>
        [DataMember(Name="detail", EmitDefaultValue=false)]
        public MasterClientFullAddresseeDetail Detail { get; set; }

        /// <summary>
        /// Gets or Sets Addresses
        /// </summary>
        [DataMember(Name="addresses", EmitDefaultValue=false)]
        public List<MasterClientFullAddress> Addresses { get; set; }

        /// <summary>
        /// Gets or Sets Communications
        /// </summary>
        [DataMember(Name="communications", EmitDefaultValue=false)]
        public List<MasterClientFullCommunication> Communications { get; set; }

        /// <summary>
        /// The bank accounts’ metadata
        /// </summary>
        /// <value>The bank accounts’ metadata</value>
        [DataMember(Name="bank_accounts", EmitDefaultValue=false)]
        public List<MasterClientFullBankAccount> BankAccounts { get; set; }

        /// <summary>
        /// The addressee's assigned tax offices
        /// </summary>
        /// <value>The addressee's assigned tax offices</value>
        [DataMember(Name="tax_offices", EmitDefaultValue=false)]
        public List<MasterClientFullTaxOffice> TaxOffices { get; set; }

        /// <summary>
        /// Gets or Sets Children
        /// </summary>
        [DataMember(Name="children", EmitDefaultValue=false)]
        public List<MasterClientFullAddresseeChild> Children { get; set; }

        /// <summary>
        /// The addressee’s contact persons
        /// </summary>
        /// <value>The addressee’s contact persons</value>
        [DataMember(Name="contact_persons", EmitDefaultValue=false)]
        public List<MasterClientFullAddresseeContactPerson> ContactPersons { get; set; }

        /// <summary>
        /// The addressee’s legal representatives of the company
        /// </summary>
        /// <value>The addressee’s legal representatives of the company</value>
        [DataMember(Name="legal_representatives_of_company", EmitDefaultValue=false)]
        public List<MasterClientFullAddresseeLegalRepresentativeOfCompany> LegalRepresentativesOfCompany { get; set; }

        /// <summary>
        /// The addressee’s legal representatives of the natural person
        /// </summary>
        /// <value>The addressee’s legal representatives of the natural person</value>
        [DataMember(Name="legal_representatives_of_natural_person", EmitDefaultValue=false)]
        public List<MasterClientFullAddresseeLegalRepresentativeOfNaturalPerson> LegalRepresentativesOfNaturalPerson { get; set; }

        /// <summary>
        /// The addressee’s ultimate beneficial owners
        /// </summary>
        /// <value>The addressee’s ultimate beneficial owners</value>
        [DataMember(Name="ultimate_beneficial_owners", EmitDefaultValue=false)]
        public List<MasterClientFullAddresseeUltimateBeneficialOwner> UltimateBeneficialOwners { get; set; }

        /// <summary>
        /// Gets or Sets Proprietor
        /// </summary>
        [DataMember(Name="proprietor", EmitDefaultValue=false)]
        public MasterClientFullAddresseeProprietor Proprietor { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This is a readable dump for logs and debugging, not a stable format. Nothing parses
            // it back.
            var sb = new StringBuilder();
            sb.Append("class MasterClientFullAddressee {\n");
            // A null Id or other null nullable value appends nothing, so the line ends right after
            // the label.
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  EuVatIdCountryCode: ").Append(EuVatIdCountryCode).Append("\n");
            sb.Append("  EuVatIdNumber: ").Append(EuVatIdNumber).Append("\n");
            sb.Append("  EconomicIdentificationNumber: ").Append(EconomicIdentificationNumber).Append("\n");
            sb.Append("  EconomicIdentificationNumberDifferentiator: ").Append(EconomicIdentificationNumberDifferentiator).Append("\n");
            sb.Append("  CurrentShortName: ").Append(CurrentShortName).Append("\n");
            // For a List, Append writes the list's type name, not its elements. The element values
            // do not appear in this output.
            sb.Append("  ShortNames: ").Append(ShortNames).Append("\n");
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  SurrogateName: ").Append(SurrogateName).Append("\n");
            // Dates are formatted with the current culture, so this text differs between machines.
            sb.Append("  Timestamp: ").Append(Timestamp).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  CurrentCompanyName: ").Append(CurrentCompanyName).Append("\n");
            sb.Append("  CompanyNames: ").Append(CompanyNames).Append("\n");
            sb.Append("  DateOfFoundation: ").Append(DateOfFoundation).Append("\n");
            sb.Append("  CurrentLegalFormId: ").Append(CurrentLegalFormId).Append("\n");
            sb.Append("  LegalFormIds: ").Append(LegalFormIds).Append("\n");
            sb.Append("  DateOfBirth: ").Append(DateOfBirth).Append("\n");
            sb.Append("  Etin: ").Append(Etin).Append("\n");
            sb.Append("  Firstname: ").Append(Firstname).Append("\n");
            sb.Append("  PoliticallyExposedPerson: ").Append(PoliticallyExposedPerson).Append("\n");
            sb.Append("  Sex: ").Append(Sex).Append("\n");
            sb.Append("  CurrentSurname: ").Append(CurrentSurname).Append("\n");
            sb.Append("  Surnames: ").Append(Surnames).Append("\n");
            sb.Append("  TaxIdentificationNumber: ").Append(TaxIdentificationNumber).Append("\n");
            // Nested objects print through their own ToString. Their line breaks are inserted here
            // without extra indentation.
            sb.Append("  Detail: ").Append(Detail).Append("\n");
            sb.Append("  Addresses: ").Append(Addresses).Append("\n");
            sb.Append("  Communications: ").Append(Communications).Append("\n");
            sb.Append("  BankAccounts: ").Append(BankAccounts).Append("\n");
            sb.Append("  TaxOffices: ").Append(TaxOffices).Append("\n");
            sb.Append("  Children: ").Append(Children).Append("\n");
            sb.Append("  ContactPersons: ").Append(ContactPersons).Append("\n");
            sb.Append("  LegalRepresentativesOfCompany: ").Append(LegalRepresentativesOfCompany).Append("\n");
            sb.Append("  LegalRepresentativesOfNaturalPerson: ").Append(LegalRepresentativesOfNaturalPerson).Append("\n");
            sb.Append("  UltimateBeneficialOwners: ").Append(UltimateBeneficialOwners).Append("\n");
            sb.Append("  Proprietor: ").Append(Proprietor).Append("\n");
            // Every line, including this last one, ends with "\n" regardless of the platform's
            // newline.
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // This uses Newtonsoft with indented output. The DataContract and DataMember
            // attributes decide which properties appear and under which snake_case names. Members
            // left at their default are omitted because EmitDefaultValue=false, which includes a
            // Type of 0. The method is virtual, so a derived model can change how it serializes.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Arguments of any other type become null through the cast, so they compare unequal
            // rather than throwing.
            return this.Equals(input as MasterClientFullAddressee);
        }

        /// <summary>
        /// Returns true if MasterClientFullAddressee instances are equal
        /// </summary>
        /// <param name="input">Instance of MasterClientFullAddressee to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MasterClientFullAddressee input)
        {
            // A null input is unequal. Two references to the same instance are still compared
            // field by field, with no early shortcut.
            if (input == null)
                return false;

            // A field matches when both sides are null or when the values compare equal. Strings
            // compare ordinally and case-sensitively. Nullable dates compare by ticks only, so two
            // equal instants with a different DateTime.Kind still count as equal.
            return 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.EuVatIdCountryCode == input.EuVatIdCountryCode ||
                    (this.EuVatIdCountryCode != null &&
                    this.EuVatIdCountryCode.Equals(input.EuVatIdCountryCode))
                ) && 
                (
                    this.EuVatIdNumber == input.EuVatIdNumber ||
                    (this.EuVatIdNumber != null &&
                    this.EuVatIdNumber.Equals(input.EuVatIdNumber))
                ) && 
                (
                    this.EconomicIdentificationNumber == input.EconomicIdentificationNumber ||
                    (this.EconomicIdentificationNumber != null &&
                    this.EconomicIdentificationNumber.Equals(input.EconomicIdentificationNumber))
                ) && 
                (
                    this.EconomicIdentificationNumberDifferentiator == input.EconomicIdentificationNumberDifferentiator ||
                    (this.EconomicIdentificationNumberDifferentiator != null &&
                    this.EconomicIdentificationNumberDifferentiator.Equals(input.EconomicIdentificationNumberDifferentiator))
                ) && 
                (
                    this.CurrentShortName == input.CurrentShortName ||
                    (this.CurrentShortName != null &&
                    this.CurrentShortName.Equals(input.CurrentShortName))
                ) && 
                (
                    this.ShortNames == input.ShortNames ||
                    this.ShortNames != null &&
                    input.ShortNames != null &&
                    this.ShortNames.SequenceEqual(input.ShortNames)
                ) && 
                (
                    this.Status == input.Status ||
                    (this.Status != null &&
                    this.Status.Equals(input.Status))
                ) && 
                (
                    this.SurrogateName == input.SurrogateName ||
                    (this.SurrogateName != null &&
                    this.SurrogateName.Equals(input.SurrogateName))
                ) && 
                (
                    this.Timestamp == input.Timestamp ||
                    (this.Timestamp != null &&
                    this.Timestamp.Equals(input.Timestamp))
                ) && 
                (
                    this.Type == input.Type ||
                    (this.Type.Equals(input.Type))
                ) && 
                (
                    this.CurrentCompanyName == input.CurrentCompanyName ||
                    (this.CurrentCompanyName != null &&
                    this.CurrentCompanyName.Equals(input.CurrentCompanyName))
                ) && 
                (
                    this.CompanyNames == input.CompanyNames ||
                    this.CompanyNames != null &&
                    input.CompanyNames != null &&
                    this.CompanyNames.SequenceEqual(input.CompanyNames)
                ) && 
                (
                    this.DateOfFoundation == input.DateOfFoundation ||
                    (this.DateOfFoundation != null &&
                    this.DateOfFoundation.Equals(input.DateOfFoundation))
                ) && 
                (
                    this.CurrentLegalFormId == input.CurrentLegalFormId ||
                    (this.CurrentLegalFormId != null &&
                    this.CurrentLegalFormId.Equals(input.CurrentLegalFormId))
                ) && 
                (
                    this.LegalFormIds == input.LegalFormIds ||
                    this.LegalFormIds != null &&
                    input.LegalFormIds != null &&
                    this.LegalFormIds.SequenceEqual(input.LegalFormIds)
                ) && 
                (
                    this.DateOfBirth == input.DateOfBirth ||
                    (this.DateOfBirth != null &&
                    this.DateOfBirth.Equals(input.DateOfBirth))
                ) && 
                (
                    this.Etin == input.Etin ||
                    (this.Etin != null &&
                    this.Etin.Equals(input.Etin))
                ) && 
                (
                    this.Firstname == input.Firstname ||
                    (this.Firstname != null &&
                    this.Firstname.Equals(input.Firstname))
                ) && 
                (
                    this.PoliticallyExposedPerson == input.PoliticallyExposedPerson ||
                    (this.PoliticallyExposedPerson != null &&
                    this.PoliticallyExposedPerson.Equals(input.PoliticallyExposedPerson))
                ) && 
                (
                    this.Sex == input.Sex ||
                    (this.Sex != null &&
                    this.Sex.Equals(input.Sex))
                ) && 
                (
                    this.CurrentSurname == input.CurrentSurname ||
                    (this.CurrentSurname != null &&
                    this.CurrentSurname.Equals(input.CurrentSurname))
                ) && 
                (
                    this.Surnames == input.Surnames ||
                    this.Surnames != null &&
                    input.Surnames != null &&
                    this.Surnames.SequenceEqual(input.Surnames)
                ) && 
                (
                    this.TaxIdentificationNumber == input.TaxIdentificationNumber ||
                    (this.TaxIdentificationNumber != null &&
                    this.TaxIdentificationNumber.Equals(input.TaxIdentificationNumber))
                ) && 
                (
                    this.Detail == input.Detail ||
                    (this.Detail != null &&
                    this.Detail.Equals(input.Detail))
                ) && 
                (
                    this.Addresses == input.Addresses ||
                    this.Addresses != null &&
                    input.Addresses != null &&
                    this.Addresses.SequenceEqual(input.Addresses)
                ) && 
                (
                    this.Communications == input.Communications ||
                    this.Communications != null &&
                    input.Communications != null &&
                    this.Communications.SequenceEqual(input.Communications)
                ) && 
                (
                    this.BankAccounts == input.BankAccounts ||
                    this.BankAccounts != null &&
                    input.BankAccounts != null &&
                    this.BankAccounts.SequenceEqual(input.BankAccounts)
                ) && 
                (
                    this.TaxOffices == input.TaxOffices ||
                    this.TaxOffices != null &&
                    input.TaxOffices != null &&
                    this.TaxOffices.SequenceEqual(input.TaxOffices)
                ) && 
                (
                    this.Children == input.Children ||
                    this.Children != null &&
                    input.Children != null &&
                    this.Children.SequenceEqual(input.Children)
                ) && 
                (
                    this.ContactPersons == input.ContactPersons ||
                    this.ContactPersons != null &&
                    input.ContactPersons != null &&
                    this.ContactPersons.SequenceEqual(input.ContactPersons)
                ) && 
                (
                    this.LegalRepresentativesOfCompany == input.LegalRepresentativesOfCompany ||
                    this.LegalRepresentativesOfCompany != null &&
                    input.LegalRepresentativesOfCompany != null &&
                    this.LegalRepresentativesOfCompany.SequenceEqual(input.LegalRepresentativesOfCompany)
                ) && 
                (
                    this.LegalRepresentativesOfNaturalPerson == input.LegalRepresentativesOfNaturalPerson ||
                    this.LegalRepresentativesOfNaturalPerson != null &&
                    input.LegalRepresentativesOfNaturalPerson != null &&
                    this.LegalRepresentativesOfNaturalPerson.SequenceEqual(input.LegalRepresentativesOfNaturalPerson)
                ) && 
                (
                    this.UltimateBeneficialOwners == input.UltimateBeneficialOwners ||
                    this.UltimateBeneficialOwners != null &&
                    input.UltimateBeneficialOwners != null &&
                    this.UltimateBeneficialOwners.SequenceEqual(input.UltimateBeneficialOwners)
                ) && 
                (
                    this.Proprietor == input.Proprietor ||
                    (this.Proprietor != null &&
                    this.Proprietor.Equals(input.Proprietor))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Arithmetic wraps instead of throwing when the running hash leaves the int range, so
            // large field hashes can never make GetHashCode fail, whatever the build's
            // overflow-checking setting.
            unchecked // Overflow is fine, just wrap
            {
                // Start value 41 and multiplier 59. A null field is skipped, not mixed in as zero.
                // Example: with Id null and only EuVatIdCountryCode set to a string whose hash is
                // h, the result is 41 * 59 + h = 2419 + h before later fields are folded in.
                int hashCode = 41;
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.EuVatIdCountryCode != null)
                    hashCode = hashCode * 59 + this.EuVatIdCountryCode.GetHashCode();
                if (this.EuVatIdNumber != null)
                    hashCode = hashCode * 59 + this.EuVatIdNumber.GetHashCode();
                if (this.EconomicIdentificationNumber != null)
                    hashCode = hashCode * 59 + this.EconomicIdentificationNumber.GetHashCode();
                if (this.EconomicIdentificationNumberDifferentiator != null)
                    hashCode = hashCode * 59 + this.EconomicIdentificationNumberDifferentiator.GetHashCode();
                if (this.CurrentShortName != null)
                    hashCode = hashCode * 59 + this.CurrentShortName.GetHashCode();
                // Lists are hashed by their elements, as Equals compares them.
                if (this.ShortNames != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.ShortNames);
                if (this.Status != null)
                    hashCode = hashCode * 59 + this.Status.GetHashCode();
                if (this.SurrogateName != null)
                    hashCode = hashCode * 59 + this.SurrogateName.GetHashCode();
                if (this.Timestamp != null)
                    hashCode = hashCode * 59 + this.Timestamp.GetHashCode();
                    // Type is a non-nullable enum, so it is always mixed in, unlike the guarded
                    // fields around it. The indentation does not mean it belongs to the if above.
                    hashCode = hashCode * 59 + this.Type.GetHashCode();
                if (this.CurrentCompanyName != null)
                    hashCode = hashCode * 59 + this.CurrentCompanyName.GetHashCode();
                if (this.CompanyNames != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.CompanyNames);
                if (this.DateOfFoundation != null)
                    hashCode = hashCode * 59 + this.DateOfFoundation.GetHashCode();
                if (this.CurrentLegalFormId != null)
                    hashCode = hashCode * 59 + this.CurrentLegalFormId.GetHashCode();
                if (this.LegalFormIds != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.LegalFormIds);
                if (this.DateOfBirth != null)
                    hashCode = hashCode * 59 + this.DateOfBirth.GetHashCode();
                if (this.Etin != null)
                    hashCode = hashCode * 59 + this.Etin.GetHashCode();
                if (this.Firstname != null)
                    hashCode = hashCode * 59 + this.Firstname.GetHashCode();
                if (this.PoliticallyExposedPerson != null)
                    hashCode = hashCode * 59 + this.PoliticallyExposedPerson.GetHashCode();
                if (this.Sex != null)
                    hashCode = hashCode * 59 + this.Sex.GetHashCode();
                if (this.CurrentSurname != null)
                    hashCode = hashCode * 59 + this.CurrentSurname.GetHashCode();
                if (this.Surnames != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.Surnames);
                if (this.TaxIdentificationNumber != null)
                    hashCode = hashCode * 59 + this.TaxIdentificationNumber.GetHashCode();
                if (this.Detail != null)
                    hashCode = hashCode * 59 + this.Detail.GetHashCode();
                if (this.Addresses != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.Addresses);
                if (this.Communications != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.Communications);
                if (this.BankAccounts != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.BankAccounts);
                if (this.TaxOffices != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.TaxOffices);
                if (this.Children != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.Children);
                if (this.ContactPersons != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.ContactPersons);
                if (this.LegalRepresentativesOfCompany != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.LegalRepresentativesOfCompany);
                if (this.LegalRepresentativesOfNaturalPerson != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.LegalRepresentativesOfNaturalPerson);
                if (this.UltimateBeneficialOwners != null)
                    hashCode = hashCode * 59 + MasterClientFullContainer.ListHashCode(this.UltimateBeneficialOwners);
                if (this.Proprietor != null)
                    hashCode = hashCode * 59 + this.Proprietor.GetHashCode();
                // Field order matters. Reordering these steps changes every hash value, though not
                // which instances are equal.
                return hashCode;
            }
        }
    }

}
