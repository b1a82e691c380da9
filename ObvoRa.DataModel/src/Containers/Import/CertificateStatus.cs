/*
 * Certificate check outcome; an unassigned field of this type reads as Valid.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public enum CertificateStatus
    {
        Valid,
        Invalid,
        Unknown
    }
}
