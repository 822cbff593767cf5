using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeVo
{
	/// <summary>
	/// RENV (REG[7]) of the owner's SelAxis as one check box a bit: 16 bits when bit 0 of STS[3]
	/// is set, else 8, highest bit first. Set stores the shown bits and keeps the others.
	/// </summary>
	public class R7環境設定レジスタ詳細設定 : Form
	{
		private int axis;
		private CheckBox[] cb_bit;
		private Button bt_cancel;
		private Button bt_set;

		public R7環境設定レジスタ詳細設定()
		{
			InitializeComponent();
		}

		private void R7_Load(object sender, EventArgs e)
		{
			axis = ((BeldeVo)Owner).SelAxis;
			Text = "  RENV " + BeldeVo.getREGAXIS(axis);
			int bits = ((BeldeVo.hRegSts[axis].STS[3] & 1) != 0) ? 16 : 8;
			cb_bit = new CheckBox[bits];
			for (int i = 0; i < bits; i++)
			{
				cb_bit[i] = new CheckBox();
				cb_bit[i].Text = "b" + i;
				cb_bit[i].Location = new Point(12 + (7 - i % 8) * 44, 12 + (bits - 1 - i) / 8 * 24);
				cb_bit[i].Size = new Size(44, 20);
				cb_bit[i].Checked = ((BeldeVo.hRegSts[axis].REG[7] >> i) & 1) != 0;
				Controls.Add(cb_bit[i]);
			}
			bt_cancel.Top = bt_set.Top = 12 + bits / 8 * 24 + 4;
			ClientSize = new Size(12 + 8 * 44 + 8, bt_set.Bottom + 8);
		}

		private void Bt_set_Click(object sender, EventArgs e)
		{
			int v = BeldeVo.hRegSts[axis].REG[7];
			for (int i = 0; i < cb_bit.Length; i++)
			{
				if (cb_bit[i].Checked)
				{
					v |= 1 << i;
				}
				else
				{
					v &= ~(1 << i);
				}
			}
			BeldeVo.hRegSts[axis].REG[7] = v;
			Close();
		}

		private void InitializeComponent()
		{
			this.bt_cancel = new System.Windows.Forms.Button();
			this.bt_set = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//bt_cancel
			//
			this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bt_cancel.Location = new System.Drawing.Point(190, 40);
			this.bt_cancel.Name = "bt_cancel";
			this.bt_cancel.Size = new System.Drawing.Size(54, 23);
			this.bt_cancel.Text = "cancel";
			//
			//bt_set
			//
			this.bt_set.Location = new System.Drawing.Point(250, 40);
			this.bt_set.Name = "bt_set";
			this.bt_set.Size = new System.Drawing.Size(110, 23);
			this.bt_set.Text = "Set";
			this.bt_set.Click += new System.EventHandler(this.Bt_set_Click);
			//
			//R7環境設定レジスタ詳細設定
			//
			this.AcceptButton = this.bt_set;
			this.CancelButton = this.bt_cancel;
			this.Controls.Add(this.bt_cancel);
			this.Controls.Add(this.bt_set);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "R7環境設定レジスタ詳細設定";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.R7_Load);
			this.ResumeLayout(false);
		}
	}
}
