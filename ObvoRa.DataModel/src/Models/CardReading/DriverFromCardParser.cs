/*
 * Builds one DriverLarge aggregate from a parsed DriverCard: each private helper casts one card
 * file (identification, activities, faults, events, places, GNSS, downloads, licence) out of the
 * card by its type and converts it into data-model objects. ParseData drives the order: vehicles
 * used and activities are built first, because the open-ended last vehicle is trimmed against the
 * activity list and the download date is derived from it. The driver's card number is built from
 * the identification file and then written into every collection with ActualizeCardNumber before
 * the aggregate is returned.
 */
using ObvoRa.DataModel.Collections;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Converters.CardReading;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.SCReader;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using VehicleRegistrationNumber = ObvoRa.DataModel.Containers.Vehicle.VehicleRegistrationNumber;
using ActivityTypes = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes;

namespace ObvoRa.DataModel.Models.CardReading
{
    public partial class DriverFromCardParser : Interfaces.IDriverFromCardParser
    {
        public DriverLarge GetData(DriverCard cardContents)
        {
            // A missing card yields null rather than an exception, and ParseData can also return
            // null, so callers must handle null in both cases.
            if (cardContents == null)
            {
                return null;
            }
            return ParseData(cardContents);
        }

        private DriverLarge ParseData(DriverCard driverCard)
        {
            // Vehicle used
            var vehiclesUsed = GetVehicleUsed(driverCard);

            // Driver activities
            var driverActivityChangeInfos = GetDriverActivityChangeInfos(driverCard, out var daysInFile);
            // The change infos from the previous step can be null when the card has no activity
            // file, and daysInFile is then 0.
            var driverActivities = GetDriverActivities(driverActivityChangeInfos, vehiclesUsed, driverCard);
            // A null activity list aborts the whole parse, so no partial driver is returned.
            if (driverActivities == null)
            {
                return null;
            }

            // This must run after activities exist, because the last vehicle's open end time is
            // replaced with an activity end time.
            FixInfititeVehiclesUsed(vehiclesUsed, driverActivities);

            // Only availability, work and driving count toward ActivityDays. Any other activity
            // type is ignored here.
            var timeDrivingActivities = driverActivities.Where(a =>
                a.Type == ActivityTypes.Availability ||
                a.Type == ActivityTypes.Work ||
                a.Type == ActivityTypes.Driving)
                .ToList();

            // Amount of days with driver activity
            var activityDays = new List<DateTime>();
            // Each activity contributes the calendar date of its StartTime only. An activity
            // running from 23:00 on the 3rd to 02:00 on the 4th adds just the 3rd. Contains keeps
            // the dates distinct.
            foreach (var a in timeDrivingActivities)
            {
                var dayOnly = new DateTime(a.StartTime.Year, a.StartTime.Month, a.StartTime.Day);
                if (!activityDays.Contains(dayOnly))
                {
                    activityDays.Add(dayOnly);
                }
            }

            // Driver places
            var driverPlaces = GetStartEndPlaces(driverCard);

            // Driver card activity
            var driverCardActivity = GetCardActivity(driverActivityChangeInfos);

            // OutOfScopes
            var outOfScopes = GetOutOfScope(driverCard);

            // Faults
            var faults = GetFaults(driverCard);

            // Events
            var events = GetEvents(driverCard);

            // Gnss records
            var gnssRecords = GetGnssRecords(driverCard);

            // Driver card details
            var identification = (Identification)driverCard[typeof(Identification)];
            // The card number is trimmed, so trailing padding from the fixed-width field does not
            // become part of the number used for syncing below.
            var newDriverCardNumber = new DriverCardNumber(
                identification.fileStructure.cardNumber.ToString().Trim(),
                identification.fileStructure.cardIssuingMemberState.NationCode);

            // The download date comes from the latest activity start, not from the card download
            // file, which feeds only the history.
            var downloadDate = GetCardDownloadDate(driverActivities);
            var downloadHistory = GetCardDownloadHistory(driverCard);

            var drivingLicense = GetDriverLicense(driverCard);
            var driverCardDetails = new DriverCardDetails
            {
                CardNumber = newDriverCardNumber,
                CardIssuingNationCode = identification.fileStructure.cardIssuingMemberState.NationCode,
                CardValidFrom = identification.fileStructure.cardValidityBegin.RawDate,
                CardValidTo = identification.fileStructure.cardExpiryDate.RawDate,
                CardIssueDate = identification.fileStructure.cardIssueDate.RawDate,
                CardHolderFirstNames = identification.fileStructure.cardHolderName.holderFirstNames.Decoded,
                CardHolderSurname = identification.fileStructure.cardHolderName.holderSurname.Decoded,
                CardHolderBirthDate = identification.fileStructure.cardHolderBirthDate.Date,
                CardDownloadDate = downloadDate,
                CardDownloadHistory = downloadHistory,
                DaysInFile = daysInFile,
                ActivityDays = activityDays.Count
            };

            // Name, surname and birthday are copied from the card details built above, so both
            // objects carry the same values.
            var newDriver = new Driver
            {
                IsActive = true,
                Name = driverCardDetails.CardHolderFirstNames,
                Surname = driverCardDetails.CardHolderSurname,
                Birthday = driverCardDetails.CardHolderBirthDate,
                DriverCards = new ObservableCollection<DriverCardDetails> { driverCardDetails },
                Pesel = identification.fileStructure.cardIssuingMemberState.NationCode == NationalityCodesConverter.PolandCountryCode // Pesel is important only if NC is poland (forbidden characters)
                    ? identification.fileStructure.cardNumber.ToString().Trim().Substring(1, 11)
                    : string.Empty,
                DrivingLicenceNumber = drivingLicense
            };

            // sync card numbers
            ActualizeCardNumber(driverActivities, newDriverCardNumber);
            ActualizeCardNumber(driverPlaces, newDriverCardNumber);
            ActualizeCardNumber(driverCardActivity, newDriverCardNumber);
            ActualizeCardNumber(outOfScopes, newDriverCardNumber);
            ActualizeCardNumber(vehiclesUsed, newDriverCardNumber);
            ActualizeCardNumber(events, newDriverCardNumber);
            ActualizeCardNumber(faults, newDriverCardNumber);
            ActualizeCardNumber(gnssRecords, newDriverCardNumber);

            // Every collection here has already had its card number set. Places, card activities
            // and out-of-scopes may still be null.
            var resultingDriverData = new DriverLarge
            {
                Driver = newDriver,
                DriverActivities = driverActivities,
                DriverPlaces = driverPlaces,
                DriverCardActivities = driverCardActivity,
                DriverOutOfScopes = outOfScopes,
                VehiclesUsed = vehiclesUsed,
                Faults = faults,
                Events = events,
                GnssPlaceRecords = gnssRecords
            };

            return resultingDriverData;
        }

