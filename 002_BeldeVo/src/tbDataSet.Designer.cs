using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeVo
{
	public partial class tbDataSet
	{
		private System.ComponentModel.IContainer components = null;

		//Form は、コンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.l_base = new System.Windows.Forms.Label();
			this.tb_data = new System.Windows.Forms.TextBox();
			this.bt_cancel = new System.Windows.Forms.Button();
			this.bt_set = new System.Windows.Forms.Button();
			this.l_name = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			//l_base
			//
			this.l_base.AutoSize = true;
			this.l_base.Location = new System.Drawing.Point(172, 15);
			this.l_base.Name = "l_base";
			this.l_base.Size = new System.Drawing.Size(11, 12);
			this.l_base.TabIndex = 0;
			this.l_base.Text = "d";
			this.l_base.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//tb_data
			//
			this.tb_data.Location = new System.Drawing.Point(66, 12);
			this.tb_data.Name = "tb_data";
			this.tb_data.Size = new System.Drawing.Size(100, 19);
			this.tb_data.TabIndex = 1;
			this.tb_data.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Tb_data_KeyDown);
			this.tb_data.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_data_KeyPress);
			//
			//bt_cancel
			//
			this.bt_cancel.Location = new System.Drawing.Point(31, 37);
			this.bt_cancel.Name = "bt_cancel";
			this.bt_cancel.Size = new System.Drawing.Size(54, 23);
			this.bt_cancel.TabIndex = 2;
			this.bt_cancel.Text = "cancel";
			this.bt_cancel.UseVisualStyleBackColor = true;
			this.bt_cancel.Click += new System.EventHandler(this.Bt_cancel_Click);
			//
			//bt_set
			//
			this.bt_set.Location = new System.Drawing.Point(91, 37);
			this.bt_set.Name = "bt_set";
			this.bt_set.Size = new System.Drawing.Size(88, 23);
			this.bt_set.TabIndex = 3;
			this.bt_set.Text = "Set";
			this.bt_set.UseVisualStyleBackColor = true;
			this.bt_set.Click += new System.EventHandler(this.Bt_set_Click);
			//
			//l_name
			//
			this.l_name.BackColor = System.Drawing.SystemColors.ControlLight;
			this.l_name.Location = new System.Drawing.Point(12, 12);
			this.l_name.Name = "l_name";
			this.l_name.Size = new System.Drawing.Size(48, 19);
			this.l_name.TabIndex = 4;
			this.l_name.Text = "PRMV";
			this.l_name.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//tbDataSet
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(190, 66);
			this.Controls.Add(this.l_name);
			this.Controls.Add(this.bt_set);
			this.Controls.Add(this.bt_cancel);
			this.Controls.Add(this.tb_data);
			this.Controls.Add(this.l_base);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "tbDataSet";
			this.Text = "  data set";
			this.Load += new System.EventHandler(this.TbDataSet_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
