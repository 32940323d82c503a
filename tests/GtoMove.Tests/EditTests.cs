/*
 * Drives MainForm's editing features through its own event handlers, reached by reflection through
 * Ui, and checks the grid, the files on disk and the offset fields afterwards. Each test shows a
 * fresh form, fills or loads the grid, acts, asserts, then closes the form. The row-number texts
 * in column 0 are expected to be rebuilt as N1, N2 and so on after every change. Dialogs are
 * answered by arming Ui before the click that opens them, because that click returns only once the
 * dialog is gone.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GtoMove.Tests
{
    // Issue 3: editing the grid, the G code files, search and the X/Y offset.
    public class EditTests
    {
        [Fact]
        public void Enter_inserts_below_current_row_and_delete_removes_it_rows_renumbered()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X1", "G01 X2", "M30");
            var grid = Ui.Grid(form);
            grid.CurrentCell = grid[1, 0];
            // Return on row 0 puts an empty row at index 1 and pushes "G01 X2" to index 2, so four
            // rows are numbered N1 to N4.
            Ui.Call(form, "dataGridView_KeyDown", grid, new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { "G01 X1", "", "G01 X2", "M30" }, Ui.Rows(form));
            Assert.Equal(new[] { "N1", "N2", "N3", "N4" }, Ui.Rows(form, 0));
            grid.CurrentCell = grid[1, 2];
            // Row 2 now holds "G01 X2", which is removed; the inserted blank row stays and the
            // numbers close up to N3.
            Ui.Call(form, "dataGridView_KeyDown", grid, new KeyEventArgs(Keys.Delete));
            Assert.Equal(new[] { "G01 X1", "", "M30" }, Ui.Rows(form));
            Assert.Equal(new[] { "N1", "N2", "N3" }, Ui.Rows(form, 0));
            form.Close();
        }

        [Fact]
        public void Open_fills_grid_with_non_empty_lines_and_save_writes_every_row()
        {
            var form = Ui.Shown();
            var path = Path.GetTempFileName();
            // The empty second line of the file is expected to be skipped, leaving three rows.
            File.WriteAllText(path, "G01 X1\r\n\r\nG01 X2\r\nM30\r\n");
            Ui.AnswerFile(path);
            Ui.Click(form, "OpenBtn");
            Assert.Equal(new[] { "G01 X1", "G01 X2", "M30" }, Ui.Rows(form));
            Assert.Equal(new[] { "N1", "N2", "N3" }, Ui.Rows(form, 0));
            Ui.Grid(form).Rows[1].Cells[1].Value = "G01 X3";
            // Save writes back to the path that was opened, one line per row, including the edited
            // row.
            Ui.Click(form, "SaveFileBtn");
            Assert.Equal(new[] { "G01 X1", "G01 X3", "M30" }, File.ReadAllLines(path));
            var other = path + ".nc";
            Ui.AnswerFile(other);
            Ui.Click(form, "saveAsToolStripMenuItem");
            Assert.Equal(new[] { "G01 X1", "G01 X3", "M30" }, File.ReadAllLines(other));
            Assert.Equal(other, form.fName);
            form.Close();
        }

        [Fact]
        public void New_asks_to_save_yes_saves_and_clears_no_clears()
        {
            var form = Ui.Shown();
            var path = Path.GetTempFileName();
            form.fName = path;
            Ui.Fill(form, "G01 X1", "M30");
            // The answer is armed before the click: Yes writes the rows to fName, drops the grid
            // to one empty row and clears fName.
            Ui.AnswerButton("Yes");
            Ui.Click(form, "NewFileBtn");
            Assert.Equal(new[] { "G01 X1", "M30" }, File.ReadAllLines(path));
            Assert.Equal(new[] { "" }, Ui.Rows(form));
            Assert.Null(form.fName);
            form.fName = path;
            Ui.Fill(form, "G01 X2", "M30");
            // With No, the file keeps what the Yes run wrote and the new rows are discarded.
            Ui.AnswerButton("No");
            Ui.Click(form, "NewFileBtn");
            Assert.Equal(new[] { "G01 X1", "M30" }, File.ReadAllLines(path));
            Assert.Equal(new[] { "" }, Ui.Rows(form));
            form.Close();
        }

        [Fact]
        public void Delete_all_clears_grid_and_drawing()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X10 F100", "M30");
            Ui.Click(form, "PlayGBtnLoop");
            Assert.NotEmpty(Ui.Segments(form));
            Ui.Click(form, "delallbtn");
            Assert.Equal(new[] { "" }, Ui.Rows(form));
            Assert.Equal(new[] { "N1" }, Ui.Rows(form, 0));
            Assert.Empty(Ui.Segments(form));
            form.Close();
        }

        [Fact]
        public void Search_moves_to_next_row_holding_text_and_tells_when_not_found()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X1", "G01 Z-1", "G01 X2", "G01 Z-2");
            var grid = Ui.Grid(form);
            grid.CurrentCell = grid[1, 0];
            Ui.Get<TextBox>(form, "searchBox").Text = "Z";
            // Search starts below the current row, so from row 0 the first "Z" is found at row 1
            // and the next at row 3.
            Ui.Click(form, "SearchBtn");
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            Ui.Click(form, "SearchBtn");
            Assert.Equal(3, grid.CurrentCell.RowIndex);
            // With no later match, a message captioned Attention appears and the current row stays
            // at 3.
            Assert.Equal("Attention", Ui.Acknowledged(() => Ui.Click(form, "SearchBtn")));
            Assert.Equal(3, grid.CurrentCell.RowIndex);
            grid.CurrentCell = grid[1, 2];
            Ui.Get<TextBox>(form, "searchBox").Text = "Y";
            Assert.Equal("Attention", Ui.Acknowledged(() => Ui.Click(form, "SearchBtn")));
            form.Close();
        }

        [Fact]
        public void Offset_set_moves_drawing_only_and_apply_shifts_every_x_and_y()
        {
            var form = Ui.Shown();
            Ui.Fill(form, "G01 X10 Y0", "", "G01 X1 Y2 F5", "G01X1Y2", "M30");
            Ui.Get<TextBox>(form, "xofsBox").Text = "5";
            Ui.Get<TextBox>(form, "yofsBox").Text = "3";
            // Set only stores the offsets in tmpxofs and tmpyofs; the rows are unchanged.
            Ui.Click(form, "SetXYOfsBtn");
            Assert.Equal(5f, Ui.Get<float>(form, "tmpxofs"));
            Assert.Equal(3f, Ui.Get<float>(form, "tmpyofs"));
            Assert.Equal(new[] { "G01 X10 Y0", "", "G01 X1 Y2 F5", "G01X1Y2", "M30" }, Ui.Rows(form));
            Ui.Click(form, "ApplyOfxBtn");
            // Apply adds 5 to each X and 3 to each Y, so X10 Y0 becomes X15 Y3. Rewritten words
            // end with a space, so "G01X1Y2" becomes "G01X6 Y5 ". Blank and M30 rows stay as they
            // are, and the stored offset returns to 0.
            Assert.Equal(new[] { "G01 X15 Y3 ", "", "G01 X6 Y5 F5", "G01X6 Y5 ", "M30" }, Ui.Rows(form));
            Assert.Equal(0f, Ui.Get<float>(form, "tmpxofs"));
            form.Close();
        }
    }
}
