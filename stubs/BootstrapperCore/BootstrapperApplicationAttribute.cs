// Stand-in for WiX BootstrapperCore's BootstrapperApplicationAttribute: names the assembly's bootstrapper application class.
using System;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class BootstrapperApplicationAttribute : Attribute
    {
        public BootstrapperApplicationAttribute(Type bootstrapperApplicationType)
        {
            BootstrapperApplicationType = bootstrapperApplicationType;
        }

        public Type BootstrapperApplicationType { get; private set; }
    }
}
