/*
 * Describes a licence feature identified by name, type and index. Activate supplies an expiration
 * date and an activation value, and every state property is read-only.
 */
using System;
using Evdanor.Models.Enums.License;

namespace Evdanor.Models.Interfaces
{
    public interface IEvdanorFeature
    {
        string FeatureName { get; }

        FeatureType FeatureType { get; }

        int FeatureIndex { get; }
        DateTime ExpirationDate { get; }
        bool IsExpired { get; }

        bool IsActivated { get; }

        void Activate(DateTime expirationDate, string activationValue);

        void Deactivate();
    }
}
