namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// NotSet is explicitly -1, so Above35Ton is 0 and is the default value; MiniBus is 6. This
    /// list numbers MiniBus differently from VehicleType.
    /// </summary>
    public enum TripVehicleType
    {
        NotSet = -1,
        /// <summary>
        /// Above 35 ton vehicle
        /// </summary>
        Above35Ton,
        /// <summary>
        /// Below 35 ton vehicle
        /// </summary>
        Below35Ton,
        /// <summary>
        /// Bus vehicle
        /// </summary>
        Bus,
        /// <summary>
        /// Train
        /// </summary>
        Train,
        /// <summary>
        /// Ferry
        /// </summary>
        Ferry,
        /// <summary>
        /// Plane
        /// </summary>
        Plane,
        /// <summary>
        /// MiniBus vehicle
        /// </summary>
        MiniBus
    }
}
