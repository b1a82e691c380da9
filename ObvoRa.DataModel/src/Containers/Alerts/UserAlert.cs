/*
 * A plain alert type that only overrides CreateCopy so that copies keep the UserAlert type.
 */
namespace ObvoRa.DataModel.Containers.Alerts
{
    public class UserAlert : Alert
    {
        public override Alert CreateCopy()
        {
            var copy = new UserAlert();
            copy.CopyContent(this);
            return copy;
        }
    }
}
