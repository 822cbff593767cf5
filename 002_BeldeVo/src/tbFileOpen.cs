/*
 * Progress-bar window; pbFileOpen is internal, so other code in the assembly can update it.
 */
using System.Windows.Forms;

namespace BeldeVo
{
	public partial class tbFileOpen : Form
	{
		public tbFileOpen()
		{
			InitializeComponent();
		}
	}
}