        /// <summary>
        /// Closes an open-ended last vehicle record. If its EndTime is DateTime.MaxValue, it takes
        /// the end time of the last activity, in list order, whose EndTime is finite. It is left
        /// unchanged if either list is empty, or if that end time is not after the vehicle's start.
        /// </summary>
        private void FixInfititeVehiclesUsed(List<VehiclesUsed> vehiclesUsed, List<RelatedDriverActivity> driverActivities)
        {
            if (vehiclesUsed == null || driverActivities == null || !vehiclesUsed.Any() || !driverActivities.Any())
            {
                return;
            }
            // A last vehicle with a real end time is already closed, and earlier vehicles are
            // never inspected.
            if (vehiclesUsed.Last().EndTime < DateTime.MaxValue)
            {
                return;
            }

            var lastActivity = driverActivities.LastOrDefault(x => x.EndTime < DateTime.MaxValue);
            // Example: the vehicle starts at 08:00 and the last finite activity ends at 16:30, so
            // the vehicle end becomes 16:30. If that activity had ended at 07:00, at or before the
            // start, the vehicle keeps MaxValue.
            if (lastActivity == null || lastActivity.EndTime <= vehiclesUsed.Last().StartTime)
            {
                return;
            }

            vehiclesUsed.Last().EndTime = lastActivity.EndTime;
        }

