/*
 * Weight levels attached to violation charges, starting with None.
 */
namespace ObvoRa.DataModel.ViolationsCharges
{
    public enum ViolationWeights
    {
        None,
        PN,
        BPN,
        NN
    }
}
