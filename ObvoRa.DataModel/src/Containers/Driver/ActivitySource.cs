using ObvoRa.DataModel.Containers.Configuration;
using ObvoRa.DataModel.Enums;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Driver
{
   /// <summary>
   /// Where an activity came from. Empty is the default value for an uninitialised activity.
   /// </summary>
   public enum ActivitySource
   {
      /// <summary>
      /// Uninitialized activity
      /// </summary>
      Empty,

      /// <summary>
      /// no data activity from <see cref="ObvoRa.TALBEZOFileReader.Data.DriverActivity"/>
      /// </summary>
      NoData,

      /// <summary>
      /// Driver, User, Driver1, Driver2 and Rest have no description. Each value's place sets its
      /// number, so new values go at the end.
      /// </summary>
      Driver,

      /// <summary>
      /// <see cref="ObvoRa.TALBEZOFileReader.Data.DriverActivity"/>
      /// </summary>
      Tachograph,

      /// <summary>
      /// <see cref="TALBEZOFileReader.Cards.SoloCard.LastCardActivitiesInformationValue.Data"/>
      /// </summary>
      Analog,

      User,

      Driver1,

      Driver2,

      Rest,

      /// <summary>
      /// From talbezo or dtco file
      /// </summary>
      File
   }
}
