/*
 * A flat Windows Forms button with white text and a fixed size of 191 by 46 pixels that shows
 * different images for hover, leave and press. Designer setup loads the starting image from the
 * class's resources. Three handler methods each replace Image with a resource entry looked up by
 * key.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MQCenter
{
    /// <summary>
    /// Subclasses Button, so every normal button behaviour stays in place, and only the look and
    /// image swapping are added here.
    /// </summary>
    public class Lan_button : Button
    {
        #region Instance Variables

        /// <summary>
        /// A required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Resource manager holding the toggle images
        /// </summary>
        private System.ComponentModel.ComponentResourceManager resources;

        #endregion Instance Variables

        #region Constructor

        /// <summary>
        /// Creates the button with its designer settings and image handlers
        /// </summary>
        public Lan_button()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Dispose Method

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on the explicit disposing path, so the finalizer path
            // never touches other managed objects.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Base disposal always runs, so the Button's own handle and resources are released
            // even when components is null.
            base.Dispose(disposing);
        }
        #endregion Dispose Method

        #region Component Designer generated code

        /// <summary>
        /// Required method for DesignerSupport - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            resources = new System.ComponentModel.ComponentResourceManager(typeof(Lan_button));
            this.SuspendLayout();
            // 
            // Lan_button
            // 
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ForeColor = System.Drawing.Color.White;
            this.Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
            this.Size = new System.Drawing.Size(191, 46);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Lan_button_MouseDown);
            this.MouseLeave += new System.EventHandler(this.Lan_button_MouseLeave);
            this.MouseHover += new System.EventHandler(this.Lan_button_MouseHover);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        /// <summary>
        /// Shows the "toggle_current" image while the pointer rests over the button.
        /// </summary>
        private void Lan_button_MouseHover(object sender, EventArgs e)
        {
            this.Image = (Image)resources.GetObject("toggle_current");
        }

        private void Lan_button_MouseLeave(object sender, EventArgs e)
        {
            // Restores the plain "toggle" image once the pointer leaves.
            this.Image = (Image)resources.GetObject("toggle"); 
        }
        private void Lan_button_MouseDown(object sender, EventArgs e)
        {
            // Shows the "toggle_down" image while the button is pressed.
            this.Image = (Image)resources.GetObject("toggle_down"); 
        }



    }
}
