/*
 * Gives the tests reflective access to MainForm's private fields and handlers by name, and answers
 * the modal dialogs its buttons open. Answer polls Application.OpenForms with a 100 ms timer,
 * which keeps ticking inside a modal dialog's message loop. It acts on the last open form once
 * that form is not MainForm, so it must be armed before the click that opens the dialog. Tests run
 * one at a time because they share static MainForm fields and the list of open forms.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using GtoMove;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GtoMove.Tests
{
    // Reaches MainForm's controls and handlers as the program wires them, and answers its dialogs.
    static class Ui
    {
        /// <summary>
        /// Includes private and static members, so handlers and fields can be reached by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static MainForm Shown()
        {
            var form = new MainForm();
            form.Show();
            // DoEvents lets pending messages, such as the first paint, run before the test acts.
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        public static void Click(MainForm form, string name)
        {
            var item = form.GetType().GetField(name, Any).GetValue(form);
            // Toolbar and menu items are ToolStripItems; anything else is treated as a Button.
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
            else ((Button)item).PerformClick();
        }

        public static DataGridView Grid(MainForm form)
        {
            return Get<DataGridView>(form, "dataGridView");
        }

        public static List<MainForm.GcodeSegment> Segments(MainForm form)
        {
            return Get<List<MainForm.GcodeSegment>>(form, "objlines");
        }

        // The G code of every row, or with column 0 the row numbers.
        public static string[] Rows(MainForm form, int column = 1)
        {
            var grid = Grid(form);
            var rows = new string[grid.RowCount];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = Convert.ToString(grid.Rows[i].Cells[column].Value);
            return rows;
        }

        public static void Fill(MainForm form, params string[] lines)
        {
            var grid = Grid(form);
            grid.Rows.Clear();
            foreach (var line in lines)
                grid.Rows.Add("N" + (grid.RowCount + 1), line);
        }

        // Runs answer on the next dialog that opens over the main window.
        public static void Answer(Action<Form> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The newest dialog is last in OpenForms; while that is still MainForm, the timer
                // keeps waiting.
                var dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                if (dialog is MainForm) return;
                // The timer is stopped before answer runs, so a dialog that stays open during the
                // answer is not handled twice.
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
        }

        // Answers the next file dialog with path, then the dialog after it with next.
        public static void AnswerFile(string path, Action<Form> next = null)
        {
            Answer(dialog =>
            {
                // The next answer is armed before Open or Save is pressed, because the press may
                // lead straight to another dialog.
                if (next != null) Answer(next);
                Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // "&" is stripped because button texts can carry mnemonic marks.
                Find<Button>(dialog, b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
            });
        }

        // Runs click, answers the message box it shows with its button, and hands back its caption.
        public static string Acknowledged(Action click)
        {
            string caption = null;
            // The first button found is pressed, which suits message boxes with a single button.
            Answer(dialog => { caption = dialog.Text; Find<Button>(dialog, b => true).PerformClick(); });
            click();
            return caption;
        }

        public static void AnswerButton(string text)
        {
            Answer(dialog => Find<Button>(dialog, b => b.Text.Replace("&", "") == text).PerformClick());
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            // The search is depth-first in control order: the first match wins, and null is
            // returned when nothing matches.
            foreach (Control c in parent.Controls)
            {
                var t = c as T;
                if (t != null && match(t)) return t;
                var inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }
    }
}
