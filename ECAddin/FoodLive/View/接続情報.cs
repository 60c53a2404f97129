/*
 * A plain Windows Forms window, 800×450 client area, with its title and icon set but no controls,
 * set up when the window is constructed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ECAddin.FoodLive.View
{
    public class 接続情報 : Form
    {

        private System.ComponentModel.IContainer components = null;


        public 接続情報()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(接続情報));
            this.SuspendLayout();
            // 
            // 接続情報
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "接続情報";
            this.Text = "接続情報";
            this.ResumeLayout(false);

        }
    }
}
