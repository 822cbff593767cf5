using System.Windows.Forms;

namespace ZENRALIX
{
    /// <summary>
    /// RENV3 dialog. Only formMain's hRenv3 field names it: the RENV3 menu item is hidden and
    /// Launch_RENV3 and MM01_10_Click are empty, so nothing opens it.
    /// </summary>
    public class Form10 : Form
    {
    }
}
