/*
 * Holds classification results: a separation flag, image, text and combined probabilities, a
 * predicted value, a classification type with its probability, and two processing flags. Only
 * Classification, KiPredictValue, IsOsirisProcessed and IsRAProcessed raise PropertyChanged, so a
 * bound view refreshes for those four and not for the plain auto-properties.
 */
using Evdanor.Models.Annotations;
using Evdanor.Models.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evdanor.Models.Models
{
    public class KiInfo : INotifyPropertyChanged
    {
        private ClassificationThreshold _classification;
        private float _kiPredictValue;
        private bool _isOsirisProcessed;
        private bool _isRaProcessed;

        public ClassificationThreshold Classification
        {
            get => _classification;
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the new value
                // equals the old one, because no comparison is made first.
                _classification = value;
                OnPropertyChanged(nameof(Classification));
            }
        }
        public bool IsSeparationPage { get; set; }

        public float ImageProbability { get; set; }
        public float TextProbability { get; set; }
        public float ImageTextProbability { get; set; }
        public float KiPredictValue
        {
            get => _kiPredictValue;
            set
            {
                _kiPredictValue = value;
                OnPropertyChanged(nameof(KiPredictValue));
            }
        }

        public string ClassificationType { get; set; }
        public double ClassificationProbability { get; set; }
        public bool IsOsirisProcessed
        {
            get => _isOsirisProcessed;
            set
            {
                _isOsirisProcessed = value;
                OnPropertyChanged(nameof(IsOsirisProcessed));
            }
        }
        public bool IsRAProcessed
        {
            get => _isRaProcessed;
            set
            {
                _isRaProcessed = value;
                OnPropertyChanged(nameof(IsRAProcessed));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter here passes nameof explicitly, so CallerMemberName only supplies the name
        /// when the method is called with no argument; the null-conditional call does nothing when
        /// no handler is subscribed.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public override string ToString()
        {
            // IsOsirisProcessed and IsRAProcessed are not part of this text.
            return $"KiInfo - IsSeparationPage: {IsSeparationPage}, Classification: {Classification}, ImageProbability: {ImageProbability}, TextProbability: {TextProbability}, ImageTextProbability: {ImageTextProbability}, KiPredictValue: {KiPredictValue}, ClassificationType: {ClassificationType}, ClassificationProbability: {ClassificationProbability}";
        }
    }
}
