/*
 * An alert group with a settable Count that is content-comparable with other alert groups.
 */
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Alerts
{
   public interface IAlertGroup : IContentComparable<IAlertGroup>
   {
      int Count { get; set; }
   }
}
