/*
 * Pairs a field name with a message; ToString joins them as "Field: Message", so a null Field
 * leaves nothing before the colon.
 */
namespace ObvoRa.IntegrationDataModel.Model
{
    public class OperationError
    {
        public string Field { get; set; }
        public string Message { get; set; }

        public override string ToString()
        {
            return $"{Field}: {Message}";
        }
    }
}
