/*
 * Tests MessageForm and how the main window uses it. Each test shows a form modally, and a Soon
 * timer acts on it. The tests check which buttons the constructor flags make visible, with their
 * texts and left positions, and what OkClicked, CancelClicked and DontShow report after each kind
 * of answer.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelneVex.Tests
{
    public class MessageFormTests : Forms
    {
        /// Shows the dialog, reads its buttons as "visible text left" each, then runs act.
        static string[] Show(MessageForm form, Action act)
        {
            string[] buttons = null;
            Soon(() =>
            {
                buttons = new[] { "bTnOk", "bTnCancel" }.Select(b => form.Controls[b]).Select(b => b.Visible + " " + b.Text + " " + b.Left).ToArray();
                act();
            });
            form.ShowDialog();
            return buttons;
        }

        static string Answer(MessageForm form, string button, bool ticked)
        {
            Show(form, () =>
            {
                ((CheckBox)form.Controls["checkBoxDontShow"]).Checked = ticked;
                if (button == null)
                    form.Close();
                else
                    Click(form, button);
            });
            return form.OkClicked + " " + form.CancelClicked + " " + form.DontShow;
        }

        [Fact]
        public void FlagsPickTheButtonsTheirTextsAndPlaces()
        {
            // The designer places the buttons at 112 and 200, which Mono scales to its font.
            string[] shown;
            using (var form = new MessageForm(2, 1, 0, 0, 1))
                shown = Show(form, form.Close);
            // Positions are read from the first form rather than fixed, because they follow font
            // scaling; the second form must match them, and the Yes/No form moves them left by 45
            // and 53.
            int ok = int.Parse(shown[0].Split(' ').Last()), cancel = int.Parse(shown[1].Split(' ').Last());
            Assert.Equal(new[] { "False OK " + ok, "True No " + cancel }, shown);
            using (var form = new MessageForm(1, 0, 1, 0, 0))
                Assert.Equal(new[] { "True OK " + ok, "True Close " + cancel }, Show(form, form.Close));
            using (var form = new MessageForm(0, 0, 0, 1, 1))
                Assert.Equal(new[] { "True Yes " + (ok - 45), "True No " + (cancel - 53) }, Show(form, form.Close));
        }

        [Fact]
        public void ButtonsReportTheAnswerAndTheBoxUntilTheFormLoadsAgain()
        {
            using (var form = new MessageForm(1, 1, 0, 0, 0))
            {
                Assert.Equal("1 0 0", Answer(form, "bTnOk", false));
                Assert.Equal("1 0 1", Answer(form, "bTnOk", true));
                Assert.Equal("0 1 0", Answer(form, "bTnCancel", false));
                Assert.Equal("0 1 1", Answer(form, "bTnCancel", true));
                // Closing without a button reports 0 for all three values, even with the box
                // ticked, so no earlier answer carries over.
                Assert.Equal("0 0 0", Answer(form, null, true));
            }
        }

        [Fact]
        public void ClosingTheMainWindowAsksUntilTheBoxIsTicked()
        {
            int asked = 0;
            Action answer(string button, bool ticked) => () =>
            {
                var question = Open<MessageForm>();
                asked++;
                ((CheckBox)question.Controls["checkBoxDontShow"]).Checked = ticked;
                Click(question, button);
            };
            var main = new MainConfigForm();
            main.Show();
            Soon(answer("bTnCancel", false));
            main.Close();
            Assert.True(main.Visible);
            Soon(answer("bTnCancel", true));
            main.Close();
            Assert.True(main.Visible);
            // This close asks nothing, so the using disposes the timer before its tick can fire;
            // asked stays at 2.
            using (Soon(answer("bTnOk", false)))
                main.Close();
            Assert.Equal(2, asked);
            Assert.True(main.IsDisposed);

            // A new window starts with dontAsk at zero, so it asks again, and Yes closes it at
            // once.
            main = new MainConfigForm();
            main.Show();
            Soon(answer("bTnOk", false));
            main.Close();
            Assert.True(main.IsDisposed);
        }
    }
}
