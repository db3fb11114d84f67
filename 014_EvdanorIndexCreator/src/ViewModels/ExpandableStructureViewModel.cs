/*
 * Keeps two StructureSelection objects for binding and raises PropertyChanged each time either is
 * assigned, so subscribers can reread it. Both setters store the value, then call the shared
 * OnPropertyChanged helper with their own name.
 */
using Evdanor.Models.Annotations;
using Evdanor.RegisterCreator.Models;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Evdanor.IndexCreator.ViewModels
{
    public class ExpandableStructureViewModel : INotifyPropertyChanged
    {
        private StructureSelection _currentStructure;

        private StructureSelection _structureItems;


        public ExpandableStructureViewModel()
        {
            // Assigning through the setters raises events here, but no handler can be subscribed
            // yet during construction.
            CurrentStructure = new StructureSelection("haa");
            StructureItems = new StructureSelection("haalooo");

        }

        public StructureSelection CurrentStructure
        {
            get => _currentStructure;
            set
            {
                // There is no equality check, so assigning the same object again still notifies.
                _currentStructure = value;
                OnPropertyChanged(nameof(CurrentStructure));
            }
        }

        public StructureSelection StructureItems
        {
            get => _structureItems;
            set
            {
                _structureItems = value;
                OnPropertyChanged(nameof(StructureItems));
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Nothing is raised when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
