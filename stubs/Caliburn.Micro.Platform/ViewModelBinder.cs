// Stand-in for Caliburn.Micro's WPF ViewModelBinder: makes the view model the view's DataContext and
// attaches the view to it (no naming conventions are applied).
using System.Windows;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
            }

            (viewModel as IViewAware)?.AttachView(view, context);
        }
    }
}
