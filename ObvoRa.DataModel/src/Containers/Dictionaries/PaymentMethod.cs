/*
 * A payment method entry. Both Equals overloads compare Id only and return false for null.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Dictionaries;

namespace ObvoRa.DataModel.Containers.Dictionaries
{
    public class PaymentMethod : PropertyChangedBase, IDictionaryItemBase
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public bool Equals(PaymentMethod other)
        {
            return Id == other?.Id;
        }

        public override bool Equals(object obj)
        {
            var paymentMethod = obj as PaymentMethod;
            return Id == paymentMethod?.Id;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes Id and Name. The unchecked block lets the multiplication wrap on overflow
                // instead of throwing.
                return (Id * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }
    }
}