        private List<VehicleFault> GetFaults(DriverCard driverCard)
        {
            var faults = new List<VehicleFault>();

            // The nested loops walk each group of fault records and then each record in the group.
            // A missing faults file gives an empty list, not null.
            var faultData = (Faults_Data)driverCard[typeof(Faults_Data)];
            if (faultData != null)
            {
                foreach (var faultRecordList in faultData.fileStructure.cardFaultRecords)
                {
                    foreach (var faultRecord in faultRecordList.Value)
                    {
                        // The registration bytes are read as ASCII text. Records whose decoded
                        // string is empty are skipped, so they never reach the result.
                        var vehRegNumber = Encoding.ASCII.GetString(faultRecord.Value.faultVehicleRegistration.vehicleRegistrationNumber.vehicleRegNumber.GetBytes());
                        if (!string.IsNullOrEmpty(vehRegNumber))
                        {
                            // Only the registration number is known here, so the nation argument
                            // is passed as null.
                            faults.Add(new VehicleFault
                            {
                                Type = faultRecord.Value.faultType.ToString(),
                                BeginTime = faultRecord.Value.faultBeginTime.RawDate,
                                EndTime = faultRecord.Value.faultEndTime.RawDate,
                                VehicleRegistrationNumber = new VehicleRegistrationNumber(vehRegNumber, null)
                            });
                        }
                    }
                }
            }

            return faults;
        }

        private List<VehicleEvent> GetEvents(DriverCard driverCard)
        {
            var events = new List<VehicleEvent>();

            // Mirrors GetFaults for event records, with the same empty-registration filter and the
            // same empty-list result when the file is absent.
            var eventData = (Events_Data)driverCard[typeof(Events_Data)];
            if (eventData != null)
            {
                foreach (var eventRecordList in eventData.fileStructure.cardEventRecords)
                {
                    foreach (var eventRecord in eventRecordList.Value)
                    {
                        var vehRegNumber = Encoding.ASCII.GetString(eventRecord.Value.eventVehicleRegistration.vehicleRegistrationNumber.vehicleRegNumber.GetBytes());
                        if (!string.IsNullOrEmpty(vehRegNumber))
                        {
                            events.Add(new VehicleEvent
                            {
                                Type = eventRecord.Value.eventType.ToString(),
                                BeginTime = eventRecord.Value.eventBeginTime.RawDate,
                                EndTime = eventRecord.Value.eventEndTime.RawDate,
                                VehicleRegistrationNumber = new VehicleRegistrationNumber(vehRegNumber, null)
                            });
                        }
                    }
                }
            }

            return events;
        }

        private List<DriverGnssPlaceRecord> GetGnssRecords(DriverCard driverCard)
        {
            // An absent GNSS file returns an empty list, unlike the null returned by the
            // activity-related helpers.
            var gnssData = (GNSS_Places)driverCard[typeof(GNSS_Places)];
            if (gnssData == null)
            {
                return new List<DriverGnssPlaceRecord>();
            }
            return GnssPlaceRecordConverter.ToGnssPlaceRecord(gnssData.fileStructure.gnssContinousDrivingRecord);
        }

        /// <summary>
        /// The out parameter reports how many daily records the activity file holds. That count
        /// becomes DaysInFile in the card details.
        /// </summary>
        private List<DriverActivityChangeInfo> GetDriverActivityChangeInfos(DriverCard driverCard, out int count)
        {
            var driverActivityData = (Driver_Activity_Data)driverCard[typeof(Driver_Activity_Data)];
            if (driverActivityData == null)
            {
                count = 0;
                return null;
            }

            count = driverActivityData.fileStructure.activityDailyRecords.Count;
            return DriverActivityChangeInfoConverter.ToDriverActivityChangeInfo(driverActivityData.fileStructure.activityDailyRecords);
        }

