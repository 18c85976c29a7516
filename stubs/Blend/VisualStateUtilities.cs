// Stands in for the Blend SDK's VisualStateUtilities: state changes over WPF's own VisualStateManager.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Expression.Interactivity
{
    public static class VisualStateUtilities
    {
        public static bool GoToState(FrameworkElement element, string stateName, bool useTransitions)
        {
            var control = element as Control;
            if (control != null && control.Template != null)
                return VisualStateManager.GoToState(control, stateName, useTransitions);
            return VisualStateManager.GoToElementState(element, stateName, useTransitions);
        }

        public static IList GetVisualStateGroups(FrameworkElement element)
        {
            return VisualStateManager.GetVisualStateGroups(element);
        }
    }
}
