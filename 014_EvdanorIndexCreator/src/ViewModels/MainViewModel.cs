using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evdanor.ApiClient.Models;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models.Enums;
using Evdanor.IndexCreator.Views;
using Evdanor.IndexCreator.Views.UserControls;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Themes.Commands;
using Evdanor.Translation;
using System.Runtime.CompilerServices;
using ToastNotifications;
using Notifier = ToastNotifications.Notifier;

namespace Evdanor.IndexCreator.ViewModels
{
	/// <summary>
	/// Drives the wizard steps (start, fetch, select, create), the settings and TOC editor views,
	/// and the update and support dialogs.
	/// </summary>
	public class MainViewModel : INotifyPropertyChanged, IMainViewModel
	{
		/// <summary>
		///     Access to main datacontext
		/// </summary>
		private IApp _app;


		/// <summary>
		///     Logger
		/// </summary>
		private ILogger _log;

		/// <summary>
		///     Eventhandling für Tastatur
		/// </summary>
		private Key _pressedKey;

		/// <summary>
		///     Eventhandling für Tastatur
		/// </summary>
		private KeyEventArgs _keyEventArgs;

		/// <summary>
		///     Eventhandling für ViewLoaded
		/// </summary>
		private RoutedEventArgs _viewLoaded;

		/// <summary>
		///     Current UserControl for Wizard
		/// </summary>
		private UserControl _currentMainView;

		/// <summary>
		///     Current UserControl for TocEditor
		/// </summary>
		private UserControl _currentTocEditorView;

		/// <summary>
		///     View Header
		/// </summary>
		private string _mainLabel;

		/// <summary>
		///     Current UserControl for Wizard-Childview
		/// </summary>
		private UserControl _currentWizardView;

		/// <summary>
		///     Current steps for Breadcrumb menu
		/// </summary>
		private BreadcrumbSteps _breadcrumbSteps;

		/// <summary>
		///     Bool when Settings were closed or opened
		/// </summary>
		private bool
			_isSettingsClosed;

		/// <summary>
		///     Bool when TocEditor were closed or opened
		/// </summary>
		private bool
			_isTocEditorClosed;

		/// <summary>
		///     Bool when TocEditor Save Button was pressed
		/// </summary>
		private bool
			_isSaveBtnPressed;

		/// <summary>
		///     Header of next step button
		/// </summary>
		private string _nextStepHeader;

		/// <summary>
		///     Text of next step button
		/// </summary>
		private string _nextStepText;

		/// <summary>
		///     Step has text with arrow direction for back step
		/// </summary>
		private bool
			_isStepBack;

		/// <summary>
		///     Bool if new Version is available
		/// </summary>
		private bool
			_isNewVersionAvailable;

		private Notifier _checkedNotifier;
		private UserControl _settingsUserControl;
		private UserControl _tocEditorUserControl;