        /// <summary>
        /// Attaches GNSS coordinates to already-built places by matching each second-generation
        /// place record's entry time to a place's StartTime. The places are updated in place.
        /// </summary>
        private void FillStartEndPlaceWithGnssData(DriverCard driverCard, List<DriverPlace> currentPlaces)
        {
            if (currentPlaces == null || !(currentPlaces.Any()))
            {
                return;
            }

            var placeData = (Places_SecondGen)driverCard[typeof(Places_SecondGen)];
            if (placeData == null)
            {
                return;
            }

            // Lookup is keyed by StartTime, so a record only affects a place whose start equals
            // its entry time exactly.
            var placesDictionary = currentPlaces.ToDistinctDictionary(x => x.StartTime);

            foreach (var placeRecord in placeData.fileStructure.placeRecords)
            {
                // Records without a matching place, or without coordinates, leave the place's
                // existing GnssPlace untouched.
                if (placesDictionary.ContainsKey(placeRecord.Value.entryTime.RawDate))
                {
                    var place = placesDictionary[placeRecord.Value.entryTime.RawDate];
                    if (placeRecord.Value.entryGNSSPlaceRecord?.geoCoordinates != null)
                    {
                        // Latitude and longitude are cast to int before decoding, together with
                        // the record's own GNSS timestamp.
                        place.GnssPlace = GnssPlaceRecord.Decode(
                            (int)placeRecord.Value.entryGNSSPlaceRecord.geoCoordinates.Latitude,
                            (int)placeRecord.Value.entryGNSSPlaceRecord.geoCoordinates.Longitude,
                            placeRecord.Value.entryGNSSPlaceRecord.timeStamp.RawDate);
                    }
                }
            }
        }

        private List<DriverCardActivity> GetCardActivity(List<DriverActivityChangeInfo> activityChangeInfos)
        {
            // A null input propagates as null, and ActualizeCardNumber later skips it.
            if (activityChangeInfos == null)
            {
                return null;
            }
            return CardActivityConverter.ToCardActivity(activityChangeInfos);
        }

        private string GetDriverLicense(DriverCard driverCard)
        {
            var drivingLicenceInfo = (Driving_Licence_Info)driverCard[typeof(Driving_Licence_Info)];
            // A licence is returned only when the field exists and reports itself valid. In every
            // other case the driver gets a null licence number.
            if (drivingLicenceInfo?.fileStructure.drivingLicenceNumber != null && drivingLicenceInfo.fileStructure.drivingLicenceNumber.IsValid)
            {
                return drivingLicenceInfo.fileStructure.drivingLicenceNumber.ToString().Trim();
            }
            return null;
        }

        private DriverCardDownload GetCardDownloadDate(List<RelatedDriverActivity> activities)
        {
            // The activity list is non-null here because ParseData returns early on null.
            if (activities.Any())
            {
                // Example: activities starting 08:00 and 14:00 on the same day give a download
                // date of 14:00, the latest start rather than any end time.
                return new DriverCardDownload
                {
                    DownloadDate = activities.Max(i => i.StartTime),
                    DateSource = DriverCardDownload.DownloadDateSource.LastDriverActivity
                };
            }

            // With no activities, the download date is left unset and the source is marked
            // Unknown.
            return new DriverCardDownload
            {
                DateSource = DriverCardDownload.DownloadDateSource.Unknown
            };
        }

        /// <summary>
        /// The history holds at most one entry, the last card download. It is null when the file is
        /// missing or that date is invalid.
        /// </summary>
        private ObservableCollection<DateTime> GetCardDownloadHistory(DriverCard driverCard)
        {
            var cardDownloadData = (Card_Download)driverCard[typeof(Card_Download)];
            if (cardDownloadData == null)
            {
                return null;
            }
            if (!cardDownloadData.fileStructure.lastCardDownload.IsValid)
            {
                return null;
            }
            return new ObservableCollection<DateTime>
            {
                cardDownloadData.fileStructure.lastCardDownload.RawDate
            };
        }

        /// <summary>
        /// Stamps each record with the card number through SetRelatedDriver, always passing 0 as
        /// the second argument. The List arguments are accepted because IEnumerable is covariant,
        /// which means their element types implement IRelatedDriverCardIdentification.
        /// </summary>
        private void ActualizeCardNumber(IEnumerable<IRelatedDriverCardIdentification> driverCardRelatedEvents, DriverCardNumber driverCardNumber)
        {
            // A null collection, for example card activities from a card without an activity file,
            // is skipped.
            if (driverCardRelatedEvents == null)
            {
                return;
            }

            foreach (var activity in driverCardRelatedEvents)
            {
                activity.SetRelatedDriver(driverCardNumber, 0);
            }
        }
    }
}
