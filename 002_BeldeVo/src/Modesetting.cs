using System;
using System.Globalization;
using System.Windows.Forms;

namespace BeldeVo
{
	/// <summary>
	/// The stsm, cntm and outm bytes (0, 1 and 3) of REG[15] of the owner's SelAxis in hex. Bit n
	/// of the owner's CommSet opens byte n for editing. Set stores them; a box that is not a hex
	/// byte is refused.
	/// </summary>
	public class Modesetting : Form
	{
		private static readonly int[] ByteNo = { 0, 1, 3 };
		private int axis;
		private TextBox[] tb_byte;
		private Label l_stsm;
		private Label l_cntm;
		private Label l_outm;
		private TextBox tb_stsm;
		private TextBox tb_cntm;
		private TextBox tb_outm;
		private Button bt_cancel;
		private Button bt_set;

		public Modesetting()
		{
			InitializeComponent();
			tb_byte = new TextBox[] { tb_stsm, tb_cntm, tb_outm };
		}

		private void Modesetting_Load(object sender, EventArgs e)
		{
			BeldeVo owner = (BeldeVo)Owner;
			axis = owner.SelAxis;
			byte[] b = BitConverter.GetBytes(BeldeVo.hRegSts[axis].REG[15]);
			for (int i = 0; i < 3; i++)
			{
				tb_byte[i].Text = b[ByteNo[i]].ToString("X2");
				tb_byte[i].Enabled = ((owner.CommSet >> ByteNo[i]) & 1) != 0;
			}
			Text = "  PRMD " + BeldeVo.getREGAXIS(axis);
		}

		private void Bt_set_Click(object sender, EventArgs e)
		{
			byte[] b = BitConverter.GetBytes(BeldeVo.hRegSts[axis].REG[15]);
			for (int i = 0; i < 3; i++)
			{
				if (!byte.TryParse(tb_byte[i].Text, NumberStyles.HexNumber, null, out b[ByteNo[i]]))
				{
					tb_byte[i].Focus();
					return;
				}
			}
			BeldeVo.hRegSts[axis].REG[15] = BitConverter.ToInt32(b, 0);
			Close();
		}

		private void InitializeComponent()
		{
			this.l_stsm = new System.Windows.Forms.Label();
			this.l_cntm = new System.Windows.Forms.Label();
			this.l_outm = new System.Windows.Forms.Label();
			this.tb_stsm = new System.Windows.Forms.TextBox();
			this.tb_cntm = new System.Windows.Forms.TextBox();
			this.tb_outm = new System.Windows.Forms.TextBox();
			this.bt_cancel = new System.Windows.Forms.Button();
			this.bt_set = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//l_stsm, l_cntm, l_outm
			//
			this.l_stsm.Location = new System.Drawing.Point(12, 15);
			this.l_stsm.Size = new System.Drawing.Size(40, 19);
			this.l_stsm.Text = "stsm";
			this.l_cntm.Location = new System.Drawing.Point(12, 40);
			this.l_cntm.Size = new System.Drawing.Size(40, 19);
			this.l_cntm.Text = "cntm";
			this.l_outm.Location = new System.Drawing.Point(12, 65);
			this.l_outm.Size = new System.Drawing.Size(40, 19);
			this.l_outm.Text = "outm";
			//
			//tb_stsm, tb_cntm, tb_outm
			//
			this.tb_stsm.Location = new System.Drawing.Point(58, 12);
			this.tb_stsm.Name = "tb_stsm";
			this.tb_stsm.Size = new System.Drawing.Size(40, 19);
			this.tb_cntm.Location = new System.Drawing.Point(58, 37);
			this.tb_cntm.Name = "tb_cntm";
			this.tb_cntm.Size = new System.Drawing.Size(40, 19);
			this.tb_outm.Location = new System.Drawing.Point(58, 62);
			this.tb_outm.Name = "tb_outm";
			this.tb_outm.Size = new System.Drawing.Size(40, 19);
			//
			//bt_cancel
			//
			this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bt_cancel.Location = new System.Drawing.Point(12, 92);
			this.bt_cancel.Name = "bt_cancel";
			this.bt_cancel.Size = new System.Drawing.Size(54, 23);
			this.bt_cancel.Text = "cancel";
			//
			//bt_set
			//
			this.bt_set.Location = new System.Drawing.Point(72, 92);
			this.bt_set.Name = "bt_set";
			this.bt_set.Size = new System.Drawing.Size(88, 23);
			this.bt_set.Text = "Set";
			this.bt_set.Click += new System.EventHandler(this.Bt_set_Click);
			//
			//Modesetting
			//
			this.AcceptButton = this.bt_set;
			this.CancelButton = this.bt_cancel;
			this.ClientSize = new System.Drawing.Size(172, 124);
			this.Controls.Add(this.l_stsm);
			this.Controls.Add(this.l_cntm);
			this.Controls.Add(this.l_outm);
			this.Controls.Add(this.tb_stsm);
			this.Controls.Add(this.tb_cntm);
			this.Controls.Add(this.tb_outm);
			this.Controls.Add(this.bt_cancel);
			this.Controls.Add(this.bt_set);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Modesetting";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.Modesetting_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