		/// <summary>
		///     Currently pressed key on keyboard
		/// </summary>
		public Key PressedKey
		{
			get => _pressedKey;
			set
			{
				_pressedKey = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Eventhandling für Tastatur
		/// </summary>
		public KeyEventArgs KeyEventArgs
		{
			get => _keyEventArgs;
			set
			{
				_keyEventArgs = value;
				// Handled before notifying, so the shortcut fires on every assignment from the
				// view.
				HandlePressedKey(_keyEventArgs);
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Eventhandling für ViewLoaded
		/// </summary>
		public RoutedEventArgs ViewLoaded
		{
			get => _viewLoaded;
			set
			{
				_viewLoaded = value;
				// Each time the view reports loaded, a fresh update check runs; the null check
				// covers a missing app.
				_app?.CheckUpdatesAsync();
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Wizard UserControl
		/// </summary>
		public UserControl CurrentMainView
		{
			get => _currentMainView;
			private set
			{
				_currentMainView = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// TocEditor UserControl
		/// </summary>
		public UserControl CurrentTocEditorView
		{
			get => _currentTocEditorView;
			private set
			{
				_currentTocEditorView = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Current Page Header
		/// </summary>
		public string MainLabel
		{
			get => _mainLabel;
			private set
			{
				_mainLabel = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Wizard Childview UserControl
		/// </summary>
		public UserControl CurrentWizardView
		{
			get => _currentWizardView;
			private set
			{
				_currentWizardView = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Breadcrumb Steps
		/// </summary>
		public BreadcrumbSteps BreadcrumbSteps
		{

			get => _breadcrumbSteps;
			private set
			{
				_breadcrumbSteps = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Bool when Settings were Closed or opened
		/// </summary>
		public bool IsSettingsClosed
		{
			get => _isSettingsClosed;
			set
			{
				_isSettingsClosed = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Bool when TocEditor were Closed or opened
		/// </summary>
		public bool IsTocEditorClosed
		{
			get => _isTocEditorClosed;
			set
			{
				_isTocEditorClosed = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Bool when TocEditor Save Button was pressed
		/// </summary>
		public bool IsSaveBtnPressed
		{
			get => _isSaveBtnPressed;
			set
			{
				_isSaveBtnPressed = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Header of next step button
		/// </summary>
		public string NextStepHeader
		{
			get => _nextStepHeader;
			set
			{
				_nextStepHeader = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Text of next step button
		/// </summary>
		public string NextStepText
		{
			get => _nextStepText;
			set
			{
				_nextStepText = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Step has text with arrow direction for back step
		/// </summary>
		public bool IsStepBack
		{
			get => _isStepBack;
			set
			{
				_isStepBack = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Bool if New Version is available, default false
		/// </summary>
		public bool IsNewVersionAvailable
		{
			get => _isNewVersionAvailable;
			set
			{
				_isNewVersionAvailable = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///     Version information from the update check
		/// </summary>
		public UpdateCheckVersionInfo VersionInfo { get; private set; }

		/// <summary>
		///     UserControl for settings
		/// </summary>
		private UserControl SettingsUserControl
		{
			// Created lazily and set to null on close, so each opening gets a fresh control and
			// view model.
			get => _settingsUserControl ??= new SettingsUserControl();
			set => _settingsUserControl = value;
		}

		private UserControl TocEditorUserControl
		{
			// Same lazy pattern as settings; closing the editor sets it to null so the next open
			// starts clean.
			get => _tocEditorUserControl ??= new TocEditorView();
			set => _tocEditorUserControl = value;
		}

		/// <summary>
		///     Command for NextStepButton
		/// </summary>
		public ICommand NextStepButton { get; private set; }

		/// <summary>
		///     Command for FetchStructurePage
		/// </summary>
		public ICommand FetchStructure { get; private set; }

		/// <summary>
		///     Command for StructurePage
		/// </summary>
		public ICommand StructureSelection { get; private set; }

		/// <summary>
		///     RegisterSelectCommand
		/// </summary>
		public ICommand RegisterSelectNotificationCommand { get; private set; }

		/// <summary>
		///     CloseNotificationCommand
		/// </summary>
		public ICommand CloseNotificationCommand { get; private set; }

		/// <summary>
		/// Command for CreatePdfPage
		/// </summary>
		public ICommand CreatePdf { get; private set; }

		/// <summary>
		/// Command for StartPage
		/// </summary>
		public ICommand Start { get; private set; }

		/// <summary>
		/// Command for Print
		/// </summary>
		public ICommand Drucken { get; private set; }

		/// <summary>
		/// Command for OpenSettingsButton
		/// </summary>
		public ICommand OpenSettings { get; private set; }

		/// <summary>
		/// Command for CloseSettingsButton
		/// </summary>
		public ICommand CloseSettings { get; private set; }

		/// <summary>
		/// Command for SaveSettingsButton
		/// </summary>
		public ICommand SaveSettings { get; private set; }

		/// <summary>
		/// Command for UpdateButton
		/// </summary>
		public ICommand UpdateButtonCommand { get; private set; }

		/// <summary>
		/// Command for OpenInfoWindowButton
		/// </summary>
		public ICommand OpenInfoWindowCommand { get; private set; }

		/// <summary>
		/// Command for OpenTocEditorButton
		/// </summary>
		public ICommand OpenTocEditor { get; private set; }

		/// <summary>
		/// Command for CloseTocEditorButton
		/// </summary>
		public ICommand CloseTocEditor { get; private set; }

		/// <summary>
		/// Command for SaveTocEditorButton
		/// </summary>
		public ICommand SaveTocEditor { get; private set; }

		public MainViewModel()
		{
			InitDependencies();
			Init();
		}

		public MainViewModel(IApp app, ILogger logger)
		{
			_app = app ?? throw new Exception("IApp not initialized!");
			_log = logger ?? throw new Exception("ILogger not initialized!");
			Init();
		}

		private void InitDependencies()
		{
			_app = (App) Application.Current;
			_log = ((App) Application.Current).Logger;
		}

		private void Init()
		{
			InitView();
			InitCommands();

			// Subscribed after the commands exist; IsNewVersionAvailable and VersionInfo stay at
			// defaults until the first check reports.
			_app.UpdateSearched += AppOnUpdateSearched;
			// The wizard is shown first, so settings start out closed.
			IsSettingsClosed = true;
		}

		private void InitView()
		{
			_log.Info("InitView()");

			BreadcrumbSteps = new BreadcrumbSteps
			{
				Start =
				{
					IsChecked = true
				}
			};
			// The button starts with the Start step texts, e.g. "zum Strukturabruf".
			NextStepHeader = BreadcrumbSteps.Start.ButtonHeader;
			NextStepText = BreadcrumbSteps.Start.ButtonText;
			CurrentMainView = new WizardPage();
			CurrentWizardView = new StartPage();
			MainLabel = LanguageSource.Instance["SBIC_Main_WizardLabel"];
		}

		private void InitCommands()
		{
			NextStepButton = new RelayCommand(NextStepButtonExecute, NextStepButtonCanExecute);
			FetchStructure = new RelayCommand(FetchStructureExecute);
			StructureSelection = new RelayCommand(StructureSelectionExecute);
			RegisterSelectNotificationCommand = new RelayCommand(RegisterSelectNotificationCommandExecute);
			CloseNotificationCommand = new RelayCommand(CloseNotificationCommandExecute);
			CreatePdf = new RelayCommand(CreatePdfExecute);
			Start = new RelayCommand(StartExecute);
			Drucken = new RelayCommand(DruckenExecute);
			OpenSettings = new RelayCommand(OpenSettingsExecute);
			SaveSettings = new RelayCommand(SaveSettingsExecute);
			CloseSettings = new RelayCommand(CloseSettingsExecute);
			UpdateButtonCommand = new RelayCommand(UpdateButtonCommandExecute);
			OpenInfoWindowCommand = new RelayCommand(OpenInfoWindowCommandExecute);
			OpenTocEditor = new RelayCommand(OpenTocEditorExecute);
			SaveTocEditor = new RelayCommand(SaveTocEditorExecute);
			CloseTocEditor = new RelayCommand(CloseTocEditorExecute);
		}


		private void ShowUpdateWindow()
		{
			var test = new UpdateWindow(_app.GetLocalVersion(), VersionInfo);
			var res = test.ShowDialog();
			_log.Debug($"res: {res}");
		}

		private void ShowInfoWindow()
		{
			var test = new InfoWindow();
			var res = test.ShowDialog();
			_log.Debug($"res: {res}");
		}

		/// <summary>
		///     Opens Support window
		/// </summary>
		private void ShowSupportWindow()
		{
			var test = new SupportWindow();
			var res = test.ShowDialog();
			_log.Debug($"res: {res}");
		}

		private void ShowSettings()
		{
			_log.Info("ShowSettings()");
			CurrentMainView = SettingsUserControl;
			MainLabel = LanguageSource.Instance["SBIC_Main_SettingsLabel"];
			IsSettingsClosed = false;
		}

		private void HideSettings()
		{
			// Setting null makes the next ShowSettings build a new control instead of reusing
			// edited state.
			SettingsUserControl = null;
			CurrentMainView = new WizardPage();
			CurrentWizardView = new StartPage();
			MainLabel = LanguageSource.Instance["SBIC_Main_WizardLabel"];
			IsSettingsClosed = true;
		}

		private void SaveSettings2()
		{
			// Must run before HideSettings, which drops the control holding this view model.
			_log.Info("SaveSettings()");
			((SettingsViewModel) SettingsUserControl.DataContext).SaveSettings();
		}

		private void DiscardSettings()
		{
			// Also runs before HideSettings; otherwise the getter would create a fresh control and
			// discard on that instead.
			_log.Info("DiscardSettings()");
			((SettingsViewModel) SettingsUserControl.DataContext).DiscardSettings();
		}

		/// <summary>
		///     HandleKeyPress
		/// </summary>
		/// <param name="key"></param>
		private void HandlePressedKey(Key key)
		{
			if (key == Key.S)
			{
				_log.Warn("key S pressed");
				ShowSupportWindow();
			}
		}

		/// <summary>
		///     HandleKeyPresses
		/// </summary>
		/// <param name="keyEventArgs"></param>
		private void HandlePressedKey(KeyEventArgs keyEventArgs)
		{
			// Support window opens only for Ctrl+Shift+S; either Ctrl and either Shift key count.
			if (keyEventArgs == null) return;
			if (!keyEventArgs.KeyboardDevice.IsKeyDown(Key.LeftCtrl) &&
			    !keyEventArgs.KeyboardDevice.IsKeyDown(Key.RightCtrl))
				return;
			if (!keyEventArgs.KeyboardDevice.IsKeyDown(Key.LeftShift) &&
			    !keyEventArgs.KeyboardDevice.IsKeyDown(Key.RightShift))
				return;

			if (keyEventArgs.Key == Key.S)
			{
				_log.Warn("CTRL + SHIFT + key S pressed");
				ShowSupportWindow();
			}
		}

		private void AppOnUpdateSearched(object sender, UpdateCheckEventArgs e)
		{
			IsNewVersionAvailable = e.UpdateAvailable;
			VersionInfo = _app.VersionInfo;
		}


		/// <summary>
		/// "Next" stays disabled on the start page without a license, and on the selection page
		/// while no register is checked in any of the five structures.
		/// </summary>
		private bool NextStepButtonCanExecute(object obj)
		{
			if (CurrentWizardView is StartPage && _app.LicenseService.IndexCreatorLicense == null)
			{
				_log.Warn("[weiter] disabled, because license not initalized");
				return false;
			}

			if (CurrentWizardView is StructureSelectionPage)
			{
				var converter = new StructureConverter(_log);
				var countRegister =
					converter.CalculateCheckedRegisterElements(_app.StructureSelection);
				var countMyTaxes =
					converter.CalculateCheckedRegisterElements(_app.DatevMyTaxesStructureSelection);
				var countUo =
					converter.CalculateCheckedRegisterElements(_app.DatevUoStructureSelection);
				var countAgenda =
					converter.CalculateCheckedRegisterElements(_app.AgendaStructureSelection);
				var countDap =
					converter.CalculateCheckedRegisterElements(_app.DatevPersonalAkteStructureSelection);
				var countDms =
					converter.CalculateCheckedRegisterElements(_app.DatevDmsStructureSelection);

				// All six counts must be zero to block; one checked element in any source is
				// enough.
				if (countRegister == 0 && countMyTaxes == 0 && countUo == 0 && countAgenda == 0 &&
				    countDap == 0 && countDms == 0)
				{
					_log.Verbose("[weiter] disabled, because no elements where checked", VerbosityLevel.information);
					return false;
				}
			}

			return true;
		}

		private void RegisterSelectNotificationCommandExecute(object obj)
		{
			// Warns only on the selection page and only while nothing is checked; the notifier is
			// kept so CloseNotificationCommand can dispose it.
			if (CurrentWizardView is StructureSelectionPage)
				if (!NextStepButtonCanExecute(obj))
					_checkedNotifier = _app.Notifier.Show(NotificationType.Warning, LanguageSource.Instance["SBIC_Error_PleaseSelectAnObject"], 30, 100, 300);
		}

		private void CloseNotificationCommandExecute(object obj)
		{
			if (CurrentWizardView is StructureSelectionPage)
			{
				_checkedNotifier?.Dispose();
			}
		}

		private void NextStepButtonExecute(object obj)
		{
			MainLabel = LanguageSource.Instance["SBIC_Main_WizardLabel"];
			// Steps advance in a fixed cycle: Start → Fetch → Select → Create → Start.
			switch (CurrentWizardView)
			{
				case StartPage:
					CurrentWizardView = new FetchStructurePage();
					BreadcrumbSteps.Fetch.IsChecked = true;
					NextStepText = "zur Registerauswahl";
					break;
				case FetchStructurePage:
					CurrentWizardView = new StructureSelectionPage();
					BreadcrumbSteps.Select.IsChecked = true;
					NextStepText = "zur PDF-Erstellung";
					break;
				case StructureSelectionPage:
				{
					var structureSelectionViewModel =
						(StructureSelectionViewModel)
						CurrentWizardView.DataContext;
					 // The selection is copied to the app before the page is replaced, because the
					 // new page drops this view model.
					 _app.StructureSelection = structureSelectionViewModel.StructureItems;
					CurrentWizardView = new CreatePdfPage();
					BreadcrumbSteps.Create.IsChecked = true;
					// On the last step the button turns into a back link to the start.
					NextStepHeader = "ZURÜCK";
					NextStepText = "zum Start";
				}
					break;
				// Returning to start clears the later breadcrumbs; Start stays checked from
				// earlier.
				case CreatePdfPage:
					CurrentWizardView = new StartPage();
					BreadcrumbSteps.Create.IsChecked = false;
					BreadcrumbSteps.Fetch.IsChecked = false;
					BreadcrumbSteps.Select.IsChecked = false;
					NextStepHeader = "WEITER";
					NextStepText = "zum Strukturabruf";
					break;
			}
		}

		private void StartExecute(object obj)
		{
			// Clicking Start after fetching has begun resets the wizard to the start page.
			if (BreadcrumbSteps.Fetch.IsChecked)
			{
				BreadcrumbSteps.Reset();
				BreadcrumbSteps.Start.IsChecked = true;
				CurrentWizardView = new StartPage();
				NextStepHeader = "WEITER";
				NextStepText = "zum Strukturabruf";
				return;
			}

			// Otherwise only Start is re-marked and the view stays.
			BreadcrumbSteps.Start.IsChecked = true;
		}

		private void FetchStructureExecute(object obj)
		{
			// Jumping back from select or create resets to the fetch page with Start and Fetch
			// checked.
			if (BreadcrumbSteps.Create.IsChecked || BreadcrumbSteps.Select.IsChecked)
			{
				BreadcrumbSteps.Reset();
				BreadcrumbSteps.Start.IsChecked = true;
				BreadcrumbSteps.Fetch.IsChecked = true;
				CurrentWizardView = new FetchStructurePage();
				NextStepHeader = BreadcrumbSteps.Fetch.ButtonHeader;
				NextStepText = BreadcrumbSteps.Fetch.ButtonText;
				return;
			}

			if (!BreadcrumbSteps.Fetch.IsChecked)
			{
				BreadcrumbSteps.Fetch.IsChecked = true;
				return;
			}

			// Fetch is unchecked only when Select is not checked as well.
			if (!BreadcrumbSteps.Select.IsChecked) BreadcrumbSteps.Fetch.IsChecked = false;
		}

		private void StructureSelectionExecute(object obj)
		{
			// Coming back from create returns to the selection page with Select checked.
			if (BreadcrumbSteps.Create.IsChecked)
			{
				BreadcrumbSteps.Create.IsChecked = false;
				BreadcrumbSteps.Select.IsChecked = true;
				CurrentWizardView = new StructureSelectionPage();
				NextStepHeader = "WEITER";
				NextStepText = BreadcrumbSteps.Create.ButtonText;
				return;
			}

			if (!BreadcrumbSteps.Select.IsChecked)
			{
				BreadcrumbSteps.Select.IsChecked = true;
				return;
			}

			if (!BreadcrumbSteps.Create.IsChecked) BreadcrumbSteps.Select.IsChecked = false;
		}

		private void CreatePdfExecute(object obj)
		{
			if (BreadcrumbSteps.Create.IsChecked)
			{
				BreadcrumbSteps.Create.IsChecked = false;
				return;
			}

			if (!BreadcrumbSteps.Create.IsChecked) BreadcrumbSteps.Create.IsChecked = true;
		}

		private void DruckenExecute(object obj)
		{
		}

		/// <summary>
		///     Opens the settings view
		/// </summary>
		/// <param name="obj"></param>
		private void OpenSettingsExecute(object obj)
		{
			ShowSettings();
		}

		private void SaveSettingsExecute(object obj)
		{
			_log.Info("SaveSettingsExecute()");
			SaveSettings2();
			HideSettings();
		}

		private void CloseSettingsExecute(object obj)
		{
			_log.Info("CloseSettingsExecute()");
			DiscardSettings();
			HideSettings();
		}

		private void UpdateButtonCommandExecute(object obj)
		{
			ShowUpdateWindow();
		}

		private void OpenInfoWindowCommandExecute(object obj)
		{
			ShowInfoWindow();
		}

		private void OpenTocEditorExecute(object obj)
		{
			// The editor replaces the whole main view, not just the wizard child view.
			CurrentMainView = TocEditorUserControl;
			MainLabel = LanguageSource.Instance["SBIC_Main_TocEditorLabel"];
			IsTocEditorClosed = false;
		}


		private void SaveTocEditorExecute(object obj)
		{
			_log.Info("SaveTocEditorExecute()");
			// Set before closing so CloseTocEditorExecute skips the discard path after saving.
			IsSaveBtnPressed = true;
			((TocEditorViewModel) TocEditorUserControl.DataContext).SaveTocEditor();
			CloseTocEditorExecute(obj);
		}

		private void CloseTocEditorExecute(object obj)
		{
			_log.Info("CloseTocEditorExecute()");
			// Discard runs only on a plain close; after a save the flag suppresses it.
			if (!IsSaveBtnPressed)
				((TocEditorViewModel) TocEditorUserControl.DataContext).CloseTocEditor();

			// Reset so the next plain close discards again.
			IsSaveBtnPressed = false;
			// Dropped so the next open builds a new editor; the wizard restarts at the start page.
			TocEditorUserControl = null;
			CurrentMainView = new WizardPage();
			CurrentWizardView = new StartPage();
			MainLabel = LanguageSource.Instance["SBIC_Main_WizardLabel"];
			IsTocEditorClosed = true;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		///     Tells the Window that a Propperty has been changed
		/// </summary>
		/// <param name="propertyName"></param>
		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
