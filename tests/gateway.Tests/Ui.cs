using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms, the config file and DefaultProcess's state are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fenvilin.hugins1.gateway.Tests
{
    static class Ui
    {
        /// <summary>
        /// Runs act on the first visible form that matches, from a timer of this thread, so that a
        /// modal dialog or message box opened next is driven and closed by the test itself.
        /// </summary>
        public static void OnOpen(Func<Form, bool> match, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Assembly == typeof(MessageBox).Assembly;
        }

        /// <summary>Raises a control's event as Windows Forms does, through its protected On… method.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }
    }
}
