/*
 * Activity change info that also carries the driver card number as text and the card's issuing
 * nation code.
 */
using ObvoRa.DataModel.Containers.Driver;
namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class VehicleSourceDriverActivityChangeInfo : DriverActivityChangeInfo
    {
        public string DriverCardNumber { get; set; }

        public int CardIssuingNationCode { get; set; }
    }
}
