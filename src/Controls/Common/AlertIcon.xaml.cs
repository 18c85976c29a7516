/*
 * A user control that shows one of two named shapes, path or path1, picked by RubiMode, and raises
 * PropertyChanged whenever RubiMode is set.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
 

namespace Drabera.Controls.Common
{
    public partial class AlertIcon : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor never applies this value, so until RubiMode is first set, the shapes
        /// show whatever visibility the markup gives them.
        /// </summary>
        bool _rubiMode = false;

        public AlertIcon()
        {
            // This creates path and path1, so the RubiMode setter fails if it runs before this
            // call.
            this.InitializeComponent();
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// rubiMode : true for rubi icon mode
        /// </summary>
        public bool RubiMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rubiMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _rubiMode = value;
                // Exactly one shape is visible. Hidden keeps the other's layout space, so
                // switching does not move anything.
                path.Visibility = _rubiMode ? Visibility.Hidden : Visibility.Visible;
                path1.Visibility = _rubiMode ? Visibility.Visible : Visibility.Hidden;
                // Raised on every set, even when the value is unchanged.
                if (this.PropertyChanged != null) {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("RubiMode")); 
                } 
            }
        }
    }
}
