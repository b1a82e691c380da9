/*
 * Light row that adds its own integer Source, hiding the inherited one.
 */
namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class UserModifiedActivityLightDto : DriverActivityLightDto
    {
        public int Source { get; set; }

    }
}
