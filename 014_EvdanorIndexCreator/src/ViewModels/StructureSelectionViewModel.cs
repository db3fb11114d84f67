/*
 * Runs a WPF view in which the user picks one of several cached client structures, narrows its
 * second-level entries by text and by first letter, and ticks entries, with Meine Steuern tax
 * years loaded on demand. Cached trees come from the application object. Picking a type in the
 * combo box runs ChangeStructure, which resets the filter, copies that tree into StructureItems,
 * rebuilds the letter buttons, applies the default letter and expands small groups. Ticking a node
 * may fetch years and folders from the DATEV online APIs or a demo generator, graft them in as
 * child nodes, rewire commands and parent links through the structure converter, and save the tree
 * to the repository cache file. Filtering only sets IsVisible, so the tree itself stays intact.
 */
using Evdanor.Datev.OnlineAPIs;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;
using Evdanor.Helper.Components.StructureGenerator;
using Evdanor.Helper.Interfaces;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models;
using Evdanor.IndexCreator.Models.Enums;
using Evdanor.License.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Models.Settings;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.Themes.Commands;
using Evdanor.Themes.Models;
using Evdanor.Translation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ToastNotifications;
using ToastNotifications.Lifetime.Clear;
using Notifier = ToastNotifications.Notifier;
using MessageBox = System.Windows.MessageBox;

namespace Evdanor.IndexCreator.ViewModels
{
	/// <summary>
	/// View model bound to the structure selection view. Each constructor ends in Init, which
	/// creates the commands before any node is wired to them.
	/// </summary>
	public class StructureSelectionViewModel : INotifyPropertyChanged
	{
		#region PROPERTIES

		/// <summary>
		/// Busy flag for long operations. Setting it also switches Cursor, so the view shows a wait
		/// cursor without a separate binding.
		/// </summary>
		public bool IsBusy
		{
			get { return _isBusy; }
			set
			{
				_isBusy = value;
				Cursor = _isBusy ? Cursors.Wait : Cursors.Arrow;
				OnPropertyChanged();
			}
		}

		public Cursor Cursor
		{
			get { return _cursor; }
			private set
			{
				_cursor = value;
				OnPropertyChanged();
			}
		}

		public ObservableCollection<StructureSelection> StructureItems
		{
			get { return _structureItems; }
			set
			{
				_structureItems = value;
				OnPropertyChanged();
			}
		}

		public bool DatevUoSelected
		{
			get { return _datevUoSelected; }
			set
			{
				_datevUoSelected = value;
				OnPropertyChanged();
			}
		}

		public bool DatevMsSelected
		{
			get { return _datevMsSelected; }
			set
			{
				_datevMsSelected = value;
				OnPropertyChanged();
			}
		}

		public bool AgendaSelected
		{
			get { return _agendaSelected; }
			set
			{
				_agendaSelected = value;
				OnPropertyChanged();
			}
		}


