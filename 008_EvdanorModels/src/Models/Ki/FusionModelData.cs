/*
 * Groups the image and text parts of a fusion model with its version, a customer ident and the two
 * weights FusionI and FusionJ.
 */
namespace Evdanor.Models.Models.Ki
{
    public class FusionModelData
    {
        public string? FusionModelVersion { get; set; }
        public ModelData ImageModel { get; set; }
        public ModelData TextModel { get; set; }
        public string? FusionModelCustomerIdent { get; set; }
        public FusionModelData()
        {
            ImageModel = new ModelData("0.0.0.0", ModelType.FusionImage);
            TextModel = new ModelData("0.0.0.0", ModelType.FusionText);
        }
        [Newtonsoft.Json.JsonProperty("FusionI")]
        public float? FusionI { get; set; }

        [Newtonsoft.Json.JsonProperty("FusionJ")]
        public float? FusionJ { get; set; }
    }
}
