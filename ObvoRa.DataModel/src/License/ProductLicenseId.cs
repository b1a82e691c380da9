/*
 * Reads a byte buffer as ASCII digits and returns them as an int, with zero standing in for blank,
 * non-numeric or out-of-range text.
 */
namespace ObvoRa.DataModel.License
{
    public class ProductLicenseId
    {
        private readonly byte[] _data;

        public ProductLicenseId(byte[] data)
        {
            _data = data;
        }

        public int Value
        {
            get
            {
                string str = System.Text.Encoding.ASCII.GetString(_data);

                if (string.IsNullOrWhiteSpace(str))
                    return 0;

                int dstrNro;
                // For example, bytes for "42" give 42, while "4x" gives 0.
                if (!int.TryParse(str, out dstrNro))
                    return 0;

                return dstrNro;
            }
        }
    }
}
