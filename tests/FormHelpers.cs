using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MP_Builder;

namespace Tests
{
    // What the form tests do as a user would: start with MP_Builder's arguments, click, find controls.
    static class FormHelpers
    {
        // The forms read Environment.GetCommandLineArgs(); the test host's own (--port ...) would
        // stop their int.Parse, so the process gets the arguments MP_Builder passes (Mono runtime).
        [DllImport("__Internal")]
        public static extern int mono_runtime_set_main_args(int argc, string[] argv);

        public static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        public static void Raise(object c, string on, EventArgs e) =>
            c.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        public static void DoubleClick(DataGridView g, int col, int row, MouseButtons button = MouseButtons.Left)
        {
            var r = g.GetCellDisplayRectangle(col, row, false);
            var m = new MouseEventArgs(button, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            Raise(g, "OnMouseDown", m);
            Raise(g, "OnMouseUp", m);
            Raise(g, "OnDoubleClick", EventArgs.Empty);
        }

        // Runs act on the modal dialog that open shows, from inside its modal loop.
        public static void OnDialog(Action open, Action<Form> act)
        {
            using (var t = new Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                    if (d != null) { t.Stop(); act(d); }
                };
                t.Start();
                open();
            }
        }

        // Drops tool (0 register, 1 branch, 2 pattern, 3 wait, 4 other) of MP_Builder's tool box on
        // the separator row and selects the new step; returns its tag.
        public static int AddStep(Form1 f, int tool = 2, int row = 1)
        {
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;
            Type t = typeof(Form1);
            t.GetField("dg_mouse", Any).SetValue(f, 10);
            t.GetField("cusel", Any).SetValue(f, tool);
            var args = new DataGridViewCellMouseEventArgs(1, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            t.GetMethod("FlowChart_CellMouseUp", Any).Invoke(f, new object[] { f.FlowChart, args });
            t.GetField("dg_mouse", Any).SetValue(f, 1);
            t.GetField("RowIndexWork", Any).SetValue(f, row + 1);
            args = new DataGridViewCellMouseEventArgs(1, row + 1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            t.GetMethod("FlowChart_CellMouseClick", Any).Invoke(f, new object[] { f.FlowChart, args });
            return Convert.ToInt32(f.FlowChart[0, row + 1].Tag);
        }
    }
}
