/*
 * Defines the parts of a filename pattern: a base element with Id, Value and Value2 that raises
 * change notifications, and one subclass per element kind. Each subclass constructor sets Id from
 * the concrete type name. Each subclass also fixes Type to one ElementType constant by overriding
 * its getter, so Type is left out of JSON and comes back from the concrete class. Id, Value and
 * Value2 are named JSON properties. Some subclasses add runtime values such as padding widths,
 * counters and user selections.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using Evdanor.Helper.Helpers;

namespace Evdanor.Helper.Models
{
    /// <summary>
    /// Bindable base class. The setters of Id, Value, Value2 and Type store the value and raise
    /// PropertyChanged with the property's name on every set, even when the value has not changed.
    /// </summary>
    public class FilenameElement : INotifyPropertyChanged
    {
        private string _id;
        private string _value;
        private string _value2;

        /// <summary>
        /// Written to JSON under this name. A deserialized Id replaces the one the subclass
        /// constructor set, because Newtonsoft assigns properties after it creates the object.
        /// </summary>
        [JsonProperty("Id")]
        public string Id { get { return _id; } set { _id = value; OnPropertyChanged(); } }
        /// <summary>
        /// For the padded number elements, this text is also read as the padding width.
        /// </summary>
        [JsonProperty("Value")]
        public virtual string Value { get { return _value; } set { _value = value; OnPropertyChanged(); } }
        [JsonProperty("Value2")]
        public virtual string Value2 { get { return _value2; } set { _value2 = value; OnPropertyChanged(); } }

        private FilenameGenerator.ElementType _type;
        /// <summary>
        /// Left out of JSON. On a subclass a set still stores _type and raises the event, but a
        /// read returns that subclass's constant.
        /// </summary>
        [JsonIgnore]
        public virtual FilenameGenerator.ElementType Type { get { return _type; } set { _type = value; OnPropertyChanged(); } }


        /// <summary>
        /// Drops the last seven characters of the runtime type name, which is the length of the
        /// Element suffix. WorkflowIdElement gives WorkflowId. GetType returns the concrete class
        /// even when called from a base constructor. A name shorter than seven characters would
        /// make Remove throw ArgumentOutOfRangeException.
        /// </summary>
        protected string GetElementName()
        {
            var result = this.GetType().Name;
            return result.Remove(result.Length - 7);
        }

        public override string ToString()
        {
            return $"FilenameElement -  Id: '{Id}', Value: '{Value}', Value2: '{Value2}', Type: '{Type}'";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling setter's property name. With no subscribers, the
        /// null-conditional call does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Uses the default equality comparer, and assigns and notifies only on a real change,
        /// returning whether it did. Unlike the setters above, setting the same value again raises
        /// no event.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }

    public class WorkflowIdElement : FilenameElement
    {
        public WorkflowIdElement()
        {
            this.Id = GetElementName();
        }
        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.WorkflowId;

        /// <summary>
        /// Reads Value as a width. Null or empty gives -1, and "4" gives 4. Text that fails to
        /// parse, such as "x", gives 0, because TryParse sets the out value to 0 and its result is
        /// ignored. So -1 means "not set" and 0 means "unreadable or zero".
        /// </summary>
        public int PaddingLength
        {
            get
            {
                if (string.IsNullOrEmpty(this.Value))
                {
                    return -1;
                }
                else
                {
                    int.TryParse(this.Value, out int value);
                    return value;
                }
            }
        }
    }
    public class WorkflowNameElement : FilenameElement
    {
        public WorkflowNameElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.WorkflowName;
    }
    public class FileNumberElement : FilenameElement
    {
        public FileNumberElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.FileNumber;

        /// <summary>
        /// Follows the same rule as WorkflowIdElement.PaddingLength: empty gives -1 and unparseable
        /// text gives 0.
        /// </summary>
        public int PaddingLength
        {
            get
            {
                if (string.IsNullOrEmpty(this.Value))
                {
                    return -1;
                }
                else
                {
                    int.TryParse(this.Value, out int value);
                    return value;
                }
            }
        }

        /// <summary>
        /// A runtime counter. Unlike the runtime fields of some other elements, it carries no
        /// JsonIgnore.
        /// </summary>
        public int FileNumber { get; set; }
    }
    public class PageNumberElement : FilenameElement
    {
        public PageNumberElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.PageNumber;
        /// <summary>
        /// Follows the same -1 / parsed / 0 rule as the other padding widths.
        /// </summary>
        public int PaddingLength
        {
            get
            {
                if (string.IsNullOrEmpty(this.Value))
                {
                    return -1;
                }
                else
                {
                    int.TryParse(this.Value, out int value);
                    return value;
                }
            }
        }

        public int PageNumber { get; set; }
    }
    public class UserShorthandElement : FilenameElement
    {
        public UserShorthandElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.UserShorthand;

    }
    public class UsernameElement : FilenameElement
    {
        public UsernameElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.Username;

    }
    public class ExtensionElement : FilenameElement
    {
        public ExtensionElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.Extension;
    }
    public class ExtensionDotElement : FilenameElement
    {
        public ExtensionDotElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.ExtensionDot;
    }

    public class GlueElement : FilenameElement
    {
        public GlueElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.Glue;
    }
    public class PaddingCharElement : FilenameElement
    {
        public PaddingCharElement()
        {
            this.Id = GetElementName();
        }
        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.PaddingChar;
        /// <summary>
        /// A runtime length, not read from or written to JSON.
        /// </summary>
        [JsonIgnore]
        public int Length { get; set; }
    }
    public class ReplaceElement : FilenameElement
    {
        public ReplaceElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.Replace;
    }
    public class DateElement : FilenameElement
    {
        public DateElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.Date;

        /// <summary>
        /// Excluded from JSON, so the format is not restored when the element is loaded.
        /// </summary>
        [JsonIgnore]
        public string TimeFormat { get; set; }
    }
    public class DocumentTagElement : FilenameElement
    {
        public DocumentTagElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.DocumentTag;
    }

    public class ClientNumberElement : FilenameElement
    {
        public ClientNumberElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.ClientNumber;
    }

    public class TextElement : FilenameElement
    {
        public TextElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.Text;
    }
    public class InputElement : FilenameElement
    {
        public InputElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.Input;
    }
    public class InputNumberElement : FilenameElement
    {
        public InputNumberElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputNumber;
    }

    public class ActivationKeyElement : FilenameElement
    {
        public ActivationKeyElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.ActivationKey;
    }

    public class CsvFileNameElement : FilenameElement
    {
        public CsvFileNameElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.CsvFileName;
    }

    public class InputCsvElement : FilenameElement
    {
        /// <summary>
        /// The chosen value is kept out of JSON while the chosen record index is not. After a round
        /// trip, only the index survives.
        /// </summary>
        [JsonIgnore]
        public string UserSelectedValue { get; set; }
        public int? UserSelectedCsvRecordIndex { get; set; }

        public InputCsvElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputCsv;
    }
    public class InputCsvOptionalElement : FilenameElement
    {
        /// <summary>
        /// Unlike InputCsvElement and the two select elements, this UserSelectedValue has no
        /// JsonIgnore, so it is serialized with the element. The separator, display-column and
        /// hint-column elements work the same way.
        /// </summary>
        public string UserSelectedValue { get; set; }
        public InputCsvOptionalElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputCsvOptional;
    }
    public class InputCsvSeparatorElement : FilenameElement
    {
        public string UserSelectedValue { get; set; }
        public InputCsvSeparatorElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputCsvSeparator;
    }

    public class InputCsvDisplayColumnElement : FilenameElement
    {

        public string UserSelectedValue { get; set; }
        public InputCsvDisplayColumnElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputCsvDisplayColumn;
    }

    public class InputCsvHintColumnElement : FilenameElement
    {
        public string UserSelectedValue { get; set; }
        public InputCsvHintColumnElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputCsvHintColumn;
    }
    public class CsvColumnElement : FilenameElement
    {
        public CsvColumnElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.CsvColumn;
    }
    public class InputSelectElement : FilenameElement
    {
        /// <summary>
        /// The selection is runtime only and is not serialized.
        /// </summary>
        [JsonIgnore]
        public string UserSelectedValue { get; set; }
        public InputSelectElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputSelect;
    }
    public class InputSelectCsvElement : FilenameElement
    {
        [JsonIgnore]
        public string UserSelectedValue { get; set; }
        public InputSelectCsvElement()
        {
            this.Id = GetElementName();
        }

        public override FilenameGenerator.ElementType Type => FilenameGenerator.ElementType.InputSelectCsv;
    }
}
