// Stand-in for Caliburn.Micro's IWindowManager/WindowManager; the installer only registers them.
namespace Caliburn.Micro
{
    public interface IWindowManager
    {
    }

    public class WindowManager : IWindowManager
    {
    }
}
