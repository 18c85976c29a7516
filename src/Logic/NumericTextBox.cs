/*
 * Restricts a WPF TextBox to whole numbers between a minimum and a maximum. Set stores the bounds
 * and attaches four event handlers to the box. Typed input is filtered as it arrives, the mouse
 * wheel steps the value by one, and losing focus clamps whatever text is left into range.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Drabera.Logic
{
    public class NumericTextBox
    {
        /// <summary>
        /// Each handler reads these bounds, so if one instance is passed several boxes, the last
        /// Set call's bounds apply to all of them.
        /// </summary>
        private int minVal;
        private int maxVal;

        public void Set(TextBox textbox, int minVal, int maxVal)
        {
            this.minVal = minVal;
            this.maxVal = maxVal;

            // Calling Set twice on the same box attaches every handler twice, and one wheel notch
            // then steps the value by two.
            textbox.LostFocus += LostFocusEvent;
            textbox.MouseWheel += MouseWheelEvent;
            textbox.MouseEnter += MouseEnterEvent;
            textbox.PreviewTextInput += PreviewTextInputEvent;
        }

        private void MouseEnterEvent(object sender, MouseEventArgs e)
        {
            TextBox txt = sender as TextBox;
            // Focusing and selecting all on hover means the next keystroke replaces the whole
            // value.
            txt.Focus();
            txt.SelectAll();
        }

        private void LostFocusEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            int val;
            // With bounds 1..10, the text "25" becomes "10", while "abc" or an empty box becomes
            // "1".
            if (!Int32.TryParse(txt.Text, out val)) val = minVal;
            if (val > maxVal) val = maxVal;
            else if (val < minVal) val = minVal;

            txt.Text = val.ToString();
        }

        private void MouseWheelEvent(object sender, MouseWheelEventArgs e)
        {
            TextBox txt = sender as TextBox;

            int newVal;
            // Text that does not parse as an int, such as an empty box, starts from minVal, as in
            // LostFocus.
            if (!Int32.TryParse(txt.Text, out newVal)) newVal = minVal;
            // A Delta of zero falls to the else branch and counts as a step down.
            if (e.Delta > 0) newVal = newVal + 1;
            else newVal = newVal - 1;

            // With a maximum of 10, the text "10" wheeled up becomes 11 and is clamped back to 10.
            if (newVal > maxVal) newVal = maxVal;
            else if (newVal < minVal) newVal = minVal;

            txt.Text = newVal.ToString();
            // The selection is restored through Runtime.CallAfter, with 100 as its first argument,
            // after the Text assignment above.
            Runtime.CallAfter(100, () =>
            {
                txt.Focus();
                txt.SelectAll();
            }, isAsync: false);
        }

        private void PreviewTextInputEvent(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Each typed chunk must parse on its own, so "-" or a space is blocked, but digits
                // that push the value past maxVal are allowed and are only clamped on LostFocus.
                Int32.Parse(e.Text);
            }
            catch
            {
                e.Handled = true;
            }
        }
    }
}
