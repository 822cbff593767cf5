/*
 * Pairs a TabPage with a visibility flag; the constructor sets both, and both stay public fields
 * that other code may change.
 */
using System.Windows.Forms;

namespace MP_Builder
{
    /// <summary>
    /// タブページと表示状態　(TabPageManager / ChangeTabPageVisible 用)
    /// </summary>
    public class TabPageInfo
    {
        public TabPage TabPage;
        public bool Visible;

        public TabPageInfo(TabPage page, bool visible)
        {
            TabPage = page;
            Visible = visible;
        }
    }
}
