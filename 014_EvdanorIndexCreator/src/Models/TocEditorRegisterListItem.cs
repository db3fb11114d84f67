/*
 * Bindable WPF item for one register entry in the table-of-contents editor. Setting Text or Desc
 * stores the value, raises PropertyChanged and then recomputes the register size through
 * Utils.FitTextSize, the character count, the "Verbleibende Zeichen" label and the warning
 * visibility. Every other settable property is a backing field that raises PropertyChanged under
 * its own name, so XAML bindings refresh. Text, Desc and Position are marked XmlIgnore. The four
 * commands are not assigned here and stay null until set from outside.
 */
using Evdanor.IndexCreator.Components;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Evdanor.IndexCreator.Models
{
    [Serializable]
    public class TocEditorRegisterListItem : INotifyPropertyChanged
    {
        #region private vars
        private string _text;
        private string _desc;
        private int _pos;
        private List<int> _poslist = new List<int>();
        private Visibility _warningText = Visibility.Hidden;
        private Visibility _warningDesc = Visibility.Hidden;
        /// <summary>
        /// Unlike the warnings, which start Hidden, these two have no initializer and default to
        /// Visibility.Visible, the enum's zero value.
        /// </summary>
        private Visibility _lastButtonBox;
        private Visibility _lastButton;
        private int _characterCountText;
        private int _characterCountDesc;
        private string _charsleftText;
        private string _charsleftDesc;

        private int _regTextSize;
        private int _regDescSize;

        private bool _listItemTextEdit;
        private bool _listItemDescEdit;
        private SolidColorBrush _brushesText;
        private SolidColorBrush _brushesDesc;
        private Cursor _cursorText;
        private Cursor _cursorDesc;
        #endregion
        #region Properties
        /// <summary>
        /// Passed as the width argument to Utils.FitTextSize for both Text and Desc, and exposed
        /// through MaxWidth.
        /// </summary>
        private const int MAXWIDTH = 140;

        /// <summary>
        /// TEXTSIZE and DESCSIZE are the size arguments given to Utils.FitTextSize for Text and
        /// Desc; its integer result is what RegTextSize and RegDescSize expose.
        /// </summary>
        private const int TEXTSIZE = 20;
        private const int DESCSIZE = 16;
        /// <summary>
        /// Remaining characters are computed as 85 minus the length. Nothing clamps this value, so
        /// a longer entry shows a negative count.
        /// </summary>
        private const int MAXLENGTH = 85;


        [System.Xml.Serialization.XmlIgnore]
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                // The notification fires before the bullet is prepended and no second one follows,
                // so a handler that reads Text during this event sees the value without the
                // prefix.
                this.OnPropertyChanged("Text");

                // A null value throws here. For example, "Intro" becomes "• Intro", while "•Intro"
                // is kept as it is, without an added space.
                if (!_text.StartsWith("•"))
                    _text = "• " + _text;
                
                // Schriftgröße
                Utils.FitTextSize(Text, TEXTSIZE, MaxWidth, out int r, out float fsize);
                RegTextSize = r;

                // zeichenzähler
                CharacterCountText = _text.Length;
                // The count includes the prefix: "• Intro" counts 7, which gives "Verbleibende
                // Zeichen: 78".
                CharsLeftText = "Verbleibende Zeichen: " + (MaxLength - CharacterCountText).ToString();
                // The warning shows once 5 or fewer characters remain, which means at a length of
                // 80 or more.
                if (MaxLength - CharacterCountText <= 5)
                    WarningText = Visibility.Visible;
                else
                    WarningText = Visibility.Hidden;
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public string Desc
        {
            get { return _desc; }
            set
            {
                // Desc gets no bullet prefix, and a null value throws at _desc.Length at the
                // latest.
                _desc = value;
                this.OnPropertyChanged("Desc");

                // Schriftgröße
                Utils.FitTextSize(Desc, DESCSIZE, MaxWidth, out int r, out float fsize);
                RegDescSize = r;

                // zeichenzähler
                CharacterCountDesc = _desc.Length;
                CharsLeftDesc = "Verbleibende Zeichen: " + (MaxLength - CharacterCountDesc).ToString();
                if (MaxLength - CharacterCountDesc <= 5)
                    WarningDesc = Visibility.Visible;
                else
                    WarningDesc = Visibility.Hidden;
            }
        }


        /// <summary>
        /// Only stored, without raising PropertyChanged, so bindings do not see later changes.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Position
        {
            get { return _pos; }
            set
            {
                _pos = value;
            }
        }

        public Visibility WarningText
        {
            get { return _warningText; }
            set
            {
                _warningText = value;
                this.OnPropertyChanged("WarningText");
            }
        }

        public Visibility WarningDesc
        {
            get { return _warningDesc; }
            set
            {
                _warningDesc = value;
                this.OnPropertyChanged("WarningDesc");
            }
        }

        public Visibility LastButtonBox
        {
            get { return _lastButtonBox; }
            set { _lastButtonBox = value; OnPropertyChanged("LastButtonBox"); }
        }

        public Visibility LastButton
        {
            get { return _lastButton; }
            set { _lastButton = value; OnPropertyChanged("LastButton"); }
        }

        public int CharacterCountText
        {
            get { return _characterCountText; }
            set { _characterCountText = value; this.OnPropertyChanged("CharacterCountText"); }
        }

        public int CharacterCountDesc
        {
            get
            {
                // Reports 0 whenever Desc is null or empty, whatever the stored field holds, so it
                // also reads 0 before Desc has ever been set.
                if (string.IsNullOrEmpty(Desc))
                    return 0;
                else
                    return _characterCountDesc;
            }
            set { _characterCountDesc = value; this.OnPropertyChanged("CharacterCountDesc"); }
        }

        public string CharsLeftText
        {
            get { return _charsleftText; }
            set { _charsleftText = value; this.OnPropertyChanged("CharsLeftText"); }
        }

        public string CharsLeftDesc
        {
            get { return _charsleftDesc; }
            set { _charsleftDesc = value; this.OnPropertyChanged("CharsLeftDesc"); }
        }


        public int RegTextSize
        {
            get { return _regTextSize; }
            set { _regTextSize = value; this.OnPropertyChanged("RegTextSize"); }
        }

        public int RegDescSize
        {
            get { return _regDescSize; }
            set { _regDescSize = value; this.OnPropertyChanged("RegDescSize"); }
        }


        public bool ListItemTextEdit
        {
            get { return _listItemTextEdit; }
            set
            {
                _listItemTextEdit = value;
                this.OnPropertyChanged("ListItemTextEdit");
            }
        }

        public bool ListItemDescEdit
        {
            get { return _listItemDescEdit; }
            set
            {
                _listItemDescEdit = value;
                this.OnPropertyChanged("ListItemDescEdit");
            }
        }

        public SolidColorBrush BrushesText
        {
            get { return _brushesText; }
            set { _brushesText = value; this.OnPropertyChanged("BrushesText"); }
        }

        public SolidColorBrush BrushesDesc
        {
            get { return _brushesDesc; }
            set { _brushesDesc = value; this.OnPropertyChanged("BrushesDesc"); }
        }

        public Cursor CursorText
        {
            get { return _cursorText; }
            set { _cursorText = value; this.OnPropertyChanged("CursorText"); }
        }

        public Cursor CursorDesc
        {
            get { return _cursorDesc; }
            set { _cursorDesc = value; this.OnPropertyChanged("CursorDesc"); }
        }

        /// <summary>
        /// MaxWidth and MaxLength are read-only, so bindings can reach the constants.
        /// </summary>
        public int MaxWidth
        {
            get { return MAXWIDTH; }
        }

        public int MaxLength
        {
            get { return MAXLENGTH; }
        }

        #endregion

        #region Commands

        public ICommand AddMarkupTextTopCommand { get; set; }
        public ICommand AddMarkupTextBottomCommand { get; set; }
        public ICommand RemoveMarkupTextCommand { get; set; }
        public ICommand TextChangedReloadPdfPreviewCommand { get; set; }

        #endregion


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Changes in Variable will be updated to all other parts which uses this variable
        /// </summary>
        /// <param name="propertyName"></param>
        [Evdanor.Models.Annotations.NotifyPropertyChangedInvocator]
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers this does nothing. The setters pass explicit names, so the
            // CallerMemberName default applies only to calls made without an argument.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
