using System.ComponentModel;

namespace RalteTra.Standards
{
    /// <summary>
    /// One row of the style editor's alias grids: a column header recognised as a scenario. It
    /// tells the editor when the text is changed.
    /// </summary>
    public class AliasWrapper : INotifyPropertyChanged
    {
        private string alias;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A new, empty row added in the grid.
        /// </summary>
        public AliasWrapper()
        {
        }

        public AliasWrapper(string alias, PropertyChangedEventHandler onChanged)
        {
            this.alias = alias;
            PropertyChanged += onChanged;
        }

        public string Alias
        {
            get { return alias; }
            set
            {
                alias = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Alias)));
            }
        }
    }
}
