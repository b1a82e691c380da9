// Stand-in for WiX BootstrapperCore's BootstrapperApplicationData: the bundle's packages, read from
// BootstrapperApplicationData.xml (WixPackageProperties Package/DisplayName), which Burn puts beside the BA.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public class BootstrapperApplicationData
    {
        public BootstrapperApplicationData()
        {
            var file = Path.Combine(Path.GetDirectoryName(typeof(BootstrapperApplicationData).Assembly.Location), "BootstrapperApplicationData.xml");
            if (!File.Exists(file))
            {
                return;
            }

            foreach (var e in XDocument.Load(file).Descendants().Where(x => x.Name.LocalName == "WixPackageProperties"))
            {
                var package = new PackageInfo { Id = (string)e.Attribute("Package"), DisplayName = (string)e.Attribute("DisplayName") };
                Data.Packages[package.Id] = package;
            }
        }

        public BundleInfo Data { get; } = new BundleInfo();
    }

    public class BundleInfo
    {
        public Dictionary<string, PackageInfo> Packages { get; } = new Dictionary<string, PackageInfo>();
    }

    public class PackageInfo
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
