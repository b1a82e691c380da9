/*
 * Base for named groups. Name raises a change notification, the hash comes from GroupId alone,
 * ToString shows Name, and ContentEquals compares the id, the name and the description.
 */
namespace ObvoRa.DataModel.Containers.Base
{
    using Caliburn.Micro;
    
    public abstract class BaseGroup : PropertyChangedBase
    {
        private string _name;
        public int GroupId { get; set; }
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                this._name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Description { get; set; }
        
        public override int GetHashCode()
        {
            // Depends only on GroupId, so two groups that pass ContentEquals also share a hash
            // code.
            return GroupId.GetHashCode();
        }

        public override string ToString()
        {
            // Returns null while Name is unset.
            return Name;
        }

        /// <summary>
        /// Check if contents are equal not including calculated properties
        /// </summary>
        public virtual bool ContentEquals(BaseGroup other)
        {
            if (this.GroupId != other.GroupId) { return false; }
            if (this.Name != other.Name) { return false; }
            if (this.Description != other.Description) { return false; }

            return true;
        }
    }
}
