/*
 * Checks MainForm at start-up and the small dialogs it opens. These cover the toolbar images and
 * icon, the window title that a timer refreshes from fName, and the status and about dialogs read
 * as joined control texts. They also cover the machine parameters, which must survive into a new
 * MainForm and are restored at the end.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GtoMove.Tests
{
    // Issue 2: the start, the status and about forms, and the machine parameters.
    public class StartTests
    {
        [Fact]
        public void Start_loads_toolbar_images_icon_and_timer_shows_title()
        {
            var form = Ui.Shown();
            foreach (ToolStripItem item in Ui.Get<ToolStrip>(form, "toolStrip1").Items)
                Assert.NotNull(item.Image);
            Assert.NotNull(form.Icon);
            form.fName = "part.nc";
            var watch = Stopwatch.StartNew();
            // The title is refreshed by a timer, so the loop pumps messages for up to three
            // seconds until it changes.
            while (form.Text != "G code Editor  |  part.nc" && watch.ElapsedMilliseconds < 3000)
                Application.DoEvents();
            Assert.Equal("G code Editor  |  part.nc", form.Text);
            form.Close();
        }

        [Fact]
        public void Status_shows_max_feed_min_feed_and_max_depth_of_played_program()
        {
            var form = Ui.Shown();
            // The status is expected to show the highest feed of 100, the lowest of 50 and the
            // deepest Z of -2.
            Ui.Fill(form, "G01 X10 Y10 F100", "G01 Z-2 F50", "G01 X0 F80", "M30");
            Ui.Click(form, "PlayGBtnLoop");
            string shown = Read(form, "StatusBtn");
            Assert.Contains("100.00 [mm/s]", shown);
            Assert.Contains("50.00 [mm/s]", shown);
            Assert.Contains("-2.00 [mm]", shown);
            form.Close();
        }

        [Fact]
        public void About_opens_with_program_name_and_closes()
        {
            var form = Ui.Shown();
            string shown = Read(form, "aboutToolStripMenuItem");
            Assert.Contains("G code Editor", shown);
            Assert.Contains("Version 1.0.0", shown);
            form.Close();
        }

        [Fact]
        public void Machine_parameters_are_kept_and_a_bad_entry_is_put_back()
        {
            var form = Ui.Shown();
            int tpulse = (int)MainForm.Tpulse, steps = MainForm.Steps;
            string[] after = null;
            Ui.Answer(dialog =>
            {
                SetMachine(dialog, "25", "400");
                // The second set, with unreadable values, is expected to leave the boxes showing
                // 25 and 400.
                after = SetMachine(dialog, "abc", "x");
                dialog.Close();
            });
            Ui.Click(form, "SetBtn");
            Assert.Equal(new[] { "25", "400" }, after);
            // Constructing another MainForm is expected to leave Tpulse and Steps at the stored 25
            // and 400.
            new MainForm().Dispose();
            Assert.Equal(25f, MainForm.Tpulse);
            Assert.Equal(400, MainForm.Steps);
            // The values read at the start are set back, so later tests and runs see them.
            Ui.Answer(dialog => { SetMachine(dialog, tpulse.ToString(), steps.ToString()); dialog.Close(); });
            Ui.Click(form, "SetBtn");
            form.Close();
        }

        // The texts of the form that the click opens, which is then closed.
        static string Read(MainForm form, string button)
        {
            string shown = null;
            Ui.Answer(dialog =>
            {
                // Only the dialog's direct controls are read, and their texts are joined with "|".
                shown = string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text));
                dialog.Close();
            });
            Ui.Click(form, button);
            return shown;
        }

        static string[] SetMachine(Form dialog, string tpulse, string steps)
        {
            var tpulseBox = Ui.Find<TextBox>(dialog, c => c.Name == "Tpulse_box");
            var stepsBox = Ui.Find<TextBox>(dialog, c => c.Name == "Steps_box");
            tpulseBox.Text = tpulse;
            stepsBox.Text = steps;
            Ui.Find<Button>(dialog, c => c.Name == "SetMaschPar_Btn").PerformClick();
            // The box texts are read after the press, so a rejected entry shows the value that was
            // put back.
            return new[] { tpulseBox.Text, stepsBox.Text };
        }
    }
}
