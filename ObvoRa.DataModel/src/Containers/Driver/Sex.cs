/*
 * Driver sex; default(Sex) is Male, since Male is zero, not NotSet.
 */
namespace ObvoRa.DataModel.Containers.Driver
{
    public enum Sex
    {
        NotSet = -1,
        Male = 0,
        Female = 1
    }
}
