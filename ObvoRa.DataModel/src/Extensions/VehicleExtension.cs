/*
 * Converts vehicles between the stored VehicleEntity and the business Vehicle, together with their
 * vehicle identification collections, which are converted item by item. It also maps VehicleType
 * to TripVehicleType.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Vehicle;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Extension methods converting vehicle data objects between database layer entities and business (view) layer.  
    /// </summary>
    public static class VehicleExtension
    {
        /// <summary>
        /// Method converting vehicle object from GUI layer to business entity.
        /// </summary>
        /// <param name="vehicle">Vehicle object converted to entity.</param>
        /// <returns>Entity object ready for serialization.</returns>
        public static VehicleEntity ConvertToEntity(this Vehicle vehicle)
        {
            // A null VehicleId becomes 0 as the entity key.
            int vehicleEntityIdOfVehicle = 0;
            if (vehicle.VehicleId != null)
                vehicleEntityIdOfVehicle = vehicle.VehicleId.Value;

            VehicleEntity tempVehicleEntity = new VehicleEntity()
            {
                VehicleEntityId = vehicleEntityIdOfVehicle,
                IsActive = vehicle.IsActive,
                Company = vehicle.Company,
                CounterState = vehicle.CounterState,
                CounterStateDate = vehicle.CounterStateDate,
                Make = vehicle.Make,
                Model = vehicle.Model,
                PhoneNumber = vehicle.PhoneNumber,
                PurchaseDate = vehicle.PurchaseDate,
                SaleDate = vehicle.SaleDate,
                VinNumber = vehicle.VinNumber,
                RegistryNumber = vehicle.RegistryNumber,
                Comments = vehicle.Comments,
                Type = vehicle.Type,
                CheckupDate = vehicle.CheckupDate,
                InsuranceValidityDate = vehicle.InsuranceValidityDate
            };
            // Each identification receives the entity's VehicleEntityId, so every child points at
            // this vehicle. For a vehicle whose VehicleId was null, that id is 0.
            if (vehicle.VehicleIdentifications != null)
            {
                // A null business collection skips this block, so the entity's
                // VehicleIdentifications is left as the new VehicleEntity created it.
                tempVehicleEntity.VehicleIdentifications = new List<VehicleIdentificationEntity>();
                foreach (VehicleIdentification i in vehicle.VehicleIdentifications)
                {
                    tempVehicleEntity.VehicleIdentifications.Add(i.ConvertToEntity(tempVehicleEntity.VehicleEntityId));
                }
            }
            return tempVehicleEntity;
        }

        /// <summary>
        /// Method converting vehicle entity to business object.
        /// </summary>
        /// <param name="vehicleEntity">Vehicle entity object to be converted.</param>
        /// <returns></returns>
        public static Vehicle ConvertToBusinessObject(this VehicleEntity vehicleEntity)
        {
            // IsNotifying is assigned first, so it is false while every other field and the
            // identification collection are filled in. It is set to true again only just before
            // the vehicle is returned.
            Vehicle tempVehicle = new Vehicle()
            {
                IsNotifying = false,
                VehicleId = vehicleEntity.VehicleEntityId,
                IsActive = vehicleEntity.IsActive,
                Company = vehicleEntity.Company,
                CounterState = vehicleEntity.CounterState,
                CounterStateDate = vehicleEntity.CounterStateDate,
                Make = vehicleEntity.Make,
                Model = vehicleEntity.Model,
                PhoneNumber = vehicleEntity.PhoneNumber,
                PurchaseDate = vehicleEntity.PurchaseDate,
                SaleDate = vehicleEntity.SaleDate,
                VinNumber = vehicleEntity.VinNumber,
                RegistryNumber = vehicleEntity.RegistryNumber,
                Comments = vehicleEntity.Comments,
                Type = vehicleEntity.Type,
                CheckupDate = vehicleEntity.CheckupDate,
                InsuranceValidityDate = vehicleEntity.InsuranceValidityDate
            };

            // A null entity collection, for example when the navigation property was not loaded,
            // leaves the business collection as the constructor left it.
            if (vehicleEntity.VehicleIdentifications != null)
            {
                // The collection is replaced with a new ObservableCollection and filled with the
                // converted identifications in entity order.
                tempVehicle.VehicleIdentifications = new ObservableCollection<VehicleIdentification>();
                foreach (VehicleIdentificationEntity v in vehicleEntity.VehicleIdentifications)
                {
                    tempVehicle.VehicleIdentifications.Add(v.ConvertToBusinessObject());
                }
            }

            // The flag is switched back on only after the collection is complete, so the vehicle
            // is returned with IsNotifying set to true.
            tempVehicle.IsNotifying = true;

            return tempVehicle;
        }

        /// <summary>
        /// Above35Ton, Below35Ton and Bus map to the TripVehicleType members of the same names.
        /// </summary>
        public static TripVehicleType ConvertToTripVehicleType(this VehicleType type)
        {
            switch (type)
            {
                case VehicleType.Above35Ton:
                    return TripVehicleType.Above35Ton;
                case VehicleType.Below35Ton:
                    return TripVehicleType.Below35Ton;
                case VehicleType.Bus:
                    return TripVehicleType.Bus;
                // Any vehicle type not listed above maps to MiniBus.
                default:
                    return TripVehicleType.MiniBus;
            }
        }
    }
}
