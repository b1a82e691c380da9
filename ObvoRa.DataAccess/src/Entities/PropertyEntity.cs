namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A named value attached to a trace point.
    /// </summary>
    public class PropertyEntity : EntityDefaultFieldsWithCustomerId
    {
        public int PropertyEntityId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public int TraceEntityId { get; set; }
    }
}
