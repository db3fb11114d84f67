using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Xml.Serialization;
using Evdanor.Models.Annotations;
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a structure selection object in cluded with:<br />
///     Its type (<see cref="StructureSelectionType"/>), whether it has childs ({bool}), is new ({bool}), has an extra command
///     ({bool}),
///     is visible ({bool}), was checked during barcode parsing ({bool}), is already expanded ({bool}),
///     an information toltip (string) and several ICommands.<br />
///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
/// </summary>
[Serializable]
public class StructureSelection : INotifyPropertyChanged
{
    #region properties and fields
    /// <summary>
    /// This field is written by the HasChilds setter but never read; the getter derives its value
    /// from Childs instead.
    /// </summary>
    private bool _hasChilds;
    private bool _isNew;
    private bool _hasExtraCommand;
    /// <summary>
    /// Starts true here and Init sets it true again through the property, which also raises
    /// PropertyChanged.
    /// </summary>
    private bool _isVisible = true;
    private bool _isEnabled;
    private bool _isChecked;
    private bool _isExpanded;
    /// <summary>
    ///     The display name of the structure selection (<see cref="StructureSelection"/>).
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    ///     The type of StructureSelection.<br/>
    ///     Set on initialization and load time in MainWindowViewModel.cs (and ONLY there).
    /// </summary>
    public StructureSelectionType Type { get; set; }
    /// <summary>
    ///     The internal ID of StructureSelection.
    /// </summary>
    public string InternalId { get; set; }
    /// <summary>
    ///     The list of custom values used by some structures (<see cref="CustomValue"/>).
    /// </summary>
    public List<CustomValue> CustomValues { get; set; }
    /// <summary>
    ///     The parent object of a child element.<br />
    ///     Excluded during serialization or we will run into a StackOverflowException(!) (<see cref="StructureSelection"/>).
    /// </summary>
    [XmlIgnore]
    public StructureSelection Parent { get; set; }
    /// <summary>
    ///     The list containing all its child objects.
    /// </summary>
    public List<StructureSelection> Childs { get; set; }

