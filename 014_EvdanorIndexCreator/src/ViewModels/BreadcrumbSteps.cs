/*
 * Holds the four wizard breadcrumb steps as a fixed set. Each step carries a localized button
 * header, a fixed German button text naming the next stage, forward/back flags, and a checked
 * state that notifies bindings when set. The steps are created once in the constructor, and Reset
 * clears every step's checked state in one call.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Evdanor.Models.Annotations;
using Evdanor.Translation;

namespace Evdanor.IndexCreator.ViewModels;

public class BreadcrumbSteps
{
	public Step Start { get; }
	public Step Fetch { get; }
	public Step Select { get; }
	public Step Create { get; }

	public BreadcrumbSteps()
	{
		Start = new Step(LanguageSource.Instance["SBIC_Main_Wizard_BtnHeaderNext"], "zum Strukturabruf", true, false);
		Fetch = new Step(LanguageSource.Instance["SBIC_Main_Wizard_BtnHeaderNext"], "zur Registerauswahl", true, false);
		Select = new Step(LanguageSource.Instance["SBIC_Main_Wizard_BtnHeaderNext"], "", true, false);
		// Create is the only step built with the back header and the back flag. Select gets an
		// empty button text.
		Create = new Step(LanguageSource.Instance["SBIC_Main_Wizard_BtnHeaderBack"], "zur PDF-Erstellung", false, true);
	}

	public void Reset()
	{
		// Reset also unchecks Start, so callers that want Start highlighted must set it again
		// afterwards, as StartExecute and FetchStructureExecute do.
		Start.IsChecked = false;
		Fetch.IsChecked = false;
		Select.IsChecked = false;
		Create.IsChecked = false;
	}

	public class Step : INotifyPropertyChanged
	{
		private bool
			_isChecked;

		public string ButtonHeader { get; }

		public string ButtonText { get; }

		public bool IsChecked
		{
			get => _isChecked;
			set
			{
				// Notification fires on every assignment, even when the value is unchanged.
				_isChecked = value;
				OnPropertyChanged();
			}
		}

		public bool IsStepNext { get; }

		public bool IsStepBack { get; }

		/// <summary>
		/// The strings stay null and both direction flags stay false here.
		/// </summary>
		public Step()
		{
		}

		public Step(string buttonHeader, string buttonText)
		{
			ButtonHeader = buttonHeader;
			ButtonText = buttonText;
		}

		public Step(string buttonHeader, string buttonText, bool isStepNext, bool isStepBack)
		{
			ButtonHeader = buttonHeader;
			ButtonText = buttonText;
			IsStepNext = isStepNext;
			IsStepBack = isStepBack;
		}

		public event PropertyChangedEventHandler PropertyChanged;


		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
