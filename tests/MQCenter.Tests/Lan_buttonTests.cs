/*
 * Checks Lan_button's size, style and colour, and its image swaps. The button is placed on a form,
 * and the protected mouse handlers of Control are called through reflection instead of moving a
 * real mouse. After each step the test reads the top-left pixel of the button's image.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MQCenter.Tests
{
    public class Lan_buttonTests
    {
        [Fact]
        public void Lan_button_shows_its_image_and_swaps_it_on_hover_leave_and_press()
        {
            Form form = new Form();
            Lan_button button = new Lan_button();
            form.Controls.Add(button);
            Assert.Equal(new Size(191, 46), button.Size);
            Assert.Equal(FlatStyle.Flat, button.FlatStyle);
            Assert.Equal(Color.White.ToArgb(), button.ForeColor.ToArgb());
            // Each image is told apart by its colour at pixel 0,0; this is the one shown before
            // any mouse event.
            Assert.Equal(Color.FromArgb(96, 96, 96), Shown(button));

            Raise(button, "OnMouseHover", EventArgs.Empty);
            Assert.Equal(Color.FromArgb(32, 160, 64), Shown(button));
            Raise(button, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(Color.FromArgb(32, 96, 192), Shown(button));
            Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(Color.FromArgb(192, 48, 48), Shown(button));
            form.Dispose();
        }

        static Color Shown(Button button)
        {
            return ((Bitmap)button.Image).GetPixel(0, 0);
        }

        static void Raise(Control control, string method, EventArgs args)
        {
            // The On* handlers are protected members of Control, so they are found with NonPublic
            // and invoked with the args as their only parameter.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }
    }
}
