/*
 * Holds one tax office record of a master client as a mutable model whose snake_case wire names
 * come from DataMember attributes. Every property is nullable and the constructor simply copies
 * its optional arguments, so any subset may be set. Equals and GetHashCode both walk the same
 * thirteen properties, which keeps them consistent: instances with equal values in all of them
 * compare equal and hash alike. ToString gives a readable multi-line dump and ToJson an indented
 * JSON text, both built from the property values at the time of the call.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients
{
    /// <summary>
    /// Gets or Sets MasterClientFullTaxOffice
    /// </summary>
    [DataContract]
    internal class MasterClientFullTaxOffice : IEquatable<MasterClientFullTaxOffice>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MasterClientFullTaxOffice" /> class.
        /// </summary>
        /// <param name="id">id.</param>
        /// <param name="countryCode">countryCode.</param>
        /// <param name="note">note.</param>
        /// <param name="taxNumber">taxNumber.</param>
        /// <param name="taxNumberStandardized">taxNumberStandardized.</param>
        /// <param name="taxOfficeName">taxOfficeName.</param>
        /// <param name="taxOfficeNumber">taxOfficeNumber.</param>
        /// <param name="validFrom">validFrom.</param>
        /// <param name="validTo">validTo.</param>
        /// <param name="currentlyValid">currentlyValid.</param>
        /// <param name="isCompetentForOperationalIncomeTax">isCompetentForOperationalIncomeTax.</param>
        /// <param name="isCompetentForTurnoverTax">isCompetentForTurnoverTax.</param>
        /// <param name="isCompetentForWageTax">isCompetentForWageTax.</param>
        public MasterClientFullTaxOffice(Guid? id = default(Guid?), string countryCode = default(string), string note = default(string), string taxNumber = default(string), string taxNumberStandardized = default(string), string taxOfficeName = default(string), int? taxOfficeNumber = default(int?), DateTime? validFrom = default(DateTime?), DateTime? validTo = default(DateTime?), bool? currentlyValid = default(bool?), bool? isCompetentForOperationalIncomeTax = default(bool?), bool? isCompetentForTurnoverTax = default(bool?), bool? isCompetentForWageTax = default(bool?))
        {
            // Assigns each argument to its property without checks or conversion. Because every
            // parameter defaults to null, calling the constructor with no arguments yields an
            // instance whose thirteen properties are all null.
            this.Id = id;
            this.CountryCode = countryCode;
            this.Note = note;
            this.TaxNumber = taxNumber;
            // TaxNumber and TaxNumberStandardized are stored independently; nothing here derives
            // one from the other or checks that they agree.
            this.TaxNumberStandardized = taxNumberStandardized;
            this.TaxOfficeName = taxOfficeName;
            this.TaxOfficeNumber = taxOfficeNumber;
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            // CurrentlyValid is taken as passed and is not computed from ValidFrom and ValidTo, so
            // keeping these three consistent is up to the caller.
            this.CurrentlyValid = currentlyValid;
            this.IsCompetentForOperationalIncomeTax = isCompetentForOperationalIncomeTax;
            this.IsCompetentForTurnoverTax = isCompetentForTurnoverTax;
            this.IsCompetentForWageTax = isCompetentForWageTax;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        /// <summary>
        /// Gets or Sets CountryCode
        /// </summary>
        [DataMember(Name = "country_code", EmitDefaultValue = false)]
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or Sets Note
        /// </summary>
        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        /// <summary>
        /// Gets or Sets TaxNumber
        /// </summary>
        [DataMember(Name = "tax_number", EmitDefaultValue = false)]
        public string TaxNumber { get; set; }

        /// <summary>
        /// Gets or Sets TaxNumberStandardized
        /// </summary>
        [DataMember(Name = "tax_number_standardized", EmitDefaultValue = false)]
        public string TaxNumberStandardized { get; set; }

        /// <summary>
        /// Gets or Sets TaxOfficeName
        /// </summary>
        [DataMember(Name = "tax_office_name", EmitDefaultValue = false)]
        public string TaxOfficeName { get; set; }

        /// <summary>
        /// Gets or Sets TaxOfficeNumber
        /// </summary>
        [DataMember(Name = "tax_office_number", EmitDefaultValue = false)]
        public int? TaxOfficeNumber { get; set; }

        /// <summary>
        /// Gets or Sets ValidFrom
        /// </summary>
        [DataMember(Name = "valid_from", EmitDefaultValue = false)]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Gets or Sets ValidTo
        /// </summary>
        [DataMember(Name = "valid_to", EmitDefaultValue = false)]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Gets or Sets CurrentlyValid
        /// </summary>
        [DataMember(Name = "currently_valid", EmitDefaultValue = false)]
        public bool? CurrentlyValid { get; set; }

        /// <summary>
        /// Gets or Sets IsCompetentForOperationalIncomeTax
        /// </summary>
        [DataMember(Name = "is_competent_for_operational_income_tax", EmitDefaultValue = false)]
        public bool? IsCompetentForOperationalIncomeTax { get; set; }

        /// <summary>
        /// Gets or Sets IsCompetentForTurnoverTax
        /// </summary>
        [DataMember(Name = "is_competent_for_turnover_tax", EmitDefaultValue = false)]
        public bool? IsCompetentForTurnoverTax { get; set; }

        /// <summary>
        /// Gets or Sets IsCompetentForWageTax
        /// </summary>
        [DataMember(Name = "is_competent_for_wage_tax", EmitDefaultValue = false)]
        public bool? IsCompetentForWageTax { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds the text line by line. StringBuilder.Append with a null value appends
            // nothing, so an unset property prints as its label with nothing after it, for example
            // "  Note: " followed directly by the newline.
            StringBuilder sb = new StringBuilder();
            sb.Append("class MasterClientFullTaxOffice {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  CountryCode: ").Append(CountryCode).Append("\n");
            sb.Append("  Note: ").Append(Note).Append("\n");
            sb.Append("  TaxNumber: ").Append(TaxNumber).Append("\n");
            sb.Append("  TaxNumberStandardized: ").Append(TaxNumberStandardized).Append("\n");
            sb.Append("  TaxOfficeName: ").Append(TaxOfficeName).Append("\n");
            sb.Append("  TaxOfficeNumber: ").Append(TaxOfficeNumber).Append("\n");
            // Nullable dates and numbers become text through their ToString, so their format
            // follows the current culture of the thread.
            sb.Append("  ValidFrom: ").Append(ValidFrom).Append("\n");
            sb.Append("  ValidTo: ").Append(ValidTo).Append("\n");
            sb.Append("  CurrentlyValid: ").Append(CurrentlyValid).Append("\n");
            sb.Append("  IsCompetentForOperationalIncomeTax: ").Append(IsCompetentForOperationalIncomeTax).Append("\n");
            sb.Append("  IsCompetentForTurnoverTax: ").Append(IsCompetentForTurnoverTax).Append("\n");
            sb.Append("  IsCompetentForWageTax: ").Append(IsCompetentForWageTax).Append("\n");
            // Closes the block with a brace and a newline, so the result always ends in "}\n".
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET honours the DataContract and DataMember attributes: it writes the
            // snake_case names given there, and EmitDefaultValue = false makes it skip any member
            // still at its default, which for these nullable properties means null. Because the
            // method is virtual, a derived class can replace the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null, and any object that is not a MasterClientFullTaxOffice, into
            // null. The typed overload answers that with false, so comparing with a string or with
            // null does not throw.
            return this.Equals(input as MasterClientFullTaxOffice);
        }

        /// <summary>
        /// Returns true if MasterClientFullTaxOffice instances are equal
        /// </summary>
        /// <param name="input">Instance of MasterClientFullTaxOffice to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MasterClientFullTaxOffice input)
        {
            // Returns false before any member access, so a null argument is never equal and never
            // causes a NullReferenceException.
            if (input == null)
                return false;

            // Each property passes if == holds, which covers both sides null as well as equal
            // values, or if this side is non-null and Equals the other side; all thirteen must
            // pass. A null and an empty string differ, because null == "" is false and the second
            // clause needs a non-null left side. Strings compare ordinally and case-sensitively,
            // so "12/345" and "12/345 " differ. DateTime values compare by ticks alone, so equal
            // ticks with a different Kind still count as equal.
            return
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) &&
                (
                    this.CountryCode == input.CountryCode ||
                    (this.CountryCode != null &&
                    this.CountryCode.Equals(input.CountryCode))
                ) &&
                (
                    this.Note == input.Note ||
                    (this.Note != null &&
                    this.Note.Equals(input.Note))
                ) &&
                (
                    this.TaxNumber == input.TaxNumber ||
                    (this.TaxNumber != null &&
                    this.TaxNumber.Equals(input.TaxNumber))
                ) &&
                (
                    this.TaxNumberStandardized == input.TaxNumberStandardized ||
                    (this.TaxNumberStandardized != null &&
                    this.TaxNumberStandardized.Equals(input.TaxNumberStandardized))
                ) &&
                (
                    this.TaxOfficeName == input.TaxOfficeName ||
                    (this.TaxOfficeName != null &&
                    this.TaxOfficeName.Equals(input.TaxOfficeName))
                ) &&
                (
                    this.TaxOfficeNumber == input.TaxOfficeNumber ||
                    (this.TaxOfficeNumber != null &&
                    this.TaxOfficeNumber.Equals(input.TaxOfficeNumber))
                ) &&
                (
                    this.ValidFrom == input.ValidFrom ||
                    (this.ValidFrom != null &&
                    this.ValidFrom.Equals(input.ValidFrom))
                ) &&
                (
                    this.ValidTo == input.ValidTo ||
                    (this.ValidTo != null &&
                    this.ValidTo.Equals(input.ValidTo))
                ) &&
                (
                    this.CurrentlyValid == input.CurrentlyValid ||
                    (this.CurrentlyValid != null &&
                    this.CurrentlyValid.Equals(input.CurrentlyValid))
                ) &&
                (
                    this.IsCompetentForOperationalIncomeTax == input.IsCompetentForOperationalIncomeTax ||
                    (this.IsCompetentForOperationalIncomeTax != null &&
                    this.IsCompetentForOperationalIncomeTax.Equals(input.IsCompetentForOperationalIncomeTax))
                ) &&
                (
                    this.IsCompetentForTurnoverTax == input.IsCompetentForTurnoverTax ||
                    (this.IsCompetentForTurnoverTax != null &&
                    this.IsCompetentForTurnoverTax.Equals(input.IsCompetentForTurnoverTax))
                ) &&
                (
                    this.IsCompetentForWageTax == input.IsCompetentForWageTax ||
                    (this.IsCompetentForWageTax != null &&
                    this.IsCompetentForWageTax.Equals(input.IsCompetentForWageTax))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Starts from 41 and folds in each non-null property in declaration order as hash
                // = hash * 59 + property hash. With only Id set the result is 41 * 59 +
                // Id.GetHashCode(), that is 2419 plus the Guid's hash; with nothing set it stays
                // 41.
                int hashCode = 41;
                // Null properties are skipped rather than contributing a fixed value. An instance
                // with only Note = "x" and one with only TaxNumber = "x" therefore both hash to
                // 2419 + "x".GetHashCode(), while Equals still tells them apart.
                if (this.Id != null)
                    hashCode = (hashCode * 59) + this.Id.GetHashCode();
                // String hash codes in .NET Core and later are randomized per process, so this
                // value must not be stored or compared across runs.
                if (this.CountryCode != null)
                    hashCode = (hashCode * 59) + this.CountryCode.GetHashCode();
                if (this.Note != null)
                    hashCode = (hashCode * 59) + this.Note.GetHashCode();
                if (this.TaxNumber != null)
                    hashCode = (hashCode * 59) + this.TaxNumber.GetHashCode();
                if (this.TaxNumberStandardized != null)
                    hashCode = (hashCode * 59) + this.TaxNumberStandardized.GetHashCode();
                if (this.TaxOfficeName != null)
                    hashCode = (hashCode * 59) + this.TaxOfficeName.GetHashCode();
                if (this.TaxOfficeNumber != null)
                    hashCode = (hashCode * 59) + this.TaxOfficeNumber.GetHashCode();
                if (this.ValidFrom != null)
                    hashCode = (hashCode * 59) + this.ValidFrom.GetHashCode();
                if (this.ValidTo != null)
                    hashCode = (hashCode * 59) + this.ValidTo.GetHashCode();
                if (this.CurrentlyValid != null)
                    hashCode = (hashCode * 59) + this.CurrentlyValid.GetHashCode();
                if (this.IsCompetentForOperationalIncomeTax != null)
                    hashCode = (hashCode * 59) + this.IsCompetentForOperationalIncomeTax.GetHashCode();
                if (this.IsCompetentForTurnoverTax != null)
                    hashCode = (hashCode * 59) + this.IsCompetentForTurnoverTax.GetHashCode();
                if (this.IsCompetentForWageTax != null)
                    hashCode = (hashCode * 59) + this.IsCompetentForWageTax.GetHashCode();
                // The properties are mutable and feed the hash. Changing one after the instance
                // has gone into a HashSet or become a dictionary key leaves it filed under its old
                // hash, where lookups can no longer find it.
                return hashCode;
            }
        }

    }
}
