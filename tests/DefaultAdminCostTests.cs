/*
 * Tests the DefaultAdminCost dialog through what it shows. Each test opens the dialog modally, and
 * a Soon timer reads or edits the three cost boxes and then closes it, so the costs that Set Cost
 * kept appear in the next Show. The Forms base gives each test an empty working directory, so
 * every test starts with nothing kept.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PelneVex.Tests
{
    public class DefaultAdminCostTests : Forms
    {
        static readonly string[] Boxes = { "txtPaperCost", "txtInkCost", "txtInkImgCost" };

        /// Shows the dialog, runs act on it (Close when null) and returns what its boxes showed.
        static string[] Show(Action<DefaultAdminCost> act = null)
        {
            string[] shown = null;
            using (var dialog = new DefaultAdminCost())
            {
                Soon(() =>
                {
                    // The boxes are read before act runs, so shown holds what the dialog loaded,
                    // not what act typed.
                    shown = Boxes.Select(b => dialog.Controls[b].Text).ToArray();
                    (act ?? (d => Click(d, "btnClose")))(dialog);
                });
                dialog.ShowDialog();
            }
            return shown;
        }

        static void Type(Form dialog, params string[] costs)
        {
            for (int i = 0; i < Boxes.Length; i++)
                dialog.Controls[Boxes[i]].Text = costs[i];
        }

        static bool Dropped(Control box, char key)
        {
            var e = new KeyPressEventArgs(key);
            // The protected OnKeyPress is called by reflection so the box's KeyPress handlers run
            // as they would for a typed key; Handled set to true means the key was dropped.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { e });
            return e.Handled;
        }

        [Fact]
        public void MainWindowButtonOpensTheDialogWithItsCaptions()
        {
            using (var main = new MainConfigForm())
            {
                main.Show();
                Assert.Equal(new[] { "Default Cost", "Close" }, new[] { main.Controls["btnDefaultCost"].Text, main.Controls["btnClose"].Text });
                string[] captions = null;
                Soon(() =>
                {
                    var d = Open<DefaultAdminCost>();
                    captions = new[] { d.Text, d.Controls["label3"].Text, d.Controls["label4"].Text, d.Controls["label1"].Text, d.Controls["btnSetCost"].Text };
                    Click(d, "btnClose");
                });
                Click(main, "btnDefaultCost");
                Assert.Equal(new[] { "Default Cost", "Paper cost per page:", "Ink cost per page:", "Ink cost per image:", "Set Cost" }, captions);
            }
        }

        [Fact]
        public void SetKeepsTheTypedCostsAndAnEmptyBoxAsZero()
        {
            // Typing "1.5", "" and "30" and pressing Set Cost makes the next Show read "1.5", "0"
            // and "30".
            Show(d => { Type(d, "1.5", "", "30"); Click(d, "btnSetCost"); });
            Assert.Equal(new[] { "1.5", "0", "30" }, Show());
        }

        [Fact]
        public void SetWithABoxThatIsNoNumberKeepsNothingAndLeavesTheDialogOpen()
        {
            bool open = false;
            // Since "." is no number, Set Cost leaves the dialog visible and keeps nothing, so the
            // defaults return on the next Show.
            Show(d => { Type(d, "1", ".", "3"); Click(d, "btnSetCost"); open = d.Visible; Click(d, "btnClose"); });
            Assert.True(open);
            Assert.Equal(new[] { "0.035", "0.025", "0.025" }, Show());
        }

        [Fact]
        public void CostsWithAPointKeepTheirValueWhereTheCultureUsesAComma()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, yet the defaults kept here come back as "0.035"
            // and "0.025".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Show(d => Click(d, "btnSetCost"));
                Assert.Equal(new[] { "0.035", "0.025", "0.025" }, Show());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CloseAndEscKeepNothing()
        {
            Show(d => { Type(d, "1", "2", "3"); Click(d, "btnSetCost"); });
            // Both Close and Escape, sent through ProcessDialogKey, discard the typed 7, 8 and 9,
            // leaving the 1, 2 and 3 kept by the first Show.
            Show(d => { Type(d, "7", "8", "9"); Click(d, "btnClose"); });
            Show(d =>
            {
                Type(d, "7", "8", "9");
                typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { Keys.Escape });
            });
            Assert.Equal(new[] { "1", "2", "3" }, Show());
        }

        [Fact]
        public void WithNothingKeptTheDefaultsFollowTheLanguageString()
        {
            Assert.Equal(new[] { "0.035", "0.025", "0.025" }, Show());
            File.WriteAllText("Japanese.txt", "3000000\tJAPANESE\n");
            IntPtr english = MainConfigForm.hResDll;
            // With the resource handle pointing at Japanese.dll, the defaults become 1.0, 3.0 and
            // 30.0; the finally block restores the static handle so later tests load English
            // captions.
            MainConfigForm.hResDll = MainConfigForm.LoadLibraryW(Path.GetFullPath("Japanese.dll"));
            try
            {
                Assert.Equal(new[] { "1.0", "3.0", "30.0" }, Show());
            }
            finally
            {
                MainConfigForm.hResDll = english;
            }
        }

        [Fact]
        public void TypedKeysOtherThanDigitsBackspaceAndAFirstDotAreDropped()
        {
            var dropped = new bool[Boxes.Length][];
            Show(d =>
            {
                for (int i = 0; i < Boxes.Length; i++)
                {
                    Control box = d.Controls[Boxes[i]];
                    box.Text = "1";
                    // A digit, a backspace and a first dot pass, while a letter and a minus are
                    // dropped; with "1." already in the box, a second dot is dropped too, giving
                    // six flags.
                    dropped[i] = "5\b.a-".Select(c => Dropped(box, c)).ToArray();
                    box.Text = "1.";
                    dropped[i] = dropped[i].Concat(new[] { Dropped(box, '.') }).ToArray();
                }
                Click(d, "btnClose");
            });
            Assert.All(dropped, keys => Assert.Equal(new[] { false, false, false, true, true, true }, keys));
        }
    }
}
