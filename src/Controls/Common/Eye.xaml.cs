/*
 * Code-behind for a XAML-defined user control; the constructor only loads its markup through
 * InitializeComponent.
 */
namespace Drabera.Controls.Common
{
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class Eye : UserControl
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public Eye()
        {
            InitializeComponent();
        }
    }
}
