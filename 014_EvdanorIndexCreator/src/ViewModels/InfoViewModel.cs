using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Evdanor.Models.Annotations;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.IndexCreator.ViewModels
{
	public class InfoViewModel : INotifyPropertyChanged
	{
		/// <summary>
		///     Access to main datacontext
		/// </summary>
		private readonly IApp _app;

		/// <summary>
		///     Logger
		/// </summary>
		private ILogger _log;

		private string
			_infoText;

		public string InfoText
		{
			get => _infoText;
			set
			{
				_infoText = value;
				OnPropertyChanged();
			}
		}

		public InfoViewModel()
		{
			// The parameterless constructor takes both dependencies from the running application
			// cast to App.
			_app = (App) Application.Current;
			_log = ((App) Application.Current).Logger;
			Init();
		}

		public InfoViewModel(IApp app, ILogger logger)
		{
			// A null argument throws at construction rather than on first use.
			_app = app ?? throw new Exception("IApp not initialized!");
			_log = logger ?? throw new Exception("ILogger not initialized!");
			Init();
		}


		private void Init()
		{
			InitView();
		}


		private void InitView()
		{
			// The handler is attached before the check starts so its completion reaches this view
			// model. The immediate build below shows whatever update state is known now.
			_app.UpdateSearched += AppOnUpdateSearched;
			_app.CheckUpdatesAsync();
			BuildInfoText();
		}

		private void BuildInfoText()
		{
			var text = "";
			if (_app.UpdateAvailable)
				text += $"Eine neue Version von evdanor.IndexCreator ist Verfügbar ({_app.VersionInfo.Version}).\n";
			else
				text += "evdanor.IndexCreator ist auf dem neusten Stand.\n";

			text += $"Version {_app.GetLocalVersion()}\n";
			text += _app.GetCopyright();

			InfoText = text;
		}

		/// <summary>
		/// The event arguments are ignored. The text is rebuilt from _app, so it reflects the
		/// application's stored update result.
		/// </summary>
		private void AppOnUpdateSearched(object sender, UpdateCheckEventArgs e)
		{
			BuildInfoText();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
