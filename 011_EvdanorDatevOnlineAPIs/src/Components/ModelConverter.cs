/*
 * Copies internal response and MyTax models into their public counterparts field by field,
 * returning new objects and leaving the inputs unchanged. Enum values pass between the two status
 * enums by member name, parsed case-insensitively, rather than by numeric value. The public
 * DocumentStatus conversion builds its error details through the private overload, which never
 * returns null.
 */
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;
using Evdanor.Datev.OnlineAPIs.Models.Public.Response;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using System;

namespace Evdanor.Datev.OnlineAPIs.Components
{
    internal static class ModelConverter
    {
        /// <summary>
        /// Only the status code changes type: the internal StatusCode is cast to int, so the public
        /// side carries its numeric value.
        /// </summary>
        public static Interfaces.Public.IDatevApiResponse ConvertToPublicResponse(Interfaces.Internal.IDatevApiResponse datevApiResponse)
        {
            return new Models.Public.Response.DatevApiResponse()
            {
                IsSuccessful = datevApiResponse.IsSuccessful,
                StatusCode = (int)datevApiResponse.StatusCode,
                Status = datevApiResponse.Status,
                Message = datevApiResponse.Message,
                ErrorMessage = datevApiResponse.ErrorMessage,
                Content = datevApiResponse.Content,
                RequestUri = datevApiResponse.RequestUri
            };
        }

        public static Helper.Interfaces.IApiResponse ConvertToPublicResponse(Helper.Interfaces.IApiResponse apiResponse)
        {
            return new Helper.Models.ApiResponse()
            {
                IsSuccessful = apiResponse.IsSuccessful,
                StatusCode = apiResponse.StatusCode,
                Status = apiResponse.Status,
                Message = apiResponse.Message,
                ErrorMessage = apiResponse.ErrorMessage,
                Content = apiResponse.Content,
                RequestUri = apiResponse.RequestUri
            };
        }

        /// <summary>
        /// Converts through the member name. If the public enum lacks that name, TryParse fails and
        /// the method returns InProgress instead of throwing.
        /// </summary>
        public static MyTaxDocumentStatus ConvertEnum(Models.Enums.MyTaxDocumentStatus myTaxDocumentStatus)
        {
            MyTaxDocumentStatus status;
            if (!Enum.TryParse(myTaxDocumentStatus.ToString(), true, out status))
            {
                return MyTaxDocumentStatus.InProgress;
            }
            return status;

        }
        /// <summary>
        /// A null input yields an empty public ErrorDetails, so DocumentStatus.ErrorDetails is
        /// never null after ConvertModel.
        /// </summary>
        private static ErrorDetails ConvertModel(Models.MyTax.ErrorDetails errorDetails)
        {
            if (errorDetails is null)
            {
                return new ErrorDetails();
            }
            return new Models.Public.Response.ErrorDetails()
            {
                Detail = errorDetails.Detail,
                Instance = errorDetails.Instance,
                Status = errorDetails.Status,
                Title = errorDetails.Title,
                Type = errorDetails.Type,
                RequestId = errorDetails.RequestId
            };
        }

        public static DocumentStatus ConvertModel(Models.MyTax.ApiDocumentStatus documentStatus)
        {
            var publicDocStatus = new DocumentStatus()
            {
                DocumentId = documentStatus.DocumentId,
                ErrorDetails = ConvertModel(documentStatus.ErrorDetails)
            };

            // The status text is parsed ignoring case, so any casing of a member name matches.
            // Unknown or null text leaves Status at the value DocumentStatus starts with.
            if (Enum.TryParse(documentStatus.Status, true, out MyTaxDocumentStatus status))
            {
                publicDocStatus.Status = status;
            }

            return publicDocStatus;
        }
    }
}
