// Stand-in for Caliburn.Micro's WPF ViewLocator: finds the view for a view model through NameTransformer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        public static readonly NameTransformer NameTransformer = new NameTransformer();

        internal static Func<IEnumerable<Assembly>> SelectAssemblies = () => new Assembly[0];

        /// <summary>
        /// A view already attached to the model is returned; otherwise the first type named by the
        /// rules is built through IoC. With no such type a text saying so stands for the view.
        /// </summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            if ((model as IViewAware)?.GetView(context) is UIElement view)
            {
                return view;
            }

            var modelName = model.GetType().FullName;
            var viewType = NameTransformer.Transform(modelName)
                .SelectMany(name => SelectAssemblies().Select(a => a.GetType(name)))
                .FirstOrDefault(t => t != null);

            if (viewType == null)
            {
                return new TextBlock { Text = "Cannot find view for " + modelName + "." };
            }

            return (UIElement)IoC.GetInstance(viewType, null);
        }
    }
}
