/*
 * A one-value entry dialog: KeyDown decides whether each keystroke is allowed, KeyPress then
 * swallows rejected characters, and SetFlag tells the caller whether Set or cancel closed it.
 */
using System;
using System.Windows.Forms;

namespace BeldeVo
{
	public partial class tbDataSet : Form
	{
		/// <summary>
		/// KeyDown sets this to 1 to reject a key, and the KeyPress for the same keystroke swallows
		/// the character and clears it.
		/// </summary>
		private int KeyCansel = 0;

		// BeldeVo (002) or frmEsCheck (003) opens this form, so the owner is kept as a Form.
		private Form frmOwner;
		private Button bt_cancel;
		private Button bt_set;
		public Label l_base;
		public TextBox tb_data;
		public Label l_name;

		public bool SetFlag = false;

		public tbDataSet()
		{
			InitializeComponent();
		}

		private void TbDataSet_Load(object sender, EventArgs e)
		{
			frmOwner = Owner;
			// Places the dialog 100 pixels left of and 50 above the pointer, so a pointer at (500,
			// 300) puts the dialog at (400, 250).
			Left = Cursor.Position.X - 100;
			Top = Cursor.Position.Y - 50;
			StartPosition = FormStartPosition.Manual;
			// Reset on each load, so a reused form reports false unless Set is pressed again.
			SetFlag = false;

		}

		private void Bt_cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Bt_set_Click(object sender, EventArgs e)
		{
			SetFlag = true;
			Close();
		}

		private void Tb_data_KeyDown(object sender, KeyEventArgs e)
		{
			int KeyCode = (int)e.KeyCode;
			KeyCansel = 0;

			// Editing keys skip the filter; only digits pass it.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Back)
			{
			}
			else
			{
				TextBox SpecifiedText = (TextBox)sender;

				if (KeyCode < 48 || KeyCode > 57)
				{ // not 0 - 9

					if (KeyCode < 96 || KeyCode > 105)
					{  // not 0 - 9 (numblock)

						// When l_base reads "h", key codes 65–70 (A–F) are also accepted.
						if ((l_base.Text == "h"))
						{ // hex data

							if (KeyCode < 65 || KeyCode > 70)
							{ // hex
								KeyCansel = 1;
							}
						}
						else
						{
							if (SpecifiedText.SelectionStart == 0 && (KeyCode == 109 || KeyCode == 189))
							{
								KeyCansel = 1;
							}
							else
							{
								KeyCansel = 1;
							}
						}
					}
				}
			}
		}

		private void Tb_data_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (KeyCansel == 1)
			{
				KeyCansel = 0;
				e.Handled = true;
			}
		}
	}
}
