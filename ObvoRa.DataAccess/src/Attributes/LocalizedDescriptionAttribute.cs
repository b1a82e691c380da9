/*
 * Wraps a resource key and a resource type as a DescriptionAttribute whose text is looked up again
 * on every read of Description, through a ResourceManager built for that type.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace ObvoRa.DataAccess.Attributes
{
    /// <summary>
    ///     Reads the description from the appropriate resource files.
    /// </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly ResourceManager _resource;

        public LocalizedDescriptionAttribute(string resourceKey, System.Type resourceType)
        {
            _resource = new ResourceManager(resourceType);
            _resourceKey = resourceKey;
        }

        public override string Description
        {
            get
            {
                string displayName = _resource.GetString(_resourceKey);

                if (!string.IsNullOrEmpty(displayName)) { return displayName; }

                // A null or empty lookup yields the key in double brackets, so key "Imi" with no
                // resource text reads "[[Imi]]".
                return string.Format("[[{0}]]", _resourceKey);
            }
        }
    }
}
