/*
 * Shows a dialog listing candidate Bカート orders, one grid row per detail line, under a label with
 * the reference delivery details. It writes the chosen row's order id, order code and logistics id
 * into three Excel ranges. The constructor fills rowOrders and rowDtls in step and stores in each
 * row's Tag the index shared by both lists. button設定_Click reads that index from the selected row,
 * sets the ranges and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using interfaceMgr;
using Excel = Microsoft.Office.Interop.Excel;

namespace dynamicBCartLogistics.View
{
    /// <summary>
    /// Bカート未配送リスト（選択した受注の受注ID・受注番号・発送IDをシートのセルへ設定する）
    /// </summary>
    public class BCartOrderInfo : Form
    {
        /// <summary>
        /// These are target cells supplied by the caller. They are written only when 設定 is pressed,
        /// so closing the form any other way leaves the sheet untouched.
        /// </summary>
        private Excel.Range rgBCartID;
        private Excel.Range rgBCartCD;
        private Excel.Range rgShipID;
        /// <summary>
        /// 一覧の行ごとの受注（明細の無い受注は明細 null）
        /// </summary>
        private List<OrderModel> rowOrders = new List<OrderModel>();
        /// <summary>
        /// Kept parallel to rowOrders: the same index gives the order and its detail for one grid
        /// row.
        /// </summary>
        private List<OrderDtlModel> rowDtls = new List<OrderDtlModel>();

        private System.ComponentModel.IContainer components = null;
        private Label label参照元;
        private DataGridView dataGridView1;
        private Button button設定;
        private Button button閉じる;

        public BCartOrderInfo(List<OrderModel> OrderList, List<OrderDtlModel> DtlList, Excel.Range rgBCartID, Excel.Range rgBCartCD, Excel.Range rgShipID, 参照元お届先情報 ReferenceInfo)
        {
            InitializeComponent();

            this.rgBCartID = rgBCartID;
            this.rgBCartCD = rgBCartCD;
            this.rgShipID = rgShipID;

            this.label参照元.Text = "郵便番号：" + ReferenceInfo.郵便番号 + "　住所：" + ReferenceInfo.住所 + "\r\n" + "氏名：" + ReferenceInfo.氏名 + "　電話番号：" + ReferenceInfo.電話番号;

            this.dataGridView1.Columns.Add("受注ID", "受注ID");
            this.dataGridView1.Columns.Add("受注番号", "受注番号");
            this.dataGridView1.Columns.Add("発送ID", "発送ID");
            this.dataGridView1.Columns.Add("受注日", "受注日");
            this.dataGridView1.Columns.Add("会社名", "会社名");
            this.dataGridView1.Columns.Add("氏名", "氏名");
            this.dataGridView1.Columns.Add("電話番号", "電話番号");
            this.dataGridView1.Columns.Add("住所", "住所");
            this.dataGridView1.Columns.Add("商品番号", "商品番号");
            this.dataGridView1.Columns.Add("商品名", "商品名");
            this.dataGridView1.Columns.Add("数量", "数量");

            foreach (OrderModel o in OrderList)
            {
                // FindAll returns a new list, so adding null below does not touch DtlList. An
                // order with three detail lines yields three rows that repeat its header columns,
                // and an order with none yields one row with blank detail columns.
                List<OrderDtlModel> lines = DtlList.FindAll(x => x.order_id == o.id);
                if (lines.Count == 0)
                {
                    lines.Add(null);
                }
                foreach (OrderDtlModel d in lines)
                {
                    // The values must follow the column order added above.
                    int n = this.dataGridView1.Rows.Add(
                        o.id,
                        o.code,
                        d == null ? "" : d.logistics_id.ToString(),
                        o.ordered_at,
                        o.customer_comp_name,
                        o.customer_name,
                        o.customer_tel,
                        o.customer_address1 + o.customer_address2 + o.customer_address3,
                        d == null ? "" : d.product_no,
                        d == null ? "" : d.product_name,
                        d == null ? "" : d.order_pro_count.ToString());
                    // The Tag holds the index into rowOrders and rowDtls rather than relying on
                    // the row position, which changes when the user sorts by a column header.
                    this.dataGridView1.Rows[n].Tag = rowOrders.Count;
                    rowOrders.Add(o);
                    rowDtls.Add(d);
                }
            }
        }

        private void button設定_Click(object sender, EventArgs e)
        {
            if (this.dataGridView1.SelectedRows.Count == 0)
            {
                MessageBox.Show("行を選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int i = (int)this.dataGridView1.SelectedRows[0].Tag;
            this.rgBCartID.Value2 = rowOrders[i].id;
            this.rgBCartCD.Value2 = rowOrders[i].code;
            // An order without detail lines leaves the ship ID cell blank.
            if (rowDtls[i] == null)
            {
                this.rgShipID.Value2 = "";
            }
            else
            {
                this.rgShipID.Value2 = rowDtls[i].logistics_id;
            }
            this.Close();
        }

        private void button閉じる_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// リソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
            this.label参照元 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.button設定 = new System.Windows.Forms.Button();
            this.button閉じる = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label参照元
            // 
            this.label参照元.AutoSize = true;
            this.label参照元.Location = new System.Drawing.Point(20, 15);
            this.label参照元.Name = "label参照元";
            this.label参照元.Text = "";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.Location = new System.Drawing.Point(20, 65);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1060, 380);
            this.dataGridView1.TabIndex = 1;
            // 
            // button設定
            // 
            this.button設定.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button設定.Location = new System.Drawing.Point(780, 460);
            this.button設定.Name = "button設定";
            this.button設定.Size = new System.Drawing.Size(140, 45);
            this.button設定.TabIndex = 2;
            this.button設定.Text = "設定";
            this.button設定.UseVisualStyleBackColor = true;
            this.button設定.Click += new System.EventHandler(this.button設定_Click);
            // 
            // button閉じる
            // 
            this.button閉じる.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button閉じる.Location = new System.Drawing.Point(940, 460);
            this.button閉じる.Name = "button閉じる";
            this.button閉じる.Size = new System.Drawing.Size(140, 45);
            this.button閉じる.TabIndex = 3;
            this.button閉じる.Text = "閉じる";
            this.button閉じる.UseVisualStyleBackColor = true;
            this.button閉じる.Click += new System.EventHandler(this.button閉じる_Click);
            // 
            // BCartOrderInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 525);
            this.Controls.Add(this.button閉じる);
            this.Controls.Add(this.button設定);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label参照元);
            this.Name = "BCartOrderInfo";
            this.Text = "Bカート未配送リスト";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
