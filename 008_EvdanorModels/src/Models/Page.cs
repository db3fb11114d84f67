/*
 * Mutable page record that combines position (Index, Number, PageSide), the image Location, output
 * intent, blank and rescan flags, OCR text and per-page classification values. Only Location
 * raises PropertyChanged; every other property changes without notifying a bound view.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.ImageProcessing;
using Evdanor.Models.Interfaces.Page;

namespace Evdanor.Models.Models
{
    public class Page : IPage, INotifyPropertyChanged
    {
        private Uri _location;
        public int Index { get; set; }
        public Uri Location
        {
            get => _location;
            set
            {
                _location = value;
                // CallerMemberName fills in "Location", so the event names this property without a
                // string literal.
                OnPropertyChanged();
            }
        }
        public bool IsBlankOrDeleted { get; set; }

        public bool IsRescanned { get; set; }

        public float BlankPageValue { get; set; }

        public string KiClassificationTypeValue { get; set; }
        public double KiClassificationProbabilityValue { get; set; }

        public float KiPredictValue { get; set; }

        public string PageOcrText { get; set; }
        public ClassificationThreshold Classification { get; set; }
        public int Number { get; set; }
        public PageSide PageSide { set; get; }

        public GdPictureOutputIntent OutputIntent { set; get; }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual, so a subclass can raise or intercept notifications; with no
        /// subscribers nothing is invoked.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
