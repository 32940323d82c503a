/*
 * Plays G code through MainForm's handlers and checks several results: the segment list in
 * objlines, the value labels, the painted picture box, the program text rewritten from the
 * settings dialog, and the binary export and import. Helpers arm a dialog answer before clicking
 * the button that opens the dialog. They also type into and press named controls found anywhere
 * inside that dialog. GcodePlayBox_Paint is rendered into an off-screen bitmap so that pictures
 * can be compared. Static MainForm fields such as set_max_feed, Steps and Tpulse are set or read
 * directly, so these tests depend on running one at a time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GtoMove.Tests
{
    // Issue 4: playing the program, the view, the settings, and the drive file.
    public class SimulationTests
    {
        /// <summary>
        /// The answer must be armed first: SetBtn opens the settings dialog, and the click returns
        /// only after it closes.
        /// </summary>
        static void Setting(MainForm form, Action<Form> answer)
        {
            Ui.Answer(answer);
            Ui.Click(form, "SetBtn");
        }

        static void Enter(Form dialog, string box, string text)
        {
            Ui.Find<TextBox>(dialog, c => c.Name == box).Text = text;
        }

        static void Press(Form dialog, string button)
        {
            Ui.Find<Button>(dialog, c => c.Name == button).PerformClick();
        }

        static Bitmap Paint(MainForm form)
        {
            // The bitmap is sized to the picture box, and the paint handler gets a clip rectangle
            // covering all of it, so the result matches what the box would show.
            var box = Ui.Get<PictureBox>(form, "GcodePlayBox");
            var bitmap = new Bitmap(box.Width, box.Height);
            using (var g = Graphics.FromImage(bitmap))
                Ui.Call(form, "GcodePlayBox_Paint", box, new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)));
            return bitmap;
        }

        static bool Same(Bitmap a, Bitmap b)
        {
            // Every second column and every second row, a quarter of the pixels, is compared. b
            // must be at least as large as a, which holds for two Paint results from the same box.
            for (int x = 0; x < a.Width; x += 2)
                for (int y = 0; y < a.Height; y += 2)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        [Fact]
        public void Play_moves_along_lines_and_arcs_both_ways_and_shows_last_values()
        {
            var form = Ui.Shown();
            // The G02 arc from (10,10) to (20,10) with I5 J0 has its centre at (15,10) and radius
            // 5, so going clockwise it passes over the top at Y 15. The G03 arc from (20,10) to
            // (30,10) is centred on (25,10) and passes underneath at Y 5.
            Ui.Fill(form, "G01 X10 Y10 F100", "G02 X20 Y10 I5 J0", "G03 X30 Y10 I5 J0", "G01 Z-2 S1000", "M30");
            Ui.Click(form, "PlayGBtnLoop");
            var path = Ui.Segments(form);
            Assert.Equal(10f, path[0].EndX);
            Assert.Equal(10f, path[0].EndY);
            // The segments after the first line, up to X 20, form the clockwise arc; more than 170
            // of them shows the arc is cut into many short steps.
            var cw = path.Skip(1).TakeWhile(s => s.EndX <= 20.01f).ToList();
            Assert.True(cw.Count > 170);
            Assert.Equal(15f, cw.Max(s => s.EndY), 0);
            Assert.Equal(20f, cw.Last().EndX, 1);
            // Two is subtracted for the first line and the final Z move, leaving only the
            // counter-clockwise arc.
            var ccw = path.Skip(1 + cw.Count).Take(path.Count - 2 - cw.Count).ToList();
            Assert.Equal(5f, ccw.Min(s => s.EndY), 0);
            Assert.Equal(30f, ccw.Last().EndX, 1);
            Assert.Equal(-2f, path.Last().EndZ);
            // Each label shows the last value of its word with two decimals; F is still shown even
            // though it was set only on the first line.
            Assert.Equal("X= 30.00 [mm]", Ui.Get<Label>(form, "gcodxlabel").Text);
            Assert.Equal("Z= -2.00 [mm]", Ui.Get<Label>(form, "gcodzlabel").Text);
            Assert.Equal("F= 100.00 [mm/s]", Ui.Get<Label>(form, "gcodflabel").Text);
            Assert.Equal("S= 1000.00 ", Ui.Get<Label>(form, "gcodslabel").Text);
            form.Close();
        }

        [Fact]
        public void Play_in_inch_mode_scales_values()
        {
            var form = Ui.Shown();
            // Only the check box is ticked, and the dialog is closed without pressing SETBtn; the
            // unit change is expected to take effect on its own.
            Setting(form, dialog => { Ui.Find<CheckBox>(dialog, c => c.Name == "inchbox").Checked = true; dialog.Close(); });
            Ui.Fill(form, "G01 X1 Y2 Z-0.5 F10");
            Ui.Click(form, "PlayGBtnLoop");
            var end = Ui.Segments(form).Last();
            // At 25.4 mm per inch, X1 gives 25.4, Y2 gives 50.8 and Z-0.5 gives -12.7.
            Assert.Equal(25.4f, end.EndX, 3);
            Assert.Equal(50.8f, end.EndY, 3);
            Assert.Equal(-12.7f, end.EndZ, 3);
            form.Close();
        }

        [Fact]
        public void Moves_below_zero_are_drawn_inside_the_work()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 Y52 F100", "G01 X400", "M30");
            Ui.Click(form, "PlayGBtnLoop");
            var above = Paint(form);
            Ui.Fill(form, "G01 Y52 F100", "G01 Z-1", "G01 X400", "M30");
            Ui.Click(form, "PlayGBtnLoop");
            var inside = Paint(form);
            // Looks for a colour at pixel column 300 in rows 50 to 54, where the X400 move along
            // Y52 is expected to be drawn.
            Func<Bitmap, Color, bool> drawn = (b, c) => Enumerable.Range(50, 5).Any(y => b.GetPixel(300, y).ToArgb() == c.ToArgb());
            // At Z 0 the move is drawn only in blue; after Z-1 the same move is drawn only in red.
            Assert.True(drawn(above, Color.Blue) && !drawn(above, Color.Red));
            Assert.True(drawn(inside, Color.Red) && !drawn(inside, Color.Blue));
            form.Close();
        }

        [Fact]
        public void Step_plays_one_line_and_stop_rewinds_and_clears()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X10 F100", "G01 Y10");
            var grid = Ui.Grid(form);
            grid.CurrentCell = grid[1, 0];
            // A step plays the current row and moves to the next one; on the last row it plays
            // that row but stays there.
            Ui.Click(form, "PlayGBtn");
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            Assert.Single(Ui.Segments(form));
            Assert.Equal(10f, Ui.Segments(form)[0].EndX);
            Ui.Click(form, "PlayGBtn");
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            Assert.Equal(10f, Ui.Segments(form).Last().EndY);
            // Stop goes back to row 0 and empties the segment list.
            Ui.Click(form, "StopGBtn");
            Assert.Equal(0, grid.CurrentCell.RowIndex);
            Assert.Empty(Ui.Segments(form));
            form.Close();
        }

        [Fact]
        public void View_3d_arrows_zoom_pan_and_hiding_moves_above_the_work()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X50 Y50 F100", "G01 Z-1", "G01 X100", "G01 Y100", "M30");
            Ui.Click(form, "PlayGBtnLoop");
            var flat = Paint(form);
            Ui.Click(form, "View3DBtn");
            var view3d = Paint(form);
            // Each view change is checked only by the picture differing from the one before it.
            Assert.False(Same(flat, view3d));
            Ui.Click(form, "viewtooldirbtn");
            Assert.False(Same(view3d, Paint(form)));
            Ui.Click(form, "View3DBtn");
            // View3DBtn is clicked again before ViewToolUpon, and the resulting picture is
            // compared with the flat one.
            Ui.Click(form, "ViewToolUpon");
            Assert.False(Same(flat, Paint(form)));
            Ui.Click(form, "ZoomP");
            // ZoomP doubles scale from 1 to 2, and ZoomM halves it back.
            Assert.Equal(2f, Ui.Get<float>(form, "scale"));
            Ui.Click(form, "ZoomM");
            Assert.Equal(1f, Ui.Get<float>(form, "scale"));
            var box = Ui.Get<PictureBox>(form, "GcodePlayBox");
            // A wheel delta of -120 is expected to raise scale from 1 to 2.
            Ui.Call(form, "GcodePlayBox_MouseWheel", box, new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
            Assert.Equal(2f, Ui.Get<float>(form, "scale"));
            // A move with no button records the start point. The later right-button move of 40 by
            // 20 pixels shifts xofset by about 20 and yofset by about 10, which is half the drag
            // at scale 2.
            Ui.Call(form, "GcodePlayBox_MouseMove", box, new MouseEventArgs(MouseButtons.None, 0, 100, 100, 0));
            float x = Ui.Get<float>(form, "xofset"), y = Ui.Get<float>(form, "yofset");
            Ui.Call(form, "GcodePlayBox_MouseMove", box, new MouseEventArgs(MouseButtons.Right, 0, 140, 120, 0));
            Assert.InRange(Ui.Get<float>(form, "xofset") - x, 19f, 21f);
            Assert.InRange(Ui.Get<float>(form, "yofset") - y, 9f, 11f);
            // ZoomN puts scale back to 1 and the pan offset back to 0.
            Ui.Click(form, "ZoomN");
            Assert.Equal(1f, Ui.Get<float>(form, "scale"));
            Assert.Equal(0f, Ui.Get<float>(form, "xofset"));
            form.Close();
        }

        [Fact]
        public void Settings_set_keeps_valid_feed_and_depth_and_marks_others_not_set()
        {
            var form = Ui.Shown();
            string[] shown = null;
            Setting(form, dialog =>
            {
                Enter(dialog, "feedBox", "300");
                Enter(dialog, "DepthBox", "x");
                Press(dialog, "SETBtn");
                // The box texts are read before the dialog closes, because they are checked only
                // after Setting returns.
                shown = new[] { Ui.Find<TextBox>(dialog, c => c.Name == "feedBox").Text, Ui.Find<TextBox>(dialog, c => c.Name == "DepthBox").Text };
                dialog.Close();
            });
            // The valid feed stays in its box and becomes set_max_feed; the unreadable depth is
            // shown as "Not Set", and set_max_depth is 0.
            Assert.Equal(new[] { "300", "Not Set" }, shown);
            Assert.Equal(300f, MainForm.set_max_feed);
            Assert.Equal(0f, MainForm.set_max_depth);
            form.Close();
        }

        [Fact]
        public void Set_feed_file_puts_the_set_feed_in_every_line()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X10 F100", "G01 X10 F5", "G01 F5 X1", "G01X10F5Y1", "M30");
            Setting(form, dialog =>
            {
                Enter(dialog, "feedBox", "7");
                Press(dialog, "SETBtn");
                Press(dialog, "setFeedBtn");
            });
            // Every F value becomes 7: "G01 X10 F100" turns into "G01 X10 F7 " and "G01X10F5Y1"
            // into "G01X10F7 Y1", while M30 has no F and stays as it is.
            Assert.Equal(new[] { "G01 X10 F7 ", "G01 X10 F7 ", "G01 F7 X1", "G01X10F7 Y1", "M30" }, Ui.Rows(form));
            form.Close();
        }

        [Fact]
        public void Change_file_splits_program_into_passes_no_deeper_than_set_depth()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X10 F100", "G01 Z-2.5", "G01 X0 Z-2.5");
            Setting(form, dialog =>
            {
                Enter(dialog, "DepthBox", "1");
                Press(dialog, "SETBtn");
                Press(dialog, "ChangeProgramBtn");
            });
            // With depth 1 and a deepest Z of -2.5, the program is repeated in three passes at -1,
            // -2 and -2.5, each headed by a comment. A Z deeper than the pass is replaced by the
            // pass depth, lines without Z are copied unchanged, and the last pass keeps the
            // original text.
            Assert.Equal(new[]
            {
                "(Pass 1)", "G01 X10 F100", "G01 Z-1 ", "G01 X0 Z-1 ",
                "(Pass 2)", "G01 X10 F100", "G01 Z-2 ", "G01 X0 Z-2 ",
                "(Pass 3)", "G01 X10 F100", "G01 Z-2.5", "G01 X0 Z-2.5",
            }, Ui.Rows(form));
            form.Close();
        }

        [Fact]
        public void Export_writes_a_record_a_segment_and_import_reads_it_back()
        {
            var form = Ui.Shown();
            // Steps and Tpulse are static, so these values stay in effect for every later test.
            MainForm.Steps = 100;
            MainForm.Tpulse = 10;
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".drv");
            Ui.Fill(form, "G01 X1", "G01 X2 F0.1");
            Ui.Click(form, "PlayGBtnLoop");
            Ui.AnswerFile(path + ".slow");
            Ui.Click(form, "exportToolStripMenuItem");
            var slow = File.ReadAllBytes(path + ".slow");
            // 28 is 21 plus 7, so the slow export's two bytes at offset 7 of the first record and
            // of the second record are both compared.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, slow.Skip(7).Take(2).Concat(slow.Skip(28).Take(2)));
            Ui.Fill(form, "G01 X10 Y-5 Z1 F100 S1000", "G01 X0 F50", "G01 X5 S0", "M30");
            Ui.Click(form, "PlayGBtnLoop");
            Ui.AnswerFile(path);
            Ui.Click(form, "exportToolStripMenuItem");
            var bytes = File.ReadAllBytes(path);
            // Three moves give three records of 21 bytes each.
            Assert.Equal(3 * 21, bytes.Length);
            // The first record is compared in full. The next checks take bytes 5 to 20 of the
            // second record (26 is 21 plus 5) and bytes 5 to 12 of the third (47 is 42 plus 5).
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0x0D, 2, 0, 90, 0, 0, 3, 232, 0, 0, 1, 244, 0, 0, 0, 100 }, bytes.Take(21));
            Assert.Equal(new byte[] { 0x0C, 2, 0, 190, 0, 0, 3, 232, 0, 0, 0, 0, 0, 0, 0, 0 }, bytes.Skip(26).Take(16));
            Assert.Equal(new byte[] { 0x05, 2, 0, 190, 0, 0, 1, 244 }, bytes.Skip(47).Take(8));
            Ui.AnswerFile(path);
            Ui.Click(form, "importToolStripMenuItem");
            // Import is expected to rebuild one segment per record, with Y and Z keeping the
            // values of the first move.
            var ends = Ui.Segments(form).Select(s => new[] { s.EndX, s.EndY, s.EndZ }).ToArray();
            Assert.Equal(new[] { new[] { 10f, -5f, 1f }, new[] { 0f, -5f, 1f }, new[] { 5f, -5f, 1f } }, ends);
            // The rebuilt rows hold the words the import writes rather than the original text, and
            // each ends with a space.
            Assert.Equal(new[] { "G01 X10 Y-5 Z1 F90 ", "G01 X0 F190 ", "G01 X5 " }, Ui.Rows(form));
            form.Close();
        }

        [Fact]
        public void Import_of_a_bad_length_says_file_corrupted_and_leaves_grid_empty()
        {
            var form = Ui.Shown();
            var path = Path.GetTempFileName();
            // 22 bytes is not a whole number of 21-byte records.
            File.WriteAllBytes(path, new byte[22]);
            string caption = null;
            // The file dialog is answered, and the message that follows is captured and dismissed
            // with the first button found.
            Ui.AnswerFile(path, dialog => { caption = dialog.Text; Ui.Find<Button>(dialog, b => true).PerformClick(); });
            Ui.Click(form, "importToolStripMenuItem");
            Assert.Equal("Attention", caption);
            Assert.Equal(new[] { "" }, Ui.Rows(form));
            Assert.Empty(Ui.Segments(form));
            form.Close();
        }
    }
}
