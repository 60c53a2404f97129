/*
 * Shows a small dialog listing the stored store names for one EC type, and records the store the
 * user picks. The constructor fills the combo box from AppConfigStoreCtrl using the type code. The
 * selection handler copies the chosen name to the ribbon button's label and saves it under a
 * per-type setting key through AppConfCtrl. It then closes and disposes the form.
 */
using ECAddin.DORDAVIO.Control;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.DORDAVIO.View
{
    public partial class 対象ストア選択 : Form
    {
        //対象選択のみ
        private Excel.Worksheet xlWSA;
        /// <summary>
        /// Compared against ECType values cast to int. A value with no matching case still relabels
        /// the button but saves nothing.
        /// </summary>
        int ECTYPE = 0;
        private RibbonButton BTN;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxストア情報;

        /// <summary>
        /// InitializeComponent has to run first, since it creates the combo box that is filled
        /// below.
        /// </summary>
        public 対象ストア選択(RibbonButton btn, Excel.Worksheet sht, int ectype)
        {
            components = null;
            //最初だけ実施
            InitializeComponent();

            BTN = btn;
            xlWSA = sht;
            ECTYPE = ectype;


            List<string> lststore = new List<string>();
            lststore = AppConfigStoreCtrl.GetStoreNameList(ECTYPE);

            comboBoxストア情報.Items.Clear();
            foreach (string outStr in lststore)
            {
                comboBoxストア情報.Items.Add(outStr);
            }
        }

        private void comboBoxストア情報_SelectedIndexChanged(object sender, EventArgs e)
        {
            string str = comboBoxストア情報.Text;
            BTN.Label = comboBoxストア情報.Text;
            switch (ECTYPE)
            {
                case (int)ECType.Yahoo:
                    AppConfCtrl.SetAppConfig("LastSelectedStoreYahoo", str);
                    break;
                case (int)ECType.Amazon:
                    AppConfCtrl.SetAppConfig("LastSelectedStoreAmazon", str);
                    break;
                case (int)ECType.Rakuten:
                    AppConfCtrl.SetAppConfig("LastSelectedStoreRauten", str);
                    break;
                case (int)ECType.BCart:
                    AppConfCtrl.SetAppConfig("LastSelectedStoreBCart", str);
                    break;
                case (int)ECType.FoodLive:
                    AppConfCtrl.SetAppConfig("LastSelectedStoreFoodLive", str);
                    break;
                default:
                    break;
            }

            // The form closes on the first selection, so each dialog records one choice at most.
            Close();
            this.Dispose();
        }


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the controls, lays them out while layout is suspended, and attaches the
        /// selection handler that drives the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(659, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 157);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(659, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(59, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 32;
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(145, 66);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(311, 26);
            this.comboBoxストア情報.TabIndex = 31;
            this.comboBoxストア情報.SelectedIndexChanged += new System.EventHandler(this.comboBoxストア情報_SelectedIndexChanged);
            // 
            // 対象ストア選択
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 179);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxストア情報);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "対象ストア選択";
            this.Text = "対象ストア選択";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
