/*
 * Checks whether the current key is banned and sends violation information.
 */
namespace ObvoRa.DataModel.License
{
    public interface IBannedKeysModel
    {
        bool IsKeyBanned();
        void SendViolationInfo();
    }
}
