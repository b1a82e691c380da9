/*
 * A Country with Id -1 and an empty Name. Since equality uses Id, all instances are equal to each
 * other.
 */
namespace ObvoRa.DataModel.Containers.Dictionaries
{
    public class EmptyDestinationCountry : Country
    {
        public EmptyDestinationCountry()
        {
            Id = -1;
            Name = string.Empty;
        }
    }
}
