// Stands in for the Blend SDK's interactivity triggers and actions (Interaction.Triggers, EventTrigger,
// ChangePropertyAction): attaches triggers to an element and runs their actions when its event fires.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "Microsoft.Expression.Interactivity")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactions", "Microsoft.Expression.Interactivity.Core")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]

namespace Microsoft.Expression.Interactivity
{
    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public class TriggerCollection : Collection<EventTrigger>
    {
        readonly DependencyObject _owner;

        internal TriggerCollection(DependencyObject owner) { _owner = owner; }

        protected override void InsertItem(int index, EventTrigger item)
        {
            base.InsertItem(index, item);
            item.Attach(_owner);
        }
    }

    [ContentProperty("Actions")]
    public class EventTrigger
    {
        DependencyObject _associated;

        public string EventName { get; set; }
        public Collection<TriggerAction> Actions { get; } = new Collection<TriggerAction>();

        internal void Attach(DependencyObject obj)
        {
            _associated = obj;
            var evt = obj.GetType().GetEvent(EventName ?? "Loaded");
            if (evt == null)
                throw new ArgumentException("No event " + EventName + " on " + obj.GetType().Name);
            var handler = Delegate.CreateDelegate(evt.EventHandlerType, this,
                typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            evt.AddEventHandler(obj, handler);
        }

        void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions)
                action.Invoke(_associated);
        }
    }

    public abstract class TriggerAction
    {
        public abstract void Invoke(DependencyObject associated);
    }
}

namespace Microsoft.Expression.Interactivity.Core
{
    using Microsoft.Expression.Interactivity;

    public class ChangePropertyAction : TriggerAction
    {
        public string TargetName { get; set; }
        public string PropertyName { get; set; }
        public object Value { get; set; }

        public override void Invoke(DependencyObject associated)
        {
            object target = TargetName == null ? associated : ((FrameworkElement)associated).FindName(TargetName);
            var property = target.GetType().GetProperty(PropertyName);
            var value = Value;
            if (value is string text && property.PropertyType != typeof(string))
                value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text);
            property.SetValue(target, value, null);
        }
    }
}