    /// <summary>
    ///     A bool to signal if a structure selection element has childs.
    /// </summary>
    public bool HasChilds
    {
        // Null-conditional makes a null Childs list read as false rather than throwing; the value
        // follows the list, not what was last assigned.
        get => Childs?.Count > 0;
        set
        {
            // Assigning HasChilds only raises a change notification; it does not change what the
            // getter returns.
            _hasChilds = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    ///     A bool to signal if a structure selection element is visible.
    /// </summary>
    [XmlIgnore]
    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            _isVisible = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     A bool to signal if a structure selection element is to be shown as new element.<br />
    ///     This makes the OTHER optionally colored elements to be shown in blue. Using this property for any other purpose then
    ///     shown leads to side effects.
    /// </summary>
    [XmlIgnore]
    public bool IsNew
    {
        get => _isNew;
        set
        {
            _isNew = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     A bool to signal if a structure selection element should show (and has an extra Icon) in order to fire additional
    ///     ICommands.
    /// </summary>
    public bool HasExtraCommand
    {
        get => _hasExtraCommand;
        set
        {
            _hasExtraCommand = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    ///     A bool to signal if a structure selection element is selectable by the end user.
    /// </summary>
    [XmlIgnore]
    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            _isEnabled = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    ///     A bool to signal if a structure selection element is already checked (selected) by the end user.
    /// </summary>
    [XmlIgnore]
    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            _isChecked = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    ///     A bool to signal if a structure selection element is expanded or not.
    /// </summary>
    [XmlIgnore]
    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            _isExpanded = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     An ICommand (so an method I can call on UI events) on checkbox focus.
    /// </summary>
    [XmlIgnore]
    public ICommand CheckboxCommand { get; set; }
    /// <summary>
    ///     An ICommand (so an method I can call on UI events) on extra icon click.
    /// </summary>
    [XmlIgnore]
    public ICommand ExtraCommand { get; set; }
    #endregion

    #region constructors
    /// <summary>
    ///     Represents a structure selection object in cluded with:<br />
    ///     Its display name, visibility, whether it has child elements, and is checked by the user,
    ///     an internal ID if needed, an information toltip (string) and several ICommands.<br />
    ///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
    /// </summary>
    public StructureSelection()
    {
        // Init must run in every constructor so CustomValues and Childs are never null and the
        // item starts visible and enabled.
        Init();
    }

    /// <summary>
    ///     Represents a structure selection object in cluded with:<br />
    ///     Its display name, visibility, whether it has child elements, and is checked by the user,
    ///     an internal ID if needed, an information toltip (string) and several ICommands.<br />
    ///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
    /// </summary>
    /// <param name="name">The display name/text of this structure selection element.</param>
    public StructureSelection(string name)
    {
        Init();
        Name = name;
    }

    /// <summary>
    ///     Represents a structure selection object in cluded with:<br />
    ///     Its display name, visibility, whether it has child elements, and is checked by the user,
    ///     an internal ID if needed, an information toltip (string) and several ICommands.<br />
    ///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
    /// </summary>
    /// <param name="name">The display name/text of this structure selection element.</param>
    /// <param name="internalId">The internal ID of this structure selection element.</param>
    public StructureSelection(string name, string internalId)
    {
        Init();
        Name = name;
        InternalId = internalId;
    }

    /// <summary>
    ///     Represents a structure selection object in cluded with:<br />
    ///     Its display name, visibility, whether it has child elements, and is checked by the user,
    ///     an internal ID if needed, an information toltip (string) and several ICommands.<br />
    ///     Also allows to set the structure selection type.<br />
    ///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
    /// </summary>
    /// <param name="name">The display name/text of this structure selection element.</param>
    /// <param name="internalId">The internal ID of this structure selection element.</param>
    /// <param name="type">The type of this structure selection element.</param>
    public StructureSelection(string name, string internalId, StructureSelectionType type)
    {
        Init();
        Name = name;
        Type = type;
        InternalId = internalId;
    }

    /// <summary>
    ///     Represents a structure selection object in cluded with:<br />
    ///     Its display name, visibility, whether it has child elements, and is checked by the user,
    ///     an internal ID if needed, an information toltip (string) and several ICommands.<br />
    ///     On this child structure selection variant, you must pass the parent object too.<br />
    ///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
    /// </summary>
    /// <param name="name">The display name/text of this structure selection element.</param>
    /// <param name="internalId">The internal ID of this structure selection element.</param>
    /// <param name="parent">The parant element of this structure selection element.</param>
    public StructureSelection(
        string name,
        string internalId,
        ref StructureSelection parent)
    {
        // The parent is passed by ref but only its reference is stored; the child is not added to
        // parent.Childs here, so callers must add it themselves.
        Init();
        Name = name;
        InternalId = internalId;
        Parent = parent;
    }

    /// <summary>
    ///     Represents a structure selection object in cluded with:<br />
    ///     Its display name, visibility, whether it has child elements, and is checked by the user,
    ///     an internal ID if needed, an information toltip (string) and several ICommands.<br />
    ///     Also allows to set the structure selection type.<br />
    ///     On this child structure selection variant, you must pass the parent object too.<br />
    ///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
    /// </summary>
    /// <param name="name">The display name/text of this structure selection element.</param>
    /// <param name="internalId">The internal ID of this structure selection element.</param>
    /// <param name="parent">The parant element of this structure selection element.</param>
    /// <param name="type">The structure selection type (<see cref="StructureSelectionType"/>).</param>
    public StructureSelection(
        string name,
        string internalId,
        ref StructureSelection parent,
        StructureSelectionType type)
    {
        // Type is only set by this overload and the three-argument name/id/type overload; the
        // others leave it at the enum default.
        Init();
        Name = name;
        Type = type;
        InternalId = internalId;
        Parent = parent;
    }

    /// <summary>
    ///     Initializes the default values of a new StructureSelection object once it is instanced.
    /// </summary>
    private void Init()
    {
        // Lists are created before the flags are set, because the setters raise PropertyChanged
        // and listeners may read the lists.
        CustomValues = [];
        Childs = [];
        IsVisible = true;
        IsEnabled = true;
    }
    #endregion

    /// <summary>
    ///     Allows to refresh the UI if the properties of a structure selection element have been changed through code.
    /// </summary>
    public void RefreshRecursive()
    {
        //Update main structure selection Expander
        OnPropertyChanged(nameof(StructureSelection));

        //Foreach child do the same
        foreach (StructureSelection structureSelection in Childs)
        {
            // Recursion depth equals the tree depth; a child that appears again among its own
            // descendants would recurse without end.
            structureSelection.RefreshRecursive();
        }
    }

    #region InotifyPropertyChanged
    /// <summary>
    ///     Represents a method signature for an event handler that is triggered when a property changes.<br />
    ///     Inherits from INotifyPropertyChanged and implements properties and event handling to notify changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    ///     Allows to signal to the (UI) Binding mechanism, that the value of the specified property based on its name has
    ///     changed.
    /// </summary>
    /// <param name="propertyName">The name of the changed property.</param>
    [NotifyPropertyChangedInvocator]
    public void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // The event is raised only when at least one handler is attached; with none, the call does
        // nothing.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the StructureSelection.<br />
    ///     This is used throughout Register Creator for debugging only.
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the StructureSelection.</returns>
    public override string ToString()
    {
        // Childs.Count assumes Childs is not null; Init sets it, but a null assigned later through
        // the setter makes this throw.
        return $"StructureSelection - Name: '{Name}', Type: '{Type}', Childs: '{Childs.Count}', IsChecked: {IsChecked}'";
    }
}
