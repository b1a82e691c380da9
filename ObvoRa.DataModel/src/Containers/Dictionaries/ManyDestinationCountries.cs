/*
 * A Country whose ManyCountries flag always reads true. Its Id starts at 0.
 */
namespace ObvoRa.DataModel.Containers.Dictionaries
{
    public class ManyDestinationCountries : Country
    {
        public bool ManyCountries => true;
    }
}
