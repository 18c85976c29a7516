// Stands in for the Blend SDK's drawing shape Callout: a speech-balloon outline, drawn here as a plain
// rounded rectangle around its content.
using System.Windows.Controls;

namespace Microsoft.Expression.Shapes
{
    public class Callout : ContentControl
    {
    }
}
