using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PelneVex.Tests
{
    /// Each test starts in an empty working directory, where the cost store is kept.
    public abstract class Forms
    {
        protected Forms()
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        /// Runs act once the next modal dialog is up; the caller stops the timer if none comes.
        protected static Timer Soon(Action act)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => { timer.Stop(); act(); };
            timer.Start();
            return timer;
        }

        protected static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Last();

        protected static void Click(Form form, string button) => ((Button)form.Controls[button]).PerformClick();
    }
}