		public List<ComboBoxItem<StructureType>> StructureSelectionItemsSource
		{
			get { return _structureSelectionItemsSource; }
			set
			{
				_structureSelectionItemsSource = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Setting a non-null item switches the shown structure through OnSelectedItemChanged and
		/// ChangeStructure, which also clears the filter. Setting null only stores the value and
		/// raises the change notice. Code that must mark an item without reloading writes the
		/// backing field instead, as InitView does.
		/// </summary>
		public ComboBoxItem<StructureType>? StructureSelectionSelectedItem
		{
			get { return _structureSelectionSelectedItem; }
			set
			{
				_structureSelectionSelectedItem = value;
				if (_structureSelectionSelectedItem != null)
				{
					OnSelectedItemChanged(null, _structureSelectionSelectedItem.Key);
				}

				OnPropertyChanged();
			}
		}

		public bool IsStructureAvailable
		{
			get { return _isStructureAvailable; }
			set
			{
				_isStructureAvailable = value;
				OnPropertyChanged();
			}
		}


		public bool ShowFetchStructureHint
		{
			get { return _showFetchStructureHint; }
			set
			{
				_showFetchStructureHint = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Setting the text re-filters the tree, except on the very first assignment:
		/// _filterTextChanged starts false and becomes true only after that first set. The filter
		/// runs synchronously on the UI thread, and the cursor is switched around it.
		/// </summary>
		public string FilterText
		{
			get { return _filterText; }
			set
			{
				_filterText = value;
				if (_filterTextChanged)
				{
					Cursor = Cursors.Wait;

					// In performance mode, typed text drops any letter toggle. The text filter
					// then runs with Contains only, unless a checked letter is still found by
					// FilterStructure.
					if (IsPerformanceModeActive())
					{
						ResetFilterCharToggleButtons();
					}

					FilterStructure(_filterText);

					Cursor = Cursors.Arrow;
				}

				_filterTextChanged = true;

				OnPropertyChanged();
			}
		}

		public bool IsFilterTextEntered
		{
			get { return !string.IsNullOrEmpty(FilterText); }
		}

		public ObservableCollection<FilterChar> FilterChars
		{
			get { return _filterChars; }
			private set
			{
				_filterChars = value;
				OnPropertyChanged();
			}
		}

		public ICommand CheckboxCommand { get; set; }
		public ICommand AddYearCommand { get; set; }
		public ICommand DatevUoCommand { get; set; }
		public ICommand DatevMyTaxesCommand { get; set; }
		public ICommand FilterCharsCommand { get; private set; }
		public ICommand DeleteFilterTextCommand { get; private set; }

		#endregion

		#region FIELDS

		/// <summary>
		/// Performance mode turns on when the visible structure has more than this many
		/// second-level entries in all, summed across every top-level group.
		/// </summary>
		private const int PERFORMANCE_MODE_MAX_CLIENTS = 200;

		private IApp _app;
		private ILogger _log;
		private IStructureConverter _structureConverter;
		private IStructureRepository _structureRepository;

		private bool _isBusy;
		private Cursor _cursor;

		/// <summary>
		/// Cached performance-mode decision. It stays null until the first evaluation, and
		/// IsPerformanceModeActive recomputes it only when forced or still null.
		/// </summary>
		private bool? _isPerformanceModeActive;

		/// <summary>
		/// Holds the notifier returned for the last empty-result warning, so the next filter run
		/// can clear it before it decides whether to warn again.
		/// </summary>
		private Notifier? _filterWithEmptyResultNotifier;

		/// <summary>
		/// Structure type currently shown. It selects which filter routine runs, which cached tree
		/// InitStructure loads and which case InitFetchStructureHint checks.
		/// </summary>
		private StructureType _structureType = StructureType.DatevMyTaxes;

		private ObservableCollection<StructureSelection> _structureItems;

		private bool _datevUoSelected;
		private bool _datevMsSelected;
		private bool _agendaSelected;

		private List<ComboBoxItem<StructureType>> _structureSelectionItemsSource = new List<ComboBoxItem<StructureType>>();
		private ComboBoxItem<StructureType>? _structureSelectionSelectedItem;

		private bool _isStructureAvailable;
		private bool _showFetchStructureHint = true;

		/// <summary>
		/// False until FilterText has been set once. The first assignment therefore skips
		/// filtering, and every later one filters.
		/// </summary>
		private bool _filterTextChanged = false;
		private string _filterText;
		private ObservableCollection<FilterChar> _filterChars = new ObservableCollection<FilterChar>();
		/// <summary>
		/// Letter currently applied by the letter buttons. The null character '\0' means no letter
		/// filter, and clicking the same letter again resets it to '\0'.
		/// </summary>
		private char _currentFilterChar;

		#endregion

		#region CONSTRUCT

		/// <summary>
		/// Takes every dependency from the running application through InitDependencies: the logger
		/// from App, and a newly built converter and repository.
		/// </summary>
		public StructureSelectionViewModel()
		{
			InitDependencies();
			Init();
		}

		/// <summary>
		/// Throws when any given argument is null. The repository is not passed in, so
		/// InitDependencies builds one from the given app and logger.
		/// </summary>
		public StructureSelectionViewModel(IApp app, ILogger logger, IStructureConverter structureConverter)
		{
			_app = app ?? throw new Exception($"{nameof(IApp)} not initialized!");
			_log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
			_structureConverter = structureConverter ?? throw new Exception($"{nameof(IStructureConverter)} not initialized!");

			InitDependencies();
			Init();
		}

		/// <summary>
		/// All four dependencies are given and checked for null, so InitDependencies is not needed
		/// and Init runs straight away.
		/// </summary>
		public StructureSelectionViewModel(IApp app, ILogger logger, IStructureConverter structureConverter, IStructureRepository structureRepository)
		{
			_app = app ?? throw new Exception($"{nameof(IApp)} not initialized!");
			_log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
			_structureConverter = structureConverter ?? throw new Exception($"{nameof(IStructureConverter)} not initialized!");
			_structureRepository = structureRepository ?? throw new Exception($"{nameof(IStructureRepository)} not initialized!");

			Init();
		}

		#endregion

		#region INIT

		/// <summary>
		/// Fills only the fields still null, so dependencies handed to a constructor are never
		/// replaced. The logger must be set before the converter and the repository are built,
		/// because both receive it.
		/// </summary>
		private void InitDependencies()
		{
			if (_app == null)
			{
				_app = (App)Application.Current;
			}

			if (_log == null)
			{
				_log = _app.Logger;
			}

			if (_structureConverter == null)
			{
				_structureConverter = new StructureConverter(_log);
			}

			if (_structureRepository == null)
			{
				_structureRepository = new StructureRepository(_app, _log);
			}
		}

		/// <summary>
		/// The order of steps matters. Commands must exist before InitStructure wires nodes to
		/// them. InitFilter and InitView need StructureItems filled to enable letters and to
		/// measure performance mode.
		/// </summary>
		public void Init()
		{
			_log.Info($"{nameof(Init)}()");

			InitCommands();
			InitEvents();
			InitStructure();
			InitFilter();
			InitView();
		}

		private void InitCommands()
		{
			CheckboxCommand = new RelayCommand(CheckboxCommandExecute);
			AddYearCommand = new RelayCommand(AddYearCommandExecute);
			DatevUoCommand = new RelayCommand(DatevUoCommandExecute, DatevUoCommandCanExecute);
			DatevMyTaxesCommand = new RelayCommand(DatevMyTaxesCommandExecute, DatevMyTaxesCommandCanExecute);

			FilterCharsCommand = new RelayCommand(FilterCharsCommandExecute, FilterCharsCommandCanExecute);
			DeleteFilterTextCommand = new RelayCommand(DeleteFilterTextCommandExecute, DeleteFilterTextCommandCanExecute);
		}

		private void InitEvents()
		{
		}

		/// <summary>
		/// Rebuilds the combo box entries, one per StructureType value, and loads the tree for the
		/// current _structureType. An entry is enabled when the application holds a cached tree for
		/// it, and Agenda also needs the license flag. DatevDms and Custom are left out of the
		/// list. The list is refilled in place rather than replaced.
		/// </summary>
		private void InitStructure()
		{
			_log.Info($"{nameof(InitStructure)}( {_structureType} )");

			StructureSelectionItemsSource.Clear();
			ComboBoxItem<StructureType> selectedItem = null;
			foreach (StructureType structureType in Enum.GetValues(typeof(StructureType)))
			{
				bool isVisible = true;
				bool isEnabled = false;

				switch (structureType)
				{
					case StructureType.DatevUo:
						isEnabled = IsDatevUoStructureAvailable();
						break;
					case StructureType.DatevMyTaxes:
						isEnabled = IsDatevMyTaxesStructureAvailable();
						break;
					case StructureType.DatevDms:
						isVisible = false;
						isEnabled = IsDatevDmsStructureAvailable();
						break;
					case StructureType.Agenda:
						isEnabled = IsAgendaStructureAvailable();
						break;
						case StructureType.DatevPersonalAkte:
						isEnabled = IsDatevPersonalAkteStructureAvailable();
						break;
						case StructureType.Custom:
							isVisible = false;
							break;
				}

				// Every type gets an item, including hidden ones, so selectedItem can still point
				// at a hidden type when that type is current.
				ComboBoxItem<StructureType> item = new ComboBoxItem<StructureType>(structureType, Utils.GetDescription(structureType), isEnabled);
				if (isVisible)
				{
					StructureSelectionItemsSource.Add(item);	
				}

				if (_structureType == structureType)
				{
					selectedItem = item;
				}
			}

			// Going through the property here triggers ChangeStructure for the current type when
			// an item was found. The switch below then loads that tree again.
			StructureSelectionSelectedItem = selectedItem;

			try
			{
				// Each cached list is passed by ref and written back to the application.
				// InitStructure never reassigns it, so the write-back stores the same list again.
				switch (_structureType)
				{
					case StructureType.DatevUo:
						List<StructureSelection> structureSelections = _app.DatevUoStructureSelection;
						InitStructure(ref structureSelections);
						_app.DatevUoStructureSelection = structureSelections;
						break;
					case StructureType.DatevMyTaxes:
						List<StructureSelection> structureSelections1 = _app.DatevMyTaxesStructureSelection;
						InitStructure(ref structureSelections1);
						_app.DatevMyTaxesStructureSelection = structureSelections1;
						break;
					case StructureType.DatevDms:
						List<StructureSelection> structureSelections2 = _app.DatevDmsStructureSelection;
						InitStructure(ref structureSelections2);
						_app.DatevDmsStructureSelection = structureSelections2;
						break;
					case StructureType.Agenda:
						List<StructureSelection> structureSelections3 = _app.AgendaStructureSelection;
						InitStructure(ref structureSelections3);
						_app.AgendaStructureSelection = structureSelections3;
						break;
						case StructureType.DatevPersonalAkte:
						List<StructureSelection> structureSelections4 = _app.DatevPersonalAkteStructureSelection;
						InitStructure(ref structureSelections4);
						_app.DatevPersonalAkteStructureSelection = structureSelections4;
						break;
				}
			}
			catch (Exception e)
			{
				_log.Exception(e);
			}
		}

		private void InitFilter()
		{
			_log.Info($"{nameof(InitFilter)}()");

			InitFilterChars(out char defaultChar);
		}

		private bool IsDatevUoStructureAvailable()
		{
			return _app.DatevUoStructureSelection != null;
		}

		private bool IsDatevMyTaxesStructureAvailable()
		{
			return _app.DatevMyTaxesStructureSelection != null;
		}

		private bool IsDatevDmsStructureAvailable()
		{
			return _app.DatevDmsStructureSelection != null;
		}

		private bool IsDatevPersonalAkteStructureAvailable()
		{
			return _app.DatevPersonalAkteStructureSelection != null;
		}

		/// <summary>
		/// Agenda counts as available only when the license enables it and a cached Agenda tree
		/// exists. A cached tree alone is not enough.
		/// </summary>
		private bool IsAgendaStructureAvailable()
		{
			return _app.LicenseService.IsAgendaEnabled && _app.AgendaStructureSelection != null;
		}

		/// <summary>
		/// Copies the given list into StructureItems and wires parents and commands. It reuses the
		/// existing collection when there is one, so bound views keep the same instance. A null
		/// list leaves StructureItems as it was.
		/// </summary>
		private void InitStructure(ref List<StructureSelection> structureSelections)
		{
			_log.Info($"{nameof(InitStructure)}()");

			if (structureSelections == null)
			{
				return;
			}

			if (StructureItems == null)
			{
				StructureItems = new ObservableCollection<StructureSelection>(structureSelections);
				InitStructureCommandsAndParents(StructureItems);
			}
			else
			{
				StructureItems.Clear();

				foreach (StructureSelection structureSelection in structureSelections)
				{
					StructureItems.Add(structureSelection);
				}

				InitStructureCommandsAndParents(StructureItems);
			}
		}

		/// <summary>
		/// Picks the type to show first by priority: Meine Steuern, then UO, then DMS, then Agenda,
		/// with Meine Steuern as the fallback when none is cached. DatevPersonalAkte is never
		/// chosen here. In the fallback case, ShowStructure gets a null list, so StructureItems
		/// keeps whatever InitStructure loaded.
		/// </summary>
		private void InitView()
		{
			_log.Info($"{nameof(InitView)}()");

			if (IsDatevMyTaxesStructureAvailable())
			{
				_structureType = StructureType.DatevMyTaxes;
			}
			else if (IsDatevUoStructureAvailable())
			{
				_structureType = StructureType.DatevUo;
			}
			else if (IsDatevDmsStructureAvailable())
			{
				_structureType = StructureType.DatevDms;
			}
			else if (IsAgendaStructureAvailable())
			{
				_structureType = StructureType.Agenda;
			}
			else
			{
				_structureType = StructureType.DatevMyTaxes;
			}

			switch (_structureType)
			{
				case StructureType.DatevUo:
					ShowStructure(StructureType.DatevUo, _app.DatevUoStructureSelection);
					break;
				case StructureType.DatevMyTaxes:
					ShowStructure(StructureType.DatevMyTaxes, _app.DatevMyTaxesStructureSelection);
					break;
				case StructureType.DatevDms:
					ShowStructure(StructureType.DatevDms, _app.DatevDmsStructureSelection);
					break;
				case StructureType.Agenda:
					ShowStructure(StructureType.Agenda, _app.AgendaStructureSelection);
					break;
			}

			// Writes the backing field so the combo box shows the type without running
			// ChangeStructure again. When the type has no visible item, the earlier selection is
			// kept.
			_structureSelectionSelectedItem = StructureSelectionItemsSource.FirstOrDefault(x => x.Key == _structureType) ?? _structureSelectionSelectedItem;
			OnPropertyChanged(nameof(StructureSelectionSelectedItem));

			InitFetchStructureHint();
		}

		/// <summary>
		/// Builds one toggle per letter A–Z plus Ä, Ö and Ü. A letter is enabled when some
		/// second-level entry name starts with it, compared in lower case. In performance mode the
		/// first enabled letter is pre-checked and returned. Otherwise defaultChar stays '\0',
		/// meaning no letter filter. Example: entries "Alpha" and "Beta" with performance mode on
		/// give A checked and A returned.
		/// </summary>
		private void InitFilterChars(out char defaultChar)
		{
			List<char> alph = "ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÜ".ToList();
			if (FilterChars == null)
			{
				FilterChars = new ObservableCollection<FilterChar>();
			}
			else
			{
				FilterChars.Clear();
			}

			// Forces a new count, because StructureItems may have just been replaced and the
			// cached decision could belong to the previous tree.
			IsPerformanceModeActive(true);

			defaultChar = new char();
			bool defaultCharIsSet = false;
			foreach (char c in alph)
			{
				bool hasBeginningChar = HasBeginningCharacter(c);

				bool isChecked = false;
				if (IsPerformanceModeActive() && (defaultCharIsSet == false))
				{
					if (hasBeginningChar)
					{
						isChecked = true;
						defaultCharIsSet = true;
						defaultChar = c;
					}
				}

				FilterChars.Add(new FilterChar(c, hasBeginningChar, isChecked));
			}
		}

		/// <summary>
		/// Sets IsStructureAvailable and the fetch hint as opposites for the current type. Types
		/// without a case, such as DatevPersonalAkte, leave both flags at their earlier values.
		/// </summary>
		private void InitFetchStructureHint()
		{
			switch (_structureType)
			{
				case StructureType.DatevMyTaxes:
					bool isDatevMyTaxesStructureAvailable = IsDatevMyTaxesStructureAvailable();

					IsStructureAvailable = isDatevMyTaxesStructureAvailable;
					ShowFetchStructureHint = !isDatevMyTaxesStructureAvailable;
					break;
				case StructureType.DatevUo:
					bool isDatevUoStructureAvailable = IsDatevUoStructureAvailable();

					IsStructureAvailable = isDatevUoStructureAvailable;
					ShowFetchStructureHint = !isDatevUoStructureAvailable;
					break;
				case StructureType.DatevDms:
					bool isDatevDmsStructureAvailable = IsDatevDmsStructureAvailable();

					IsStructureAvailable = isDatevDmsStructureAvailable;
					ShowFetchStructureHint = !isDatevDmsStructureAvailable;
					break;
				case StructureType.Agenda:
					bool isAgendaStructureAvailable = IsAgendaStructureAvailable();

					IsStructureAvailable = isAgendaStructureAvailable;
					ShowFetchStructureHint = !isAgendaStructureAvailable;
					break;
			}
		}

		/// <summary>
		/// The non-short-circuit | evaluates both operands, and either one triggers a recount.
		/// Example: three groups with 80 entries each give 240, which is more than 200, so the mode
		/// is on. With no StructureItems the cached value is kept, and an unset value reads as
		/// false.
		/// </summary>
		private bool IsPerformanceModeActive(bool forceRefresh = false)
		{
			if (!_isPerformanceModeActive.HasValue
				| forceRefresh)
			{
				if (StructureItems != null)
				{
					int clientCount = StructureItems.SelectMany(x => x.Childs).Count();

					_isPerformanceModeActive = clientCount > PERFORMANCE_MODE_MAX_CLIENTS;
				}
			}

			return _isPerformanceModeActive.GetValueOrDefault();
		}

		#endregion

		#region FUNCTIONS

		/// <summary>
		/// Applies typed text, combined with the checked letter when there is one. An empty filter
		/// first makes the whole tree visible. The Contains pass that follows then matches every
		/// entry, because every name contains the empty string.
		/// </summary>
		private void FilterStructure(string filter)
		{
			_log.Info($"FilterStructure( filter: '{filter}' )");

			if (StructureItems == null)
			{
				return;
			}

			// if filter empty, set everything visible
			if (string.IsNullOrEmpty(filter))
			{
				SetVisibilityRecursive(StructureItems, true);
			}

			// Only a letter that is both enabled and checked counts, and when several are checked
			// the first one in alphabet order is used.
			if (FilterChars.Any(c => c.IsEnabled && c.IsChecked))
			{
				FilterStructureList(FilterChars.First(c => c.IsEnabled && c.IsChecked).Char, filter, FilterMethod.StartsWithAndContains);
			}
			else
			{
				FilterStructureList(new char(), filter, FilterMethod.Contains);
			}

			NotifyIfFilterResultIsEmpty();
		}

		/// <summary>
		/// Applies a letter from the letter buttons together with the current FilterText. With a
		/// letter and no text it matches the start of names only. With '\0' it falls back to a
		/// text-only Contains, and with both it requires both to match.
		/// </summary>
		private void FilterStructure(char beginningCharacter)
		{
			_log.Info($"FilterStructure( beginningCharacter: '{beginningCharacter}' )");

			if (StructureItems == null)
			{
				return;
			}

			// if filter empty, set everything visible
			if (beginningCharacter == '\0')
			{
				SetVisibilityRecursive(StructureItems, true);
			}

			if ((beginningCharacter != '\0') && string.IsNullOrEmpty(FilterText))
			{
				FilterStructureList(beginningCharacter, string.Empty, FilterMethod.StartsWith);
			}
			else if (beginningCharacter == '\0')
			{
				FilterStructureList(new char(), FilterText, FilterMethod.Contains);
			}
			else
			{
				FilterStructureList(beginningCharacter, FilterText, FilterMethod.StartsWithAndContains);
			}

			NotifyIfFilterResultIsEmpty();
		}

		/// <summary>
		/// Sends the filter to the routine for the shown type. The text is trimmed first, so " ab "
		/// filters as "ab". DatevPersonalAkte reuses the UO routine.
		/// </summary>
		private void FilterStructureList(char startsWith, string contains, FilterMethod filterMethod)
		{
			contains = contains.Trim();
			switch (_structureType)
			{
				case StructureType.DatevUo:
					FilterDatevUo(startsWith, contains, filterMethod);
					break;
				case StructureType.DatevMyTaxes:
					FilterDatevMyTax(startsWith, contains, filterMethod);
					break;
				case StructureType.DatevDms:
					FilterDatevDms(startsWith, contains, filterMethod);
					break;
				case StructureType.Agenda:
					FilterAgenda(startsWith, contains, filterMethod);
					break;
				case StructureType.DatevPersonalAkte:
					FilterDatevUo(startsWith, contains, filterMethod);
					break;
			}
		}

		/// <summary>
		/// A result counts as empty when no top-level item has a visible direct child. Any earlier
		/// warning is cleared first, so at most one stays on screen. Deeper levels are not checked.
		/// </summary>
		private void NotifyIfFilterResultIsEmpty()
		{
			bool isEmpty = true;

			foreach (StructureSelection item in StructureItems){

				if(item.Childs.Any(c => c.IsVisible)) 
				{
					isEmpty = false;
				}
			}


			_filterWithEmptyResultNotifier?.ClearMessages(new ClearAll());

			if (isEmpty)
			{
				_filterWithEmptyResultNotifier = _app.Notifier.Show(NotificationType.Warning, LanguageSource.Instance["SBIC_Error_FilterHasEmptyResult"]);
			}
		}


		/// <summary>
		/// Sets IsVisible only on the second level, the direct children of each top-level group,
		/// and compares in lower case. Example: a name of "Müller GmbH" with letter 'M' and text
		/// "gmbh" stays visible under StartsWithAndContains.
		/// </summary>
		private void FilterDatevUo(char startsWith, string contains, FilterMethod filterMethod)
		{
			string startsWithString = startsWith.ToString().ToLower();
			contains = contains.ToLower();
			foreach (StructureSelection structureSelection in StructureItems)
			{
				foreach (StructureSelection child in structureSelection.Childs)
				{
					switch (filterMethod)
					{
						case FilterMethod.StartsWith:
							child.IsVisible = child.Name.ToLower().StartsWith(startsWithString);
							break;
						case FilterMethod.Contains:
							child.IsVisible = child.Name.ToLower().Contains(contains);
							break;
						case FilterMethod.StartsWithAndContains:
							child.IsVisible = child.Name.ToLower().StartsWith(startsWithString) && child.Name.ToLower().Contains(contains);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Same matching as FilterDatevUo: second level only, compared in lower case, and the
		/// chosen FilterMethod decides which test applies.
		/// </summary>
		private void FilterDatevMyTax(char startsWith, string contains, FilterMethod filterMethod)
		{
			string startsWithString = startsWith.ToString().ToLower();
			contains = contains.ToLower();
			foreach (StructureSelection structureSelection in StructureItems)
			{
				foreach (StructureSelection child in structureSelection.Childs)
				{
					switch (filterMethod)
					{
						case FilterMethod.StartsWith:
							child.IsVisible = child.Name.ToLower().StartsWith(startsWithString);
							break;
						case FilterMethod.Contains:
							child.IsVisible = child.Name.ToLower().Contains(contains);
							break;
						case FilterMethod.StartsWithAndContains:
							child.IsVisible = child.Name.ToLower().StartsWith(startsWithString) && child.Name.ToLower().Contains(contains);
							break;
					}
				}
			}
		}

		private void FilterDatevDms(char startsWith, string contains, FilterMethod filterMethod)
		{
		}

		/// <summary>
		/// Same second-level, lower-case matching as the other filter routines, applied to the
		/// Agenda tree.
		/// </summary>
		private void FilterAgenda(char startsWith, string contains, FilterMethod filterMethod)
		{
			string startsWithString = startsWith.ToString().ToLower();
			contains = contains.ToLower();
			foreach (StructureSelection structureSelection in StructureItems)
			{
				foreach (StructureSelection child in structureSelection.Childs)
				{

					switch (filterMethod)
					{
						case FilterMethod.StartsWith:
							child.IsVisible = child.Name.ToLower().StartsWith(startsWithString);
							break;
						case FilterMethod.Contains:
							child.IsVisible = child.Name.ToLower().Contains(contains);
							break;
						case FilterMethod.StartsWithAndContains:
							child.IsVisible = child.Name.ToLower().StartsWith(startsWithString) && child.Name.ToLower().Contains(contains);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Looks at second-level names only, case-insensitive, and returns on the first match. With
		/// no StructureItems every letter counts as absent, so all letter buttons are disabled.
		/// </summary>
		private bool HasBeginningCharacter(char c)
		{
			string s = Convert.ToString(c);
			if (StructureItems == null)
			{
				return false;
			}

			foreach (StructureSelection structureSelection in StructureItems)
			{
				foreach (StructureSelection child in structureSelection.Childs)
				{
					if (child.Name.ToLower().StartsWith(s.ToLower()))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Walks the whole tree, depth first, and sets every node. The filter routines only touch
		/// the second level.
		/// </summary>
		private void SetVisibilityRecursive(IEnumerable<StructureSelection> structureSelections, bool visible)
		{
			foreach (StructureSelection structureSelection in structureSelections)
			{
				structureSelection.IsVisible = visible;
				if (structureSelection.HasChilds)
				{
					SetVisibilityRecursive(structureSelection.Childs, visible);
				}
			}
		}

		/// <summary>
		/// Sets every ancestor up to the root to the given state. Siblings are not looked at, so
		/// ticking one child ticks all of its parents.
		/// </summary>
		private void CheckParentStructureRecursive(StructureSelection curStructure, bool isChecked)
		{
			_log.Info($"{nameof(CheckParentStructureRecursive)}()");

			if (curStructure.Parent != null)
			{
				curStructure.Parent.IsChecked = isChecked;
				CheckParentStructureRecursive(curStructure.Parent, isChecked);
			}
		}

		/// <summary>
		/// Clears each ancestor only when none of that ancestor's children is still checked. It
		/// keeps climbing even when a parent stays checked, so higher levels are tested on their
		/// own children.
		/// </summary>
		private void UncheckParentStructureRecursive(StructureSelection curStructure, bool isChecked)
		{
			_log.Info($"{nameof(CheckParentStructureRecursive)}()");

			int childsChecked = 0;
			if (curStructure.Parent != null)
			{
				//check if any child is checked
				foreach (StructureSelection child in curStructure.Parent.Childs)
				{
					if (child.IsChecked)
					{
						childsChecked++;
					}
				}

				if (childsChecked == 0)
				{
					curStructure.Parent.IsChecked = isChecked;
				}

				UncheckParentStructureRecursive(curStructure.Parent, isChecked);
			}
		}

		/// <summary>
		/// Applies the state to visible descendants only, so hidden (filtered-out) children and
		/// their subtrees keep their state. When isChecked is null, the first visible child's state
		/// inverted becomes the value for all. Example: the first visible child is checked, so
		/// every visible descendant becomes unchecked.
		/// </summary>
		private void CheckChildsRecursive(StructureSelection curStructure, bool? isChecked = null)
		{
			foreach (StructureSelection child in curStructure.Childs)
			{
				if (child.IsVisible)
				{
					if (!isChecked.HasValue)
					{
						isChecked = !child.IsChecked;
					}

					child.IsChecked = isChecked.Value;
					CheckChildsRecursive(child, isChecked);
				}
			}
		}

		/// <summary>
		///     Initializes select all check box commands and parent Commands
		/// </summary>
		/// <param name="structure"></param>
		private void InitStructureCommandsAndParents(IEnumerable<StructureSelection> structure)
		{
			_log.Info($"{nameof(InitStructureCommandsAndParents)}()");

			if (structure == null)
			{
				_log.Error("structure is null");
				return;
			}

			// Each root is wired with a null parent, and every node below gets the checkbox
			// command and the add-year command. This has to run again after nodes are added, or
			// new nodes lack both.
			foreach (StructureSelection structureSelection in structure)
			{
				_structureConverter.SetParentsRecursive(structureSelection, null);
				_structureConverter.SetCommandsRecursive(structureSelection, CheckboxCommand);
				_structureConverter.SetExtraCommandsRecursive(structureSelection, AddYearCommand);
			}
		}

		/// <summary>
		/// Runs ExpandFirstLayer on a thread-pool task and does not wait for it, so ShowStructure
		/// returns before groups are expanded.
		/// </summary>
		private void ExpandFirstLayerSync()
		{
			// to decrease the load time, try to do this async
			Task.Run(ExpandFirstLayer);
		}

		private void ExpandFirstLayer()
		{
			if (StructureItems == null)
			{
				return;
			}

			foreach (StructureSelection category in StructureItems)
			{
				// Only groups with 100 children or fewer are expanded, so large groups start
				// collapsed.
				if (category.Childs.Count <= 100)
				{
					category.IsExpanded = true;
				}
			}
		}

		/// <summary>
		/// Loads the tree, then rebuilds the letters from it, then applies the default letter,
		/// expands the groups and stores the type on the application and in _structureType. The
		/// letters need the new items, and the filter needs the letters, so the order cannot
		/// change.
		/// </summary>
		private void ShowStructure(StructureType structureType, List<StructureSelection> structureSelection)
		{
			_log.Info($"{nameof(ShowStructure)}()");

			InitStructure(ref structureSelection);
			InitFilterChars(out char defaultChar);
			FilterStructure(defaultChar);
			ExpandFirstLayerSync();
            this._app.StructureType = _structureType = structureType;
        }

			/// <summary>
			/// Clearing FilterText runs a text filter unless it is the very first assignment. The
			/// letter toggles are then unchecked, but _currentFilterChar is left as it is.
			/// </summary>
			private void ResetFilter()
		{
			FilterText = string.Empty;
			ResetFilterCharToggleButtons();
		}

		private void ResetFilterCharToggleButtons()
		{
			_log.Info($"{nameof(ResetFilterCharToggleButtons)}()");

			foreach (FilterChar filterChar in FilterChars)
			{
				filterChar.IsChecked = false;
			}
		}

		/// <summary>
		/// Loads Meine Steuern years on demand in two cases. One is a client node carrying the
		/// add-year marker and no children yet. The other is a top-level Meine Steuern group with
		/// no custom values, where it loads each visible, childless client in turn. After any
		/// change, or when forced, it rewires the tree and saves it as the Meine Steuern cache.
		/// </summary>
		private async Task CheckDynamicStructureAsync(StructureSelection checkedStructure, bool forceStructureChange = false)
		{
			_log.Info($"{nameof(CheckDynamicStructureAsync)}()");

			bool isStructureChanged = forceStructureChange;

			// Datev my tax
			if (checkedStructure.CustomValues.FirstOrDefault(c => c.Type == CustomValueType.DatevMyTaxAddYear) != null
				&& checkedStructure.HasChilds == false)
			{
				// Fetching years adds child nodes, which is what makes the rewiring and saving
				// below necessary.
				await FetchDatevMyTaxCategoriesForClient(checkedStructure);

				isStructureChanged = true;
			}

			// A ticked top-level Meine Steuern group with no custom values loads the years for each
			// visible client, one request after another.
			if (_structureType == StructureType.DatevMyTaxes && checkedStructure.CustomValues.Count == 0 && checkedStructure.Parent == null)
			{
				foreach (StructureSelection child in checkedStructure.Childs)
				{
					// Clients hidden by the filter and clients already loaded are skipped, so
					// ticking a group does not fetch years twice.
					if(child.IsVisible == false || child.HasChilds)
						continue;
					await FetchDatevMyTaxCategoriesForClient(child);

					isStructureChanged = true;
				}
			}

			if (isStructureChanged)
			{
				InitStructureCommandsAndParents(StructureItems);

				// Saved as the DatevMyTaxes cache, because only that type loads children dynamically.
				SavedStructure savedStructure = new SavedStructure
				{
					StructureType = StructureType.DatevMyTaxes,
					FetchedAt = DateTime.Now,
					Structure = StructureItems.ToList(),
				};

				// The whole StructureItems tree is saved with the current time, not just the
				// branch that changed.
				_structureRepository.SaveToFile(savedStructure, _structureRepository.DatevMyTaxesStructureCacheFile);
			}
		}

		/// <summary>
		/// Builds year nodes under the client whose ClientId matches the checked node. Addable
		/// years become disabled, unchecked nodes with the add-year button. Existing years become
		/// checked nodes holding their categories and subcategories, all checked. Exceptions are
		/// logged and not rethrown.
		/// </summary>
		private async Task FetchDatevMyTaxCategoriesForClient(StructureSelection checkedStructure)
		{
			_log.Info($"{nameof(FetchDatevMyTaxCategoriesForClient)}()");

			// Without a ClientId custom value there is nothing to fetch, and the method returns
			// before IsBusy is set.
			CustomValue? customValue = checkedStructure.CustomValues.FirstOrDefault(c => c.Type == CustomValueType.ClientId);
			if (customValue == null)
			{
				_log.Warn("client id for checked structure not found");
				return;
			}

			string clientId = customValue.Value;

			IsBusy = true;

			try
			{
				// Loading Child Structure Dynamically
				_log.Info("loading child structure dynamic");

				// Six years around the current year Y: from Y-4 up to Y+1. The demo generator uses
				// this list, while the live API decides its own years.
				List<int> years = new List<int> { DateTime.Now.Year - 4, DateTime.Now.Year - 3, DateTime.Now.Year - 2, DateTime.Now.Year - 1, DateTime.Now.Year, DateTime.Now.Year + 1 };

				List<DatevMyTaxesYear> taxYears;

				// In demo mode, years and categories come from DemoStructureGenerator using the
				// configured subcategory count, and no API call is made.
				if (_app.ConfigSettings.DatevSettings.DemoModeSettings.DatevMyTaxDemoStructureSettings.IsEnabled)
				{
					IDemoStructureGenerator demoStructureGenerator = new DemoStructureGenerator(_log);
					taxYears = demoStructureGenerator.GenerateYearsAndCategories(years, _app.ConfigSettings.DatevSettings.DemoModeSettings.DatevMyTaxDemoStructureSettings.CountSubCategories);
				}
				else
				{
					taxYears = await FetchDatevMyTaxYears(clientId);
				}

				StructureSelection clientStructureSelection = null;

				// Searches every group's direct children for the ClientId. When several match, the
				// last one found wins.
				foreach (StructureSelection groupStructureSelection in StructureItems)
				{
					foreach (StructureSelection customerStructureSelection in groupStructureSelection.Childs)
					{
						if (customerStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.ClientId && f.Value == clientId) != null)
						{
							clientStructureSelection = customerStructureSelection;
						}
					}
				}

				if (clientStructureSelection == null)
				{
					_log.Warn("checked structure not found");
					return;
				}

				foreach (DatevMyTaxesYear taxYear in taxYears)
				{
					// An addable year only gets a button for creating it, and carries the
					// ClientId, because AddYearCommandExecute reads both values from this node.
					if (taxYear.isAddable)
					{
						StructureSelection taxYearStructureSelection = new StructureSelection
						{
							Name = taxYear.TaxYear.ToString(),
							Type = StructureSelectionType.Tax,
							Parent = checkedStructure,
							InternalId = taxYear.TaxYear.ToString(),
							IsChecked = false,
							IsVisible = true,
							IsExpanded = false,
							HasExtraCommand = true,
							IsNew = true,
							IsEnabled = false
						};

						taxYearStructureSelection.CustomValues.Add(new CustomValue(CustomValueType.DatevTaxYear, taxYear.TaxYear.ToString()));
						taxYearStructureSelection.CustomValues.Add(new CustomValue(CustomValueType.ClientId, clientId));

						clientStructureSelection.Childs.Add(taxYearStructureSelection);
					}
					else
					{
						// An existing year is added checked, with every category and subcategory
						// below it also checked, so ticking a client selects all of its folders.
						StructureSelection taxYearStructureSelection = new StructureSelection
						{
							Name = taxYear.TaxYear.ToString(),
							Type = StructureSelectionType.Tax,
							Parent = checkedStructure,
							InternalId = taxYear.TaxYear.ToString(),
							IsChecked = true,
							IsVisible = true,
							IsExpanded = false,
							HasExtraCommand = false,
							IsNew = true
						};

						taxYearStructureSelection.CustomValues.Add(new CustomValue(CustomValueType.DatevTaxYear, taxYear.TaxYear.ToString()));

						foreach (DatevMyTaxesCategory category in taxYear.Categories)
						{
							StructureSelection myTaxCategoryStructureSelection = new StructureSelection
							{
								Name = category.Name,
								Type = StructureSelectionType.Category,
								Parent = taxYearStructureSelection,
								InternalId = category.Id,
								IsChecked = true,
								IsVisible = true,
								IsExpanded = false,
								IsNew = true
							};

							myTaxCategoryStructureSelection.CustomValues.Add(new CustomValue(CustomValueType.DatevCategoryId, category.Id));


							foreach (DatevMyTaxesSubCategory subCategory in category.SubCategories)
							{
								StructureSelection mySubCategoryStructureSelection = new StructureSelection
								{
									Name = subCategory.Name,
									Type = StructureSelectionType.SubCategory,
									Parent = myTaxCategoryStructureSelection,
									InternalId = subCategory.Id,
									IsChecked = true,
									IsVisible = true,
									IsExpanded = false,
									IsNew = true
								};

								mySubCategoryStructureSelection.CustomValues.Add(new CustomValue(CustomValueType.DatevSubCategoryId, subCategory.Id));

								myTaxCategoryStructureSelection.Childs.Add(mySubCategoryStructureSelection);
							}

							taxYearStructureSelection.Childs.Add(myTaxCategoryStructureSelection);
						}

						clientStructureSelection.Childs.Add(taxYearStructureSelection);
					}

					// Set once per year inside the loop. When no years are returned, HasChilds
					// keeps its earlier value.
					clientStructureSelection.HasChilds = true;
				}
			}
			catch (Exception e)
			{
				_log.Exception(e);
			}

			IsBusy = false;
		}

		/// <summary>
		/// Combines the years that exist (each with its folder tree) and the years that can still
		/// be created, sorted ascending by year. Example: available Y-1 and Y-2 plus addable Y give
		/// Y-2 and Y-1 with categories, then Y as addable.
		/// </summary>
		private async Task<List<DatevMyTaxesYear>> FetchDatevMyTaxYears(string clientId)
		{
			_log.Info($"{nameof(FetchDatevMyTaxYears)}( clientId: {clientId} )");

			// A failed authentication is only logged, and the API request below is still
			// attempted.
			if (await _app.DatevMsAuth.RunAsync(_app.DatevMsTokenFile) == false)
			{
				_log.Fatal("RunAsync failed!");
			}

			// The token is passed as a delegate, so the API client asks for it when it sends the
			// request.
			ApiMyTaxesYears years = await _app.DatevOnlineApis.GetDatevMyTaxesYearAsync(async () => await _app.DatevMsAuth.GetAccessTokenAsync(), clientId);

			years.AddableYears.Sort();
			years.AvailableYears.Sort();

			List<DatevMyTaxesYear> categoryYears = new List<DatevMyTaxesYear>();

			// Folder trees are requested one year at a time, each awaited before the next one
			// starts.
			foreach (int availableYear in years.AvailableYears)
			{
				DatevMyTaxesYear categoryYear = await GetCategoriesByYear(clientId, availableYear);

				categoryYears.Add(categoryYear);
			}

			foreach (int availableYear in years.AddableYears)
			{
				DatevMyTaxesYear categoryYear = new DatevMyTaxesYear { TaxYear = availableYear, isAddable = true };

				categoryYears.Add(categoryYear);
			}

			return categoryYears.OrderBy(x => x.TaxYear).ToList();
		}

		/// <summary>
		/// Add a Tax year for a client
		/// </summary>
		/// <param name="year">Year to add</param>
		/// <param name="clientId">Identifier of the client</param>
		/// <returns>A bool</returns>
		private async Task<bool> AddYear(string year, string clientId)
		{
			_log.Info($"{nameof(FetchDatevMyTaxYears)}( clientId: {clientId}, year {year} )");

			if (await _app.DatevMsAuth.RunAsync(_app.DatevMsTokenFile) == false)
			{
				_log.Fatal("RunAsync failed!");
			}

			// Returns the API's own success flag. The caller builds nodes only on true.
			return await _app.DatevOnlineApis.PostDatevMyTaxesYearAsync(async () => await _app.DatevMsAuth.GetAccessTokenAsync(), clientId, year);
		}

		/// <summary>
		/// Get the categories for a client in a given year
		/// </summary>
		/// <param name="clientId">The id of the client</param>
		/// <param name="year">The tax year</param>
		/// <returns>A pack of categorie for a tax year</returns>
		public async Task<DatevMyTaxesYear> GetCategoriesByYear(string clientId, int year)
		{
			_log.Info("GetAvailableYears()");

			// The year object is created before the request, so a failed request still returns the
			// year with its LastUpdate set and with whatever categories were added before the
			// failure.
			DatevMyTaxesYear datevMyTaxesYear = new DatevMyTaxesYear();
			datevMyTaxesYear.LastUpdate = DateTime.Now;
			datevMyTaxesYear.TaxYear = year;

			try
			{
				await _app.DatevMsAuth.RunAsync(_app.DatevMsTokenFile);

				ApiMyTaxClientTaxYearFolder taxYearFolder = await _app.DatevOnlineApis.GetDatevMyTaxesYearFoldersAsync(async () => await _app.DatevMsAuth.GetAccessTokenAsync(), clientId, year);

				// The year's root folder itself becomes the first category, without subcategories,
				// followed by one category per direct subfolder.
				DatevMyTaxesCategory category = new DatevMyTaxesCategory();
				category.Id = taxYearFolder.Id;
				category.Name = taxYearFolder.Name;

				// Add the base folder
				datevMyTaxesYear.Categories.Add(category);

				// Adding the main categories
				foreach (ApiMyTaxClientTaxYearFolder myTaxCategoryFolder in taxYearFolder.SubFolders)
				{
					// Only two levels below the root are read: subfolders become categories, and
					// their subfolders become subcategories. Anything deeper is ignored.
					DatevMyTaxesCategory myTaxCategory = new DatevMyTaxesCategory();
					myTaxCategory.Id = myTaxCategoryFolder.Id;
					myTaxCategory.Name = myTaxCategoryFolder.Name;
					myTaxCategory.Year = year;

					// Add all sub categories to the category
					foreach (ApiMyTaxClientTaxYearFolder mySubFolder in myTaxCategoryFolder.SubFolders)
					{
						DatevMyTaxesSubCategory mySubCategory = new DatevMyTaxesSubCategory();
						mySubCategory.Id = mySubFolder.Id;
						mySubCategory.Name = mySubFolder.Name;

						myTaxCategory.SubCategories.Add(mySubCategory);
					}

					// Finnally add the category to the list
					datevMyTaxesYear.Categories.Add(myTaxCategory);
				}
			}
			catch (Exception e)
			{
				_log.Exception(e);
			}

			return datevMyTaxesYear;
		}

		/// <summary>
		/// Clears the filter first so the new tree starts unfiltered, then shows the chosen type's
		/// cached tree and updates the availability flags. Types without a case, such as Custom,
		/// only get the filter reset and the hint update.
		/// </summary>
		private void ChangeStructure(StructureType structureType)
		{
			_log.Info($"{nameof(ChangeStructure)}( {nameof(StructureType)}: '{structureType}' )");

			ResetFilter();
			switch (structureType)
			{
				case StructureType.DatevUo:
					ShowStructure(structureType, _app.DatevUoStructureSelection);
					break;
				case StructureType.DatevMyTaxes:
					ShowStructure(structureType, _app.DatevMyTaxesStructureSelection);
					break;
				case StructureType.DatevDms:
					ShowStructure(structureType, _app.DatevDmsStructureSelection);
					break;
				case StructureType.Agenda:
					ShowStructure(structureType, _app.AgendaStructureSelection);
					break;
				case StructureType.DatevPersonalAkte:
					ShowStructure(structureType, _app.DatevPersonalAkteStructureSelection);
					break;
			}

			InitFetchStructureHint();
		}
		#endregion


		#region COMMANDS

		/// <summary>
		/// The node passed in is an addable year created by FetchDatevMyTaxCategoriesForClient, and
		/// it must carry ClientId and DatevTaxYear values. After the user confirms and the API
		/// creates the year, the node is enabled and checked along with its parent and grandparent.
		/// The year's folders are then fetched again and attached, and the tree is saved through a
		/// forced CheckDynamicStructureAsync.
		/// </summary>
		private async void AddYearCommandExecute(object obj)
		{
			_log.Info($"{nameof(AddYearCommandExecute)}()");

			StructureSelection checkedStructure = (StructureSelection)obj;

			string clientId = checkedStructure.CustomValues.First(c => c.Type == CustomValueType.ClientId).Value;

			string year = checkedStructure.CustomValues.First(c => c.Type == CustomValueType.DatevTaxYear).Value;

			// Answering No returns without any API call and leaves the node unchanged.
			if (MessageBox.Show($"Wollen Sie das Jahr {year} einlegen?", "",
					MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
			{
				return;
			}

			try
			{
				if (await this.AddYear(year, clientId))
				{
					checkedStructure.HasExtraCommand = false;
					checkedStructure.IsChecked = true;
					checkedStructure.IsEnabled = true;
					checkedStructure.IsNew = true;
					checkedStructure.Parent.IsChecked = true;

					// Two levels up from a year node is the client's group, so ticking the new
					// year also ticks its client and its group.
					checkedStructure.Parent.Parent.IsChecked = true;

					string client = checkedStructure.CustomValues.FirstOrDefault(c => c.Type == CustomValueType.ClientId).Value;

					// Fetches all of the client's years again and keeps only the one matching the
					// new year, so its freshly created folders can be attached.
					List<DatevMyTaxesYear> datevMyTaxesYears = await this.FetchDatevMyTaxYears(client);

					foreach (DatevMyTaxesCategory cat in datevMyTaxesYears.Where(x => x.TaxYear.ToString() == year).First().Categories)
					{
						StructureSelection category = new StructureSelection
						{
							Name = cat.Name,
							Type = StructureSelectionType.Category,
							Parent = checkedStructure,
							InternalId = cat.Id,
							IsChecked = true,
							IsVisible = true,
							IsExpanded = false,
							IsNew = true
						};

						category.CustomValues.Add(new CustomValue(CustomValueType.DatevCategoryId, cat.Id));

						foreach (DatevMyTaxesSubCategory subCategory in cat.SubCategories)
						{
							StructureSelection myTaxSubCategoryStructureSelection = new StructureSelection
							{
								Name = subCategory.Name,
								Type = StructureSelectionType.SubCategory,
								Parent = category,
								InternalId = subCategory.Id,
								IsChecked = true,
								IsVisible = true,
								IsExpanded = false,
								IsNew = true
							};

							myTaxSubCategoryStructureSelection.CustomValues.Add(new CustomValue(CustomValueType.DatevSubCategoryId, subCategory.Id));

							category.Childs.Add(myTaxSubCategoryStructureSelection);
						}

						checkedStructure.Childs.Add(category);
					}

					checkedStructure.HasChilds = true;

					// Forced, because the year node already has children and would not be loaded
					// again. The force makes sure the tree is rewired and saved.
					await CheckDynamicStructureAsync(checkedStructure, true);
				}
				else
				{
					this._log.Error($"Steuerjahr {year} konnte nicht angelegt werden!");
				}
			}
			catch (Exception e)
			{
				_log.Exception(e);
			}
		}

		/// <summary>
		/// Works on the clicked node's current IsChecked. When checked, missing Meine Steuern years
		/// are loaded first, so the children ticked afterwards include them. Then ancestors are
		/// checked, and visible descendants are set to the same state. Unchecking leaves ancestors
		/// untouched.
		/// </summary>
		private async void CheckboxCommandExecute(object obj)
		{
			_log.Info($"{nameof(CheckboxCommandExecute)}()");

			StructureSelection checkedStructure = (StructureSelection)obj;

			bool isChecked = checkedStructure.IsChecked;
			checkedStructure.IsChecked = isChecked;

			IsBusy = true;

			if (checkedStructure.IsChecked)
			{
				await CheckDynamicStructureAsync(checkedStructure);
			}

			if (isChecked)
			{
				CheckParentStructureRecursive(checkedStructure, isChecked);
			}

			CheckChildsRecursive(checkedStructure, isChecked);

			IsBusy = false;
		}

		private bool DatevUoCommandCanExecute(object obj)
		{
			return true;
		}

		/// <summary>
		/// Clears the typed filter and shows the UO tree. The combo box selection is not updated
		/// here.
		/// </summary>
		private void DatevUoCommandExecute(object obj)
		{
			FilterText = "";
			ShowStructure(StructureType.DatevUo, _app.DatevUoStructureSelection);
			InitFetchStructureHint();
		}

		private bool DatevMyTaxesCommandCanExecute(object obj)
		{
			return true;
		}

		/// <summary>
		/// Clears the typed filter and shows the Meine Steuern tree. The combo box selection is not
		/// updated here.
		/// </summary>
		private void DatevMyTaxesCommandExecute(object obj)
		{
			FilterText = "";
			ShowStructure(StructureType.DatevMyTaxes, _app.DatevMyTaxesStructureSelection);
			InitFetchStructureHint();
		}

		private bool FilterCharsCommandCanExecute(object obj)
		{
			return true;
		}

		/// <summary>
		/// Toggles a letter filter. Clicking the active letter again clears it to '\0', and
		/// clicking another letter switches to that one. In performance mode with no typed text,
		/// _currentFilterChar is reset first, so the clicked letter is always applied and a letter
		/// filter cannot be switched off there.
		/// </summary>
		private void FilterCharsCommandExecute(object obj)
		{
			FilterChar filterChar = (FilterChar)obj;

			_log.Debug($"FilterCharsCommandExecute filterChar: '{filterChar.Char}'");

			IsBusy = true;

			// All toggles are unchecked first, so at most one letter button shows as checked.
			ResetFilterCharToggleButtons();

			if (IsPerformanceModeActive() && string.IsNullOrEmpty(FilterText))
			{
				filterChar.IsChecked = true;
				_currentFilterChar = '\0';
			}

			if (_currentFilterChar == filterChar.Char)
			{
				// If the button is pressed again the filter gets deleted
				_currentFilterChar = '\0';
			}
			else
			{
				_currentFilterChar = filterChar.Char;
				filterChar.IsChecked = true;
			}

			// A '\0' here makes FilterStructure show every entry, filtered only by any typed text.
			FilterStructure(_currentFilterChar);

			IsBusy = false;
		}

		private bool DeleteFilterTextCommandCanExecute(object obj)
		{
			return true;
		}

		/// <summary>
		/// Clearing the text runs the filter again through the FilterText setter.
		/// </summary>
		private void DeleteFilterTextCommandExecute(object obj)
		{
			FilterText = string.Empty;
		}
		#endregion


		#region EVENTS

		private void OnSelectedItemChanged(object sender, StructureType e)
		{
			ChangeStructure(e);
		}

		#endregion

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling property's name, so setters call this without
		/// arguments.
		/// </summary>
		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
