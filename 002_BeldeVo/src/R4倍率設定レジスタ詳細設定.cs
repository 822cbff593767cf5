using System;
using System.Windows.Forms;

namespace BeldeVo
{
	/// <summary>
	/// RMG (REG[4]) of the owner's SelAxis, entered in decimal. Set stores the value and closes;
	/// text that is not a number is refused. The owner redraws the grid after the dialog closes.
	/// </summary>
	public class R4倍率設定レジスタ詳細設定 : Form
	{
		private int axis;
		private Label l_name;
		private TextBox tb_data;
		private Button bt_cancel;
		private Button bt_set;

		public R4倍率設定レジスタ詳細設定()
		{
			InitializeComponent();
		}

		private void R4_Load(object sender, EventArgs e)
		{
			axis = ((BeldeVo)Owner).SelAxis;
			Text = "  RMG " + BeldeVo.getREGAXIS(axis);
			tb_data.Text = BeldeVo.hRegSts[axis].REG[4].ToString();
		}

		private void Bt_set_Click(object sender, EventArgs e)
		{
			int v;
			if (int.TryParse(tb_data.Text, out v))
			{
				BeldeVo.hRegSts[axis].REG[4] = v;
				Close();
			}
		}

		private void InitializeComponent()
		{
			this.l_name = new System.Windows.Forms.Label();
			this.tb_data = new System.Windows.Forms.TextBox();
			this.bt_cancel = new System.Windows.Forms.Button();
			this.bt_set = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//l_name
			//
			this.l_name.Location = new System.Drawing.Point(12, 15);
			this.l_name.Name = "l_name";
			this.l_name.Size = new System.Drawing.Size(48, 19);
			this.l_name.Text = "RMG  d";
			//
			//tb_data
			//
			this.tb_data.Location = new System.Drawing.Point(66, 12);
			this.tb_data.Name = "tb_data";
			this.tb_data.Size = new System.Drawing.Size(112, 19);
			//
			//bt_cancel
			//
			this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bt_cancel.Location = new System.Drawing.Point(31, 41);
			this.bt_cancel.Name = "bt_cancel";
			this.bt_cancel.Size = new System.Drawing.Size(54, 23);
			this.bt_cancel.Text = "cancel";
			//
			//bt_set
			//
			this.bt_set.Location = new System.Drawing.Point(91, 41);
			this.bt_set.Name = "bt_set";
			this.bt_set.Size = new System.Drawing.Size(88, 23);
			this.bt_set.Text = "Set";
			this.bt_set.Click += new System.EventHandler(this.Bt_set_Click);
			//
			//R4倍率設定レジスタ詳細設定
			//
			this.AcceptButton = this.bt_set;
			this.CancelButton = this.bt_cancel;
			this.ClientSize = new System.Drawing.Size(190, 72);
			this.Controls.Add(this.l_name);
			this.Controls.Add(this.tb_data);
			this.Controls.Add(this.bt_cancel);
			this.Controls.Add(this.bt_set);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "R4倍率設定レジスタ詳細設定";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.R4_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
