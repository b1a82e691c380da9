/*
 * Describes one calendar column: a day number, a display name that raises a change notification
 * whenever it is set, a row-header flag and a property returning the instance itself.
 */
namespace ObvoRa.DataModel.Containers.Calendar
{
    using Caliburn.Micro;

    public class YearColumn : PropertyChangedBase
    {
        private string _name;
        
        public int Day { get; set; }
        
        public string Name
        {
            get { return _name; }

            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public bool IsRowHeader { get; set; }

        public YearColumn Self
        {
            get { return this; }
        }
    }
}
