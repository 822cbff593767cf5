using System;
using System.Windows.Forms;

namespace BeldeVo
{
	/// <summary>
	/// The owner's version and date with the CPU software and FPGA versions it was given.
	/// </summary>
	public class AboutBox : Form
	{
		private UInt32 cpuSoftVer;
		private UInt32 fpgaVer;
		private Label l_ver;
		private Button bt_ok;

		public AboutBox(UInt32 cpuSoftVer, UInt32 fpgaVer)
		{
			InitializeComponent();
			this.cpuSoftVer = cpuSoftVer;
			this.fpgaVer = fpgaVer;
		}

		private void AboutBox_Load(object sender, EventArgs e)
		{
			BeldeVo owner = (BeldeVo)Owner;
			l_ver.Text = "BeldeVo   Ver " + owner.Vre + " (" + owner.DatVer + ")\n\n"
				+ "CPU soft : " + cpuSoftVer.ToString("X8") + " h\nFPGA     : " + fpgaVer.ToString("X8") + " h";
		}

		private void InitializeComponent()
		{
			this.l_ver = new System.Windows.Forms.Label();
			this.bt_ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//l_ver
			//
			this.l_ver.Location = new System.Drawing.Point(12, 12);
			this.l_ver.Name = "l_ver";
			this.l_ver.Size = new System.Drawing.Size(236, 60);
			//
			//bt_ok
			//
			this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bt_ok.Location = new System.Drawing.Point(168, 78);
			this.bt_ok.Name = "bt_ok";
			this.bt_ok.Size = new System.Drawing.Size(80, 23);
			this.bt_ok.Text = "OK";
			//
			//AboutBox
			//
			this.AcceptButton = this.bt_ok;
			this.ClientSize = new System.Drawing.Size(260, 110);
			this.Controls.Add(this.l_ver);
			this.Controls.Add(this.bt_ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AboutBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "  About";
			this.Load += new System.EventHandler(this.AboutBox_Load);
			this.ResumeLayout(false);
		}
	}
}
