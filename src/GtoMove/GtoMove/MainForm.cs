/*
 * Edits G code as one text line per grid row and simulates it. play_gcode_one_step_prim parses a
 * line, converts inch values when inch_flag is 1, and appends straight GcodeSegment moves to
 * objlines while moving the shared simulated tool position, feed and spindle state forward. G2/G3
 * arcs are split into one-degree chords taken from a precomputed circle table. GcodePlayBox_Paint
 * redraws objlines on a 1000 mm plate in a flat or an oblique 3D view, using the shared pan
 * offsets and scale. Segments can be exported as 21-byte step records and imported back; a replay
 * must begin with clear_draw_pole so the tool starts at the origin.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GtoMove
{
    /// <summary>
    /// Main window; nearly all editor, simulator, view and file state lives in the fields below and
    /// is shared by the event handlers.
    /// </summary>
    public class MainForm : Form
    {

        /// <summary>
        /// Path of the current file: set by Open, Save As, Export and Import, used by the Save
        /// button, and written into the window title on every timer tick; NewFile sets it back to
        /// null.
        /// </summary>
        public string fName;

        /// <summary>
        /// Blue pen for moves that are not wholly below Z 0; the paint handler gives it an arrow
        /// end cap, so these moves and the axis legend show their direction.
        /// </summary>
        private Pen pen_above_detail = new Pen(System.Drawing.Color.Blue);
        /// <summary>
        /// Red pen without a cap, for segments whose two ends both lie below Z 0.
        /// </summary>
        private Pen pen_inside_detail = new Pen(System.Drawing.Color.Red);
        /// <summary>
        /// Red and black (next line) pens that the constructor gives arrow caps; in 3D with
        /// direction view on, the shadow of the first cutting segment uses black and later ones use
        /// red.
        /// </summary>
        private Pen pen_inside_detail1 = new Pen(System.Drawing.Color.Red);
        private Pen pen_inside_detail2 = new Pen(System.Drawing.Color.Black);
        /// <summary>
        /// Filled arrow head, 3 pen widths wide and high, shared by every capped pen.
        /// </summary>
        AdjustableArrowCap myArrow =
            new AdjustableArrowCap(3, 3, true);
        /// <summary>
        /// Fill and grid colours for the 1000 mm plate: a light gray fill, a dark gray 5 mm grid
        /// and a light steel blue 10 mm grid drawn over it.
        /// </summary>
        SolidBrush GrayBrush = new SolidBrush(System.Drawing.Color.LightGray);
        Pen pen_light_gray = new Pen(System.Drawing.Color.LightGray);
        Pen pen_white = new Pen(System.Drawing.Color.LightSteelBlue);
        Pen pen_darkgray = new Pen(System.Drawing.Color.DarkGray);

        /// <summary>
        /// Choice recorded while the settings dialog is open: SetBtn_Click clears it first; then 2
        /// rewrites every F value and 1 splits the program into depth passes.
        /// </summary>
        public static int formresult;

        /// <summary>
        /// True while the mouse is over the drawing; timer1_Tick shows the coordinate tooltip only
        /// then.
        /// </summary>
        private bool show_tip_flag;
        System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// Simulated tool state in millimetres. Each parsed line starts from these values, and
        /// refresh_labels_gcode or the arc code moves them to the line's end point, so lines must
        /// be replayed in order after clear_draw_pole.
        /// </summary>
        private float tool_sim_posx;
        private float tool_sim_posy;
        private float tool_sim_posz;
        /// <summary>
        /// Last F and S values passed to refresh_labels_gcode; a line without S reuses spindle_sim.
        /// </summary>
        private float feed_sim;
        private float spindle_sim;

        /// <summary>
        /// Value after '/' on a line that also carries Z, defaulting to 1; each straight segment
        /// stores it truncated to int in depth_pass.
        /// </summary>
        public float depth_per_pass;

        /// <summary>
        /// Sticky feed: refresh_labels_gcode overwrites it only with a nonzero F, so moves without
        /// F keep the last one; clear_draw_pole does not reset it.
        /// </summary>
        private float gcode_feed;
        /// <summary>
        /// Spindle flag copied into every new segment; true when the line's S value is nonzero, or
        /// the last S when the line has none.
        /// </summary>
        private bool gcode_spindle;

        /// <summary>
        /// Plate coordinates in mm and pixel position of the cursor. They are updated only in the
        /// 2D view and shown by the tooltip 10 pixels beside the cursor.
        /// </summary>
        private float xcp;
        private float ycp;
        private int xxcp;
        private int yycp;

        private float xmouse_rem;
        private float ymouse_rem;

        /// <summary>
        /// Projection angles for the 3D view, in radians. Screen x scales X-Y by cos(incl_x), and
        /// screen y scales X+Y by sin(incl_y) and subtracts Z times cos(incl_z). With incl_z at 0,
        /// each millimetre of Z lifts a point by one unit before scaling.
        /// </summary>
        private double incl_x;
        private double incl_y;
        private double incl_z;

        /// <summary>
        /// View toggles: the 3D projection, direction arrows on the shadows of cutting moves, and
        /// whether moves above the part are drawn at all (on by default).
        /// </summary>
        private bool view3d_flag;
        private bool view_tool_dir_flag;
        private bool view_tool_dir_flag_upon = true;

        /// <summary>
        /// Pixels per millimetre. Zoom keeps it between 1 and 200, stepping by one through 1..49
        /// and then jumping to 100 and 200.
        /// </summary>
        private float scale = 1.0f;

        public static int inch_flag;
        /// <summary>
        /// Feed and depth limits used by the settings rewrites in SetBtn_Click; they are cleared
        /// along with the grid.
        /// </summary>
        public static float set_max_feed;
        public static float set_max_depth;
        /// <summary>
        /// Motor steps per millimetre and pulse time, read from the saved settings. Export
        /// multiplies positions by Steps and uses both values in the delay; import divides by
        /// Steps.
        /// </summary>
        public static int Steps;
        public static float Tpulse;
        /// <summary>
        /// Pan offset in millimetres, added to plate coordinates before multiplying by scale; right
        /// drag, zoom and fit_object_in_draw change it.
        /// </summary>
        private float xofset;
        private float yofset;

        /// <summary>
        /// Pixel anchor of a right-button drag. It is kept up to date while no button is held, so a
        /// drag starts without a jump.
        /// </summary>
        private int xofsetbegin;
        private int yofsetbegin;

        /// <summary>
        /// Preview shift from the X/Y offset boxes, added to every segment when drawing; Apply to
        /// File moves it into the G code text and sets it back to 0.
        /// </summary>
        private float tmpxofs;
        private float tmpyofs;

        // for status box
        public static float stat_max_feed;
        /// <summary>
        /// Statistics gathered while lines are played: the most negative Z seen, the largest F, and
        /// the smallest positive F, where 0 means no feed has been seen yet.
        /// </summary>
        public static float stat_min_feed;
        public static float stat_max_depth;

        /// <summary>
        /// Every simulated straight move, in play order. Drawing, fitting and export read it;
        /// replays, Stop and Import clear it.
        /// </summary>
        List<GcodeSegment> objlines = new List<GcodeSegment>();

        /// <summary>
        /// Buffer for one 21-byte import record, filled by read_one_record.
        /// </summary>
        int[] import_file_bytes;

        private string search_string;

        /// <summary>
        /// Window title prefix; the file name is appended on every timer tick.
        /// </summary>
        String PROGRAM_NAME;

        /// <summary>
        /// Builds the two grid columns: a fixed 50 px row-label column and a G code text column
        /// that fills the rest. Users cannot add or delete rows themselves, so rows change only
        /// through dataGridView_KeyDown and the code, which keep at least one row present.
        /// </summary>
        void init_datagrid()
        {
            dataGridView.Columns.Add("Column_indx", "Row");         //adding new Colmn in Code
            dataGridView.Columns.Add("Column_text", "G code");
            dataGridView.Columns["Column_indx"].Width = 50;
            dataGridView.Columns["Column_text"].AutoSizeMode =
                DataGridViewAutoSizeColumnMode.Fill;

            dataGridView.AllowUserToResizeColumns = false;
            dataGridView.Columns["Column_indx"].ReadOnly = true;

            dataGridView.AllowUserToResizeRows = false;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            // At least one row must exist, because update_row_numbers and the handlers that read
            // CurrentCell assume it.
            dataGridView.Rows.Add();
            dataGridView.Rows[0].Cells[0].Value = "N1";
        }

        //MainForm - Konstruktor
        public MainForm()
        {
            // Creates the controls, so it must run before init_datagrid touches dataGridView.
            InitializeComponent();
            init_datagrid();

            // 18 degrees for both oblique angles; with the Z inclination at 0, the 3D view
            // subtracts Z unscaled before pan and zoom.
            incl_x = Math.PI / 10;
            incl_y = incl_x;
            incl_z = 0;
            // Arrow caps for the pens that mark direction on the shadows of cutting moves.
            pen_inside_detail1.CustomEndCap = myArrow;
            pen_inside_detail2.CustomEndCap = myArrow;

            // Starts with empty statistics, metric units and no limits.
            stat_max_depth = 0.0f;
            stat_max_feed = 0.0f;
            stat_min_feed = 0.0f;
            set_max_depth = 0.0f;
            inch_flag = 0;
            set_max_feed = 0.0f;
            // Step count and pulse time come from the user settings and are used by export and
            // import.
            Tpulse = Properties.Settings.Default.tpuls;
            Steps = Properties.Settings.Default.stps;
            show_tip_flag = false;
            tmpxofs = 0.0f;
            tmpyofs = 0.0f;
            PROGRAM_NAME = "G code Editor";
        }

        // Keys Use
        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Return opens a blank row just below the current one, or appends one when the current
            // row is last, then renumbers so the labels stay N1..Nn in order.
            if (e.KeyCode == Keys.Return)
            {
                int row = this.dataGridView.CurrentCell.RowIndex;
                if (row < dataGridView.RowCount - 1)
                {
                    dataGridView.Rows.Insert(row + 1, 1);
                }
                else
                {
                    dataGridView.Rows.Add();
                }
                update_row_numbers();
            }
            // Delete removes the current row but never the only one, which keeps the grid
            // non-empty.
            if (e.KeyCode == Keys.Delete)
            {
                int row = this.dataGridView.CurrentCell.RowIndex;
                if (dataGridView.RowCount > 1)
                {
                    dataGridView.Rows.RemoveAt(row);
                    update_row_numbers();
                }
            }
        }

        // update data grid
        private void update_row_numbers()
        {
            // Relabels every row N1, N2, and so on. The do-while touches row 0 before testing the
            // count, so it needs at least one row.
            int i = 0;
            do
            {
                dataGridView.Rows[i].Cells[0].Value = "N" + (i + 1).ToString();
                i++;
            }
            while (i < dataGridView.RowCount);
        }

        // clear data grid
        private void clear_data_grid()
        {
            // Resets statistics, units and limits, clears the simulation and view through
            // clear_draw_pole, and leaves a single empty row N1 so the one-row rule holds.
            stat_max_depth = 0.0f;
            stat_max_feed = 0.0f;
            stat_min_feed = 0.0f;
            set_max_depth = 0.0f;
            inch_flag = 0;
            set_max_feed = 0.0f;
            clear_draw_pole();
            this.dataGridView.Rows.Clear();
            dataGridView.Rows.Add();
            dataGridView.Rows[0].Cells[0].Value = "N1";
            update_row_numbers();
        }

        private void OpenBtn_Click(object sender, System.EventArgs e)
        {
            // Any file is accepted; the loop below reads it line by line.
            OpenFileDialog file = new OpenFileDialog();
            String str;
            file.Filter = @"Gcode|*.*";
            if (file.ShowDialog() == DialogResult.OK && file.FileName != null)
            {
                // Clearing first leaves one empty row, which receives the first text line.
                clear_data_grid();
                fName = file.FileName;
                StreamReader sr = new StreamReader(fName);
                int one_line_on_begining = 0;
                do
                {
                    str = sr.ReadLine();
                    // Empty lines are dropped, so grid row numbers can differ from file line
                    // numbers. Each kept line is written into the last row, and a row is added for
                    // every kept line after the first.
                    if (str != null && str != "")
                    {
                        if (one_line_on_begining == 0)
                        {
                            one_line_on_begining = 1;
                        }
                        else
                        {
                            dataGridView.Rows.Add();
                        }

                        dataGridView.Rows[dataGridView.RowCount - 1].Cells[1].Value = str;
                    }
                } while (str != null);
                sr.Close();

                // Rows were added without labels, so they are numbered once at the end.
                update_row_numbers();
            }
            this.Refresh();
        }

        private void PlayGBtn_Click(object sender, System.EventArgs e)
        {
            // Runs the current row and moves the cursor one row down.
            play_gcode_one_step();
        }


        /// <summary>
        /// Moves the current cell to the next row (held at the last row), then runs the text of the
        /// row it left through play_gcode_one_step_prim. It returns true while the row it ran was
        /// not the last one, which is what ends the loop in PlayGBtnLoop_Click. For 3 rows,
        /// starting at row 0, it returns true, true, false.
        /// </summary>
        bool play_gcode_one_step()
        {
            int row = this.dataGridView.CurrentCell.RowIndex;
            String line = "";
            if (row < dataGridView.RowCount)
            {
                // An empty cell is run as an empty string, which play_gcode_one_step_prim ignores.
                if (dataGridView.Rows[row].Cells[1].Value != null)
                {
                    line = dataGridView.Rows[row].Cells[1].Value.ToString();
                }
                // Moving the cell first means repeated Play clicks step through the program even
                // when a line has no effect.
                dataGridView.CurrentCell = dataGridView[1, Math.Min(row + 1, dataGridView.RowCount - 1)];
                play_gcode_one_step_prim(line);
                return row < dataGridView.RowCount - 1;
            }
            else
            {
                return false;
            }
        }

        // extracting two number kind from the G code
        bool extract_number_from_string(out float val, String str, int indx)
        {
            // Reads the number after the letter at indx, collecting digits, signs, '.' and ','
            // until any other character. Two copies are parsed with the current culture, one as
            // typed and one with '.' turned into ','. The smaller magnitude wins, so a decimal
            // point works whichever mark the culture reads as decimal. For 'X12.5 Y', where ',' is
            // a group separator, '12.5' gives 12.5 and '12,5' gives 125, so 12.5 is returned.
            // Returns false when no number follows the letter.
            val = 0.0f;
            // A letter in the last position has nothing after it.
            if (indx >= str.Length - 1)
            {
                return false;
            }
            float val1, val2;
            int v1, v2;
            String val_str1 = null;
            String alfa;
            String val_str2 = null;
            // Scanning starts just after the letter.
            int pnt = indx + 1;
            do
            {
                alfa = str.Substring(pnt, 1);
                if (alfa == "0" ||
                    alfa == "1" ||
                    alfa == "2" ||
                    alfa == "3" ||
                    alfa == "4" ||
                    alfa == "5" ||
                    alfa == "6" ||
                    alfa == "7" ||
                    alfa == "8" ||
                    alfa == "9" ||
                    alfa== "-" ||
                    alfa== "+"||
                    alfa =="."||
                    alfa ==",")
                {
                    val_str1 += alfa;
                    if (alfa == ".")
                    {
                        alfa = ",";
                    }
                    val_str2 += alfa;
                }
                else
                {
                    v1 = 0;
                    v2 = 0;
                    val1 = 0.0f;
                    val2 = 0.0f;
                    // The first character after the letter is not numeric, as in 'X Y5', so there
                    // is no value.
                    if (val_str1 == null)
                    {
                        return false;
                    }
                    if (float.TryParse(val_str1, out val1))
                    {
                        v1 = 1;
                    }
                    if (float.TryParse(val_str2, out val2))
                    {
                        v2 = 1;
                    }
                    if (v1 == 1 && v2 == 1)
                    {
                        // Both forms parsed; a wrong reading of the separator inflates the value,
                        // so the smaller magnitude is taken.
                        if (Math.Abs(val1) < Math.Abs(val2))
                        {
                            val = val1;
                        }
                        else
                        {
                            val = val2;
                        }
                        return true;
                    }
                    else if (v1 == 1)
                    {
                        val = val1;
                        return true;
                    }
                    else if (v2 == 1)
                    {
                        val = val2;
                        return true;
                    }
                }
                pnt++;
            } while (pnt < str.Length);
            // The number ran to the end of the line: the typed form is tried first, then the comma
            // form.
            if (val_str1 == null)
            {
                return false;
            }
            if(float.TryParse(val_str1, out val))
            {
                return true;
            }
            if (float.TryParse(val_str2, out val))
            {
                return true;
            }
            return true;
        }

        // G code Program
        void play_gcode_one_step_prim(string line)
        {
            // Interprets one G code line and updates the simulation. Lines of three characters or
            // fewer are ignored, which guarantees the three characters the dispatch reads. A line
            // starting G02, G03, 'G2 ' or 'G3 ' is drawn as an arc. Any other line, whatever its
            // word, is searched for X, Y, Z, F, S and '/' and treated as a straight move or a
            // state change.
            if (line == null || line == "")
            {
                return;
            }
            if (line.Length <= 3)
            {
                return;
            }

            int indeks;
            int n = 0;
            double angle;
            // Circle table with one point per degree from angle 0; the accumulated floating step
            // can add a point past 359, and the 365 slots leave room for it.
            float[] circle_pointx = new float[365];
            float[] circle_pointy = new float[365];
            int start_degree, end_degree;
            double start_angle, end_angle;
            // Each index first holds the letter's position, then becomes 0 when its value parsed,
            // or -1 when the letter is absent or its value unparsable.
            int index_X_s = -1;
            int index_Y_s = -1;
            int index_Z_s = -1;
            int index_F_s = -1;
            int index_S_s = -1;
            int index_I_s = -1;
            int index_J_s = -1;
            int index_P_s = -1;

            string alfa, num1, num2;

            float xval = 0.0f;
            float yval = 0.0f;
            float zval = 0.0f;
            float fval = 0.0f;
            float sval = 0.0f;

            // The first three characters decide between the arc branch and the generic branch.
            alfa = line.Substring(0, 1);
            num1 = line.Substring(1, 1);
            num2 = line.Substring(2, 1);

            // Arc commands: G02/G03, or G2/G3 followed by a space.
            if (alfa == "G" && num1 == "0" && (num2 == "2" || num2 == "3") ||
                alfa == "G" && num2 == " " && (num1 == "2" || num1 == "3"))
            {
                int point_count, degree, clockwise;
                float currx, curry, istart, jstart;
                float startx, starty, radius;
                float centerx, centery;
                double ratio;
                index_X_s = line.IndexOf("X");
                index_Y_s = line.IndexOf("Y");
                index_J_s = line.IndexOf("J");
                index_I_s = line.IndexOf("I");
                currx = 0;
                curry = 0;
                istart = 0;
                jstart = 0;
                clockwise = 0;
                // G2 sets clockwise to 1 and takes the decreasing-angle path below; G3 leaves 0
                // and takes the increasing one.
                if (num1 == "2" || num2 == "2")
                {
                    clockwise = 1;
                }
                // The arc starts at the current simulated tool position.
                startx = tool_sim_posx;
                starty = tool_sim_posy;
                if (index_X_s != -1)
                {
                    if (extract_number_from_string(out currx, line, index_X_s))
                    {
                        index_X_s = 0;
                    }
                    else
                    {
                        index_X_s = -1;
                    }
                }
                if (index_Y_s != -1)
                {
                    if (extract_number_from_string(out curry, line, index_Y_s))
                    {
                        index_Y_s = 0;
                    }
                    else
                    {
                        index_Y_s = -1;
                    }
                }
                if (index_I_s != -1)
                {
                    if (extract_number_from_string(out istart, line, index_I_s))
                    {
                        index_I_s = 0;
                    }
                    else
                    {
                        index_I_s = -1;
                    }
                }
                if (index_J_s != -1)
                {
                    if (extract_number_from_string(out jstart, line, index_J_s))
                    {
                        index_J_s = 0;
                    }
                    else
                    {
                        index_J_s = -1;
                    }
                }
                if (index_I_s == -1)
                {
                    istart = 0;
                }
                else if (inch_flag == 1)
                {
                    istart *= 25.4f;
                }
                if (index_J_s == -1)
                {
                    jstart = 0;
                }
                else if (inch_flag == 1)
                {
                    jstart *= 25.4f;
                }
                // An absent end coordinate keeps the current one, so an arc with neither X nor Y
                // is a full circle.
                if (index_X_s == -1)
                {
                    currx = tool_sim_posx;
                }
                else if (inch_flag == 1)
                {
                    currx *= 25.4f;
                }
                if (index_Y_s == -1)
                {
                    curry = tool_sim_posy;
                }
                else if (inch_flag == 1)
                {
                    curry *= 25.4f;
                }
                centerx = tool_sim_posx + istart;
                centery = tool_sim_posy + jstart;
                radius = (float)Math.Sqrt((Math.Pow(istart, 2) + Math.Pow(jstart, 2)));
                //get circle points
                angle = 0;
                // Fills the circle table counterclockwise from the +X direction, one degree per
                // point.
                indeks = 0;
                do
                {
                    circle_pointx[indeks] = (float)(radius * Math.Cos(angle) + centerx);
                    circle_pointy[indeks] = (float)(radius * Math.Sin(angle) + centery);
                    angle += Math.PI / 180;
                    indeks++;
                } while (angle < 2 * Math.PI);
                // Angle of the start point measured from the vertical through the centre: asin of
                // the horizontal distance over the radius, from 0 to pi/2. A NaN, when rounding or
                // an off-circle point pushes the ratio above 1, is treated as pi/2.
                ratio = Math.Abs(centerx - startx) / radius;
                start_angle = Math.Asin(ratio);
                if (double.IsNaN(start_angle))
                {
                    start_angle = Math.PI / 2;
                }
                // Same measure for the end point.
                ratio = Math.Abs(centerx - currx) / radius;
                end_angle = Math.Asin(ratio);
                if (double.IsNaN(end_angle))
                {
                    end_angle = Math.PI / 2;
                }
                // Maps the vertical-measured angle to a full angle from +X, by quadrant. For start
                // (10,0) and centre (0,0) the ratio is 1 and asin is pi/2, and the right-upper
                // case gives pi/2 - pi/2 = 0 degrees. An end at (0,10) gives ratio 0, hence pi/2,
                // which is 90 degrees.
                if (startx >= centerx)
                {
                    if (starty >= centery)
                    {
                        start_angle = Math.PI / 2 - start_angle;
                    }
                    else
                    {
                        start_angle = 3 * Math.PI / 2 + start_angle;
                    }
                }
                else
                {
                    if (starty >= centery)
                    {
                        start_angle = Math.PI / 2 + start_angle;
                    }
                    else
                    {
                        start_angle = 3 * Math.PI / 2 - start_angle;
                    }
                }
                if (currx >= centerx)
                {
                    if (curry >= centery)
                    {
                        end_angle = Math.PI / 2 - end_angle;
                    }
                    else
                    {
                        end_angle = 3 * Math.PI / 2 + end_angle;
                    }
                }
                else
                {
                    if (curry >= centery)
                    {
                        end_angle = Math.PI / 2 + end_angle;
                    }
                    else
                    {
                        end_angle = 3 * Math.PI / 2 - end_angle;
                    }
                }
                // Angles are floored to whole degrees to index the circle table, so arc points
                // come from the table's one-degree grid.
                start_degree = (int)Math.Floor(start_angle * 180 / Math.PI);
                end_degree = (int)Math.Floor(end_angle * 180 / Math.PI);
                // No X/Y, or an end equal to the start, means a full circle.
                if ((index_X_s == -1 && index_Y_s == -1) || (tool_sim_posx == currx && tool_sim_posy == curry))
                {
                    // Counterclockwise full-circle points: 360 entries whose first and last are
                    // the exact start point, with the middle entries taken from the table walking
                    // up from the start degree and wrapping after 359.
                    float[] options1x = new float[360];
                    float[] options1y = new float[360];
                    degree = start_degree + 1;
                    n = 0;
                    do
                    {
                        if ((n == 0) || (n == 359))
                        {
                            options1x[n] = (float)(radius * Math.Cos(start_angle) + centerx);
                            options1y[n] = (float)(radius * Math.Sin(start_angle) + centery);
                        }
                        else
                        {
                            options1x[n] = circle_pointx[degree];
                            options1y[n] = circle_pointy[degree];
                        }
                        n++;
                        degree++;
                        if (degree > 359)
                        {
                            degree = 0;
                        }
                    } while (n < 360);
                    // Clockwise counterpart, walking down from the start degree and wrapping below
                    // 0 to 359.
                    float[] options2x = new float[360];
                    float[] options2y = new float[360];
                    degree = start_degree;
                    n = 0;
                    do
                    {
                        if ((n == 0) || (n == 359))
                        {
                            options2x[n] = (float)(radius * Math.Cos(start_angle) + centerx);
                            options2y[n] = (float)(radius * Math.Sin(start_angle) + centery);
                        }
                        else
                        {
                            options2x[n] = circle_pointx[degree];
                            options2y[n] = circle_pointy[degree];
                        }
                        n++;
                        degree--;
                        if (degree < 0)
                        {
                            degree = 359;
                        }
                    } while (n < 360);
                    // Emits 359 chords at the current Z with the sticky feed and spindle flag,
                    // moving the tool along them; depth_pass keeps its default of 0.
                    if (clockwise == 0)
                    {
                        degree = 0;
                        do
                        {
                            GcodeSegment segment = new GcodeSegment();
                            segment.StartX = options1x[degree];
                            segment.StartY = options1y[degree];
                            segment.StartZ = tool_sim_posz;
                            segment.EndX = options1x[degree + 1];
                            segment.EndY = options1y[degree + 1];
                            segment.EndZ = tool_sim_posz;
                            segment.feed = gcode_feed;
                            segment.spindle = gcode_spindle;
                            objlines.Add(segment);
                            tool_sim_posx = segment.EndX;
                            tool_sim_posy = segment.EndY;
                            degree++;
                        } while (degree < options1x.Length - 1);
                    }
                    else
                    {
                        degree = 0;
                        do
                        {
                            GcodeSegment segment = new GcodeSegment();
                            segment.StartX = options2x[degree];
                            segment.StartY = options2y[degree];
                            segment.StartZ = tool_sim_posz;
                            segment.EndX = options2x[degree + 1];
                            segment.EndY = options2y[degree + 1];
                            segment.EndZ = tool_sim_posz;
                            segment.feed = gcode_feed;
                            segment.spindle = gcode_spindle;
                            objlines.Add(segment);
                            tool_sim_posx = segment.EndX;
                            tool_sim_posy = segment.EndY;
                            degree++;
                        } while (degree < options2x.Length - 1);
                    }
                    // The full circle is done, so the generic branch must not run for this line.
                    return;
                }
                else
                {
                    // Counts degree steps upward from start_degree until end_degree is reached,
                    // allowing a wrap. For start 0 and end 90 the count is 90.
                    n = 0;
                    degree = start_degree;
                    point_count = 0;
                    do
                    {
                        point_count++;
                        degree++;
                        if (degree > 360)
                        {
                            degree = 0;
                        }
                        if (start_degree > end_degree)
                        {
                            if (degree >= end_degree && degree <= start_degree)
                            {
                                n = 1;
                            }
                        }
                        else
                        {
                            if (degree >= end_degree)
                            {
                                n = 1;
                            }
                        }
                    } while (n == 0);
                    // At least two points, so one chord is produced even for an arc under one
                    // degree.
                    if (point_count == 1)
                    {
                        point_count++;
                    }
                    // Collects point_count table points upward from start_degree; for 0 to 90
                    // degrees these are the points at 0 through 89 degrees.
                    float[] option1x = new float[point_count];
                    float[] option1y = new float[point_count];
                    n = 0;
                    degree = start_degree;
                    int point = 0;
                    do
                    {
                        option1x[point] = circle_pointx[degree];
                        option1y[point] = circle_pointy[degree];
                        point++;
                        degree++;
                        if (degree > 359)
                        {
                            degree = 0;
                        }
                    } while (point < point_count);
                    // Same count going down from start_degree for the clockwise path. For start 90
                    // and end 0 it is 90, giving the points from 90 down to 1 degree.
                    degree = start_degree;
                    point_count = 0;
                    do
                    {
                        point_count++;
                        degree--;
                        if (degree < 0)
                        {
                            degree = 359;
                        }
                        if (start_degree < end_degree)
                        {
                            if (degree <= end_degree && degree >= start_degree)
                            {
                                n = 1;
                            }
                        }
                        else
                        {
                            if (degree <= end_degree)
                            {
                                n = 1;
                            }
                        }
                    } while (n == 0);
                    if (point_count == 1)
                    {
                        point_count++;
                    }
                    float[] option2x = new float[point_count];
                    float[] option2y = new float[point_count];
                    degree = start_degree;
                    point = 0;
                    do
                    {
                        option2x[point] = circle_pointx[degree];
                        option2y[point] = circle_pointy[degree];
                        point++;
                        degree--;
                        if (degree < 0)
                        {
                            degree = 359;
                        }
                    } while (point < point_count);
                    // G3 uses the upward list and G2 the downward list. Each consecutive pair
                    // becomes one chord at the current Z, and the tool follows the chord ends.
                    if (clockwise == 0)
                    {
                        degree = 0;
                        do
                        {
                            GcodeSegment segment = new GcodeSegment();
                            segment.StartX = option1x[degree];
                            segment.StartY = option1y[degree];
                            segment.StartZ = tool_sim_posz;
                            segment.EndX = option1x[degree + 1];
                            segment.EndY = option1y[degree + 1];
                            segment.EndZ = tool_sim_posz;
                            segment.feed = gcode_feed;
                            segment.spindle = gcode_spindle;
                            objlines.Add(segment);
                            tool_sim_posx = segment.EndX;
                            tool_sim_posy = segment.EndY;
                            degree++;
                        } while (degree < option1x.Length - 1);
                    }
                    else
                    {
                        degree = 0;
                        do
                        {
                            GcodeSegment segment = new GcodeSegment();
                            segment.StartX = option2x[degree];
                            segment.StartY = option2y[degree];
                            segment.StartZ = tool_sim_posz;
                            segment.EndX = option2x[degree + 1];
                            segment.EndY = option2y[degree + 1];
                            segment.EndZ = tool_sim_posz;
                            segment.feed = gcode_feed;
                            segment.spindle = gcode_spindle;
                            objlines.Add(segment);
                            tool_sim_posx = segment.EndX;
                            tool_sim_posy = segment.EndY;
                            degree++;
                        } while (degree < option2x.Length - 1);
                    }
                    return;
                }
            }

            // Generic branch: IndexOf finds only the first occurrence of each letter anywhere in
            // the line, and '/' marks a depth-per-pass value.
            index_X_s = line.IndexOf("X");
            index_Y_s = line.IndexOf("Y");
            index_Z_s = line.IndexOf("Z");
            index_F_s = line.IndexOf("F");
            index_S_s = line.IndexOf("S");
            index_P_s = line.IndexOf("/");
            
            // A parsable X, converted from inches when needed, becomes the target; otherwise the
            // tool's X is kept. Y and Z follow the same rule.
            if (index_X_s != -1)
            {
                if (extract_number_from_string(out xval, line, index_X_s))
                {
                    index_X_s = 0;
                    if (inch_flag == 1)
                    {
                        xval *= 25.4f;
                    }
                }
                else
                {
                    index_X_s = -1;
                    xval = tool_sim_posx;
                }
            }
            else
            {
                index_X_s = -1;
                xval = tool_sim_posx;
            }
            if (index_Y_s != -1)
            {
                if (extract_number_from_string(out yval, line, index_Y_s))
                {
                    index_Y_s = 0;
                    if (inch_flag == 1)
                    {
                        yval *= 25.4f;
                    }
                }
                else
                {
                    index_Y_s = -1;
                    yval = tool_sim_posy;
                }
            }
            else
            {
                index_Y_s = -1;
                yval = tool_sim_posy;
            }
            if (index_Z_s != -1)
            {
                if (extract_number_from_string(out zval, line, index_Z_s))
                {
                    index_Z_s = 0;
                    if (inch_flag == 1)
                    {
                        zval *= 25.4f;
                    }
                }
                else
                {
                    index_Z_s = -1;
                    zval = tool_sim_posz;
                }
                // depth_per_pass is read only on lines that carry Z, and falls back to 1 without a
                // usable '/' value.
                if (index_P_s != -1)
                {
                    if (!extract_number_from_string(out depth_per_pass, line, index_P_s))
                    {
                        depth_per_pass = 1;
                    }
                }
                else
                {
                    depth_per_pass = 1;
                }
            }
            else
            {
                index_Z_s = -1;
                zval = tool_sim_posz;
            }
            // An absent S keeps the last spindle value, so the spindle flag stays as an earlier
            // line set it.
            if (index_S_s != -1)
            {
                if (extract_number_from_string(out sval, line, index_S_s))
                {
                    index_S_s = 0;
                }
                else
                {
                    index_S_s = -1;
                    sval = spindle_sim;
                }
            }
            else
            {
                index_S_s = -1;
                sval = spindle_sim;
            }
            // An absent F leaves fval at 0, which refresh_labels_gcode treats as keeping the
            // current feed.
            if (index_F_s != -1)
            {
                if (extract_number_from_string(out fval, line, index_F_s))
                {
                    index_F_s = 0;
                }
                else
                {
                    index_F_s = -1;
                }
            }
            else
            {
                index_F_s = -1;
            }


            // Only lines with at least one usable parameter affect the simulation. For 'M03 S1000'
            // only S parses and the target equals the tool position, so no segment is added but
            // the spindle flag turns on.
            if (index_X_s != -1 ||
                index_Y_s != -1 ||
                index_Z_s != -1 ||
                index_S_s != -1 ||
                index_F_s != -1)
            {
                refresh_labels_gcode(xval, yval, zval, fval, sval);
                // stat_max_depth keeps the most negative Z, starting from 0; stat_max_feed keeps
                // the largest F; stat_min_feed keeps the smallest positive F, with 0 meaning
                // unset.
                if (zval <= stat_max_depth)
                {
                    stat_max_depth = zval;
                }
                if (fval >= stat_max_feed)
                {
                    stat_max_feed = fval;
                }
                if ((fval <= stat_min_feed || stat_min_feed == 0.0f) && fval > 0.0f)
                {
                    stat_min_feed = fval;
                }
            }
        }
		
		/// <summary>
		/// Shows the target position, spindle and feed, then updates the sticky feed and the
		/// spindle flag. When any axis changes, it appends one straight segment from the current
		/// tool position. It then moves the tool to the target and requests a repaint. Callers must
		/// pass the full target, with unchanged axes already filled in from the tool position.
		/// </summary>
		void refresh_labels_gcode(float xx, float yy, float zz, float ff, float ss)
        {
            gcodxlabel.Text = "X= " + xx.ToString("0.00") + " [mm]";
            gcodylabel.Text = "Y= " + yy.ToString("0.00") + " [mm]";
            gcodzlabel.Text = "Z= " + zz.ToString("0.00") + " [mm]";
            gcodslabel.Text = "S= " + ss.ToString("0.00") + " ";
            // Every call sets the spindle flag from ss, so callers pass the last S when a line has
            // none.
            gcode_spindle = ss != 0;
            // F 0 keeps the previous feed, and the label shows the feed in effect.
            if (ff != 0)
            {
                gcode_feed = ff;
            }
            gcodflabel.Text = "F= " + gcode_feed.ToString("0.00") + " [mm/s]";
            // Lines that do not move the tool, such as a feed or spindle change, add no segment.
            if (tool_sim_posx != xx || tool_sim_posy != yy || tool_sim_posz != zz)
            {
                GcodeSegment segment = new GcodeSegment();
                segment.StartX = tool_sim_posx;
                segment.EndX = xx;
                segment.StartY = tool_sim_posy;
                segment.EndY = yy;
                segment.StartZ = tool_sim_posz;
                segment.EndZ = zz;
                segment.feed = gcode_feed;
                segment.spindle = gcode_spindle;
                // The cast truncates; for example, /1.5 stores 1.
                segment.depth_pass = (int)depth_per_pass;
                objlines.Add(segment);
            }
            tool_sim_posx = xx;
            tool_sim_posy = yy;
            tool_sim_posz = zz;
            feed_sim = ff;
            spindle_sim = ss;
            // Invalidate schedules a repaint of the drawing rather than painting at once.
            GcodePlayBox.Invalidate();
        }

        // paint event
        private void GcodePlayBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Redraws everything from the fields: the plate with its grids, a fixed axis legend,
            // then every segment of objlines in the current view. The arrow cap is set again on
            // each paint.
            pen_above_detail.CustomEndCap = myArrow;
            float x1; float x3;
            float y1 = 0;
            float y2 = 0;
            float y3 = 0;
            float y4 = 0;
            float x2;
            int i = 0;
            int inside_count = 0;
            // plate corners
            x1 = 0;
            // Plate corners (X,Y) = (0,0), (0,1000), (1000,1000) and (1000,0) mm, projected with
            // the 3D formula. At 18 degrees, cos is about 0.951 and sin about 0.309, so (0,1000)
            // lands at (-951, 309) and (1000,1000) at (0, 618). The square therefore appears as a
            // diamond hanging from its origin corner.
            y1 = 0;
            x1 = (x1 + xofset) * scale;
            y1 = (y1 + yofset) * scale;
            System.Drawing.PointF corner1 = new System.Drawing.PointF(x1, y1);
            x1 = (float)(0 * Math.Cos(incl_x) - 1000 * Math.Cos(incl_x));
            y1 = (float)(0 * Math.Sin(incl_y) + 1000 * Math.Sin(incl_y));
            x1 = (x1 + xofset) * scale;
            y1 = (y1 + yofset) * scale;
            System.Drawing.PointF corner2 = new System.Drawing.PointF(x1, y1);
            x1 = (float)(1000 * Math.Cos(incl_x) - 1000 * Math.Cos(incl_x));
            y1 = (float)(1000 * Math.Sin(incl_y) + 1000 * Math.Sin(incl_y));
            x1 = (x1 + xofset) * scale;
            y1 = (y1 + yofset) * scale;
            System.Drawing.PointF corner3 = new System.Drawing.PointF(x1, y1);
            x1 = (float)(1000 * Math.Cos(incl_x) - 0 * Math.Cos(incl_x));
            y1 = (float)(1000 * Math.Sin(incl_y) + 0 * Math.Sin(incl_y));
            x1 = (x1 + xofset) * scale;
            y1 = (y1 + yofset) * scale;
            System.Drawing.PointF corner4 = new System.Drawing.PointF(x1, y1);

            System.Drawing.PointF[] curvePoints = {
                                          corner1,
                                          corner2,
                                          corner3,
                                          corner4,
                                      };
            // 3D view: fills the projected diamond and draws lines of constant Y and constant X,
            // every 5 mm in dark gray and then every 10 mm in the lighter pen over them.
            if (view3d_flag)
            {
                e.Graphics.FillPolygon(GrayBrush, curvePoints);
                i = 0;
                do
                {
                    x1 = (float)(0 * Math.Cos(incl_x) - i * Math.Cos(incl_x));
                    x1 = (x1 + xofset) * scale;
                    x3 = (float)(1000 * Math.Cos(incl_x) - i * Math.Cos(incl_x));
                    x3 = (x3 + xofset) * scale;
                    //
                    y1 = (float)(0 * Math.Sin(incl_y) + i * Math.Sin(incl_y));
                    y1 = (y1 + yofset) * scale;
                    y2 = (float)(1000 * Math.Sin(incl_y) + i * Math.Sin(incl_y));
                    y2 = (y2 + yofset) * scale;
                    e.Graphics.DrawLine(pen_darkgray, x1,
                                        y1,
                                        x3,
                                        y2);
                    //
                    x1 = (float)(i * Math.Cos(incl_x) - 0 * Math.Cos(incl_x));
                    x1 = (x1 + xofset) * scale;
                    x3 = (float)(i * Math.Cos(incl_x) - 1000 * Math.Cos(incl_x));
                    x3 = (x3 + xofset) * scale;
                    //
                    y1 = (float)(i * Math.Sin(incl_y) + 0 * Math.Sin(incl_y));
                    y1 = (y1 + yofset) * scale;
                    y2 = (float)(i * Math.Sin(incl_y) + 1000 * Math.Sin(incl_y));
                    y2 = (y2 + yofset) * scale;
                    e.Graphics.DrawLine(pen_darkgray, x1,
                                        y1,
                                        x3,
                                        y2);
                    i += 5;
                } while (i < 1000);
                i = 0;
                do
                {
                    x1 = (float)(0 * Math.Cos(incl_x) - i * Math.Cos(incl_x));
                    x1 = (x1 + xofset) * scale;
                    x3 = (float)(1000 * Math.Cos(incl_x) - i * Math.Cos(incl_x));
                    x3 = (x3 + xofset) * scale;
                    //
                    y1 = (float)(0 * Math.Sin(incl_y) + i * Math.Sin(incl_y));
                    y1 = (y1 + yofset) * scale;
                    y2 = (float)(1000 * Math.Sin(incl_y) + i * Math.Sin(incl_y));
                    y2 = (y2 + yofset) * scale;
                    e.Graphics.DrawLine(pen_white, x1,
                                        y1,
                                        x3,
                                        y2);
                    //
                    x1 = (float)(i * Math.Cos(incl_x) - 0 * Math.Cos(incl_x));
                    x1 = (x1 + xofset) * scale;
                    x3 = (float)(i * Math.Cos(incl_x) - 1000 * Math.Cos(incl_x));
                    x3 = (x3 + xofset) * scale;
                    //
                    y1 = (float)(i * Math.Sin(incl_y) + 0 * Math.Sin(incl_y));
                    y1 = (y1 + yofset) * scale;
                    y2 = (float)(i * Math.Sin(incl_y) + 1000 * Math.Sin(incl_y));
                    y2 = (y2 + yofset) * scale;
                    e.Graphics.DrawLine(pen_white, x1,
                                        y1,
                                        x3,
                                        y2);
                    i += 10;
                } while (i < 1000);
            }
            else
            {
                // 2D view: the plate is an axis-aligned 1000 mm square at the pan offset, with the
                // same 5 mm and 10 mm grids.
                x1 = 0;
                y1 = 0;
                x1 = (x1 + xofset) * scale;
                y1 = (y1 + yofset) * scale;
                x3 = 1000 * scale;
                y2 = 1000 * scale;
                e.Graphics.FillRectangle(this.GrayBrush, x1, y1, x3, y2);
                //
                x1 = 0;
                x3 = 1000;
                y3 = 0;
                y4 = 1000;
                x1 = (x1 + xofset) * scale;
                x3 = (x3 + xofset) * scale;
                y3 = (y3 + yofset) * scale;
                y4 = (y4 + yofset) * scale;
                i = 0;
                do
                {
                    x2 = (i + xofset) * scale;
                    y1 = (i + yofset) * scale;
                    e.Graphics.DrawLine(pen_darkgray, x1,
                                        y1,
                                        x3,
                                        y1);
                    e.Graphics.DrawLine(pen_darkgray, x2,
                                        y3,
                                        x2,
                                        y4);
                    i += 5;
                } while (i < 1000);
                //
                x1 = 0;
                x3 = 1000;
                y3 = 0;
                y4 = 1000;
                x1 = (x1 + xofset) * scale;
                x3 = (x3 + xofset) * scale;
                y3 = (y3 + yofset) * scale;
                y4 = (y4 + yofset) * scale;
                i = 0;
                do
                {
                    x2 = (i + xofset) * scale;
                    y1 = (i + yofset) * scale;
                    e.Graphics.DrawLine(pen_white, x1,
                                    y1,
                                    x3,
                                    y1);
                    e.Graphics.DrawLine(pen_white, x2,
                                    y3,
                                    x2,
                                    y4);
                    i += 10;
                } while (i < 1000);
            }
            // The axis legend and scale box are drawn at fixed pixel positions, unaffected by pan
            // and zoom.
            Font arialFont = new Font("Arial", 10);
            e.Graphics.DrawString("Y", arialFont,
                               Brushes.Blue, new Point(0, 38));
            e.Graphics.DrawString("X", arialFont,
                               Brushes.Blue, new Point(50, 14));
            e.Graphics.DrawString("Z", arialFont,
                               Brushes.Blue, new Point(33, 0));
            e.Graphics.DrawLine(pen_above_detail, 30, 30, 0, 60);
            e.Graphics.DrawLine(pen_above_detail, 30, 30, 60, 30);
            e.Graphics.DrawLine(pen_above_detail, 30, 30, 30, 0);
            e.Graphics.DrawRectangle(pen_above_detail,80,3,10,10);
            e.Graphics.DrawString("= 5mm", arialFont,
                               Brushes.Blue, new Point(92, 1));
            // The font is created on each paint, so it is disposed here.
            arialFont.Dispose();
            if (objlines.Count != 0)
            {
                i = 0;
                do
                {
                    // 3D: y1/y2 are the projected segment ends including Z; y3/y4 project the same
                    // X/Y with Z ignored, forming a shadow on the plate surface.
                    if (view3d_flag)
                    {
                        //3D view
                        x1 = (float)((objlines[i].StartX + tmpxofs) * Math.Cos(incl_x) - (objlines[i].StartY + tmpyofs) * Math.Cos(incl_x));
                        x2 = (float)((objlines[i].EndX + tmpxofs) * Math.Cos(incl_x) - (objlines[i].EndY + tmpyofs) * Math.Cos(incl_x));
                        y1 = (float)((objlines[i].StartX + tmpxofs) * Math.Sin(incl_y) + (objlines[i].StartY + tmpyofs) * Math.Sin(incl_y))
                            - (float)(objlines[i].StartZ * Math.Cos(incl_z));
                        y2 = (float)((objlines[i].EndX + tmpxofs) * Math.Sin(incl_y) + (objlines[i].EndY + tmpyofs) * Math.Sin(incl_y))
                            - (float)(objlines[i].EndZ * Math.Cos(incl_z));
                        y3 = (float)((objlines[i].StartX + tmpxofs) * Math.Sin(incl_y) + (objlines[i].StartY + tmpyofs) * Math.Sin(incl_y));
                        y4 = (float)((objlines[i].EndX + tmpxofs) * Math.Sin(incl_y) + (objlines[i].EndY + tmpyofs) * Math.Sin(incl_y));
                        y3 = (y3 + yofset) * scale;
                        y4 = (y4 + yofset) * scale;
                        //
                        x1 = (x1 + xofset) * scale;
                        y1 = (y1 + yofset) * scale;
                        x2 = (x2 + xofset) * scale;
                        y2 = (y2 + yofset) * scale;
                    }
                    else
                    {
                        // 2D: a plain top view with the preview offset, pan offset and scale; Z is
                        // not shown.
                        x1 = (objlines[i].StartX + tmpxofs + xofset) * scale;
                        x2 = (objlines[i].EndX + tmpxofs + xofset) * scale;
                        y1 = (objlines[i].StartY + tmpyofs + yofset) * scale;
                        y2 = (objlines[i].EndY + tmpyofs + yofset) * scale;
                    }
                    // A segment counts as cutting only when its higher end is below Z 0, which
                    // means both ends are. A plunge from Z0 to Z-2 has StartZ 0 as its higher end,
                    // so it is drawn as an above move.
                    int inside_detail = 0;
                    if (objlines[i].EndZ > objlines[i].StartZ)
                    {
                        if (objlines[i].EndZ < 0)
                        {
                            inside_detail = 1;
                        }
                    }
                    else
                    {
                        if (objlines[i].StartZ < 0)
                        {
                            inside_detail = 1;
                        }
                    }
                    // Cutting segments are drawn red. In 3D their shadow is drawn too, with arrows
                    // when direction view is on: the first cutting segment in black, later ones in
                    // red.
                    if (inside_detail == 1)
                    {
                        inside_count++;
                        e.Graphics.DrawLine(pen_inside_detail, x1, y1, x2, y2);
                        if (view3d_flag)
                        {
                            if (view_tool_dir_flag)
                            {
                                if (inside_count < 2)
                                {
                                    e.Graphics.DrawLine(pen_inside_detail2, x1, y3, x2, y4);
                                }
                                else
                                {
                                    e.Graphics.DrawLine(pen_inside_detail1, x1, y3, x2, y4);
                                }
                            }
                            else
                            {
                                e.Graphics.DrawLine(pen_inside_detail, x1, y3, x2, y4);
                            }
                        }
                    }
                    else
                    {
                        // Non-cutting moves are drawn as blue arrows, or hidden when the
                        // above-part toggle is off.
                        if (view_tool_dir_flag_upon)
                        {
                            e.Graphics.DrawLine(pen_above_detail, x1, y1, x2, y2);
                        }
                    }
                    i++;
                } while (i < objlines.Count);
            }
        }


        private void View3DBtn_Click(object sender, System.EventArgs e)
        {
            // Toggles the projection and refits the pan offset, because 3D and 2D fitting set
            // different offsets.
            if (view3d_flag == false)
            {
                view3d_flag = true;
            }
            else
            {
                view3d_flag = false;
            }
            fit_object_in_draw();
            this.GcodePlayBox.Invalidate();
        }

        // fitting in draw
        void fit_object_in_draw()
        {
            // Chooses a pan offset from the XY bounding box of objlines. The box starts at segment
            // index 2, so segments 0 and 1 are left out, and with two or fewer segments nothing
            // changes. In 3D the offset is the absolute projected position of (minx, maxy) for x
            // and of (minx, miny) for y, truncated to whole millimetres; in 2D both offsets become
            // 0. With minx 0 and maxy 100 at 18 degrees, x is -95.1 and xofset becomes 95.
            float minx = 0.0f;
            float maxx = 0.0f;
            float miny = 0.0f;
            float maxy = 0.0f;
            if (objlines.Count > 2)
            {
                int index = 2;
                do
                {
                    // The first counted segment seeds the box, with its two ends ordered per axis.
                    if (index == 2)
                    {
                        if(objlines[index].StartX > objlines[index].EndX)
                        {
                            minx = objlines[index].EndX;
                            maxx = objlines[index].StartX;
                        }
                        else
                        {
                            minx = objlines[index].StartX;
                            maxx = objlines[index].EndX;
                        }
                        if (objlines[index].StartY > objlines[index].EndY)
                        {
                            miny = objlines[index].EndY;
                            maxy = objlines[index].StartY;
                        }
                        else
                        {
                            miny = objlines[index].StartY;
                            maxy = objlines[index].EndY;
                        }
                    }
                    else
                    {
                        // Later segments widen the box to include both of their ends.
                        if (objlines[index].StartX < minx)
                        {
                            minx = objlines[index].StartX;
                        }
                        if (objlines[index].EndX < minx)
                        {
                            minx = objlines[index].EndX;
                        }
                        if (objlines[index].StartX > maxx)
                        {
                            maxx = objlines[index].StartX;
                        }
                        if (objlines[index].EndX > maxx)
                        {
                            maxx = objlines[index].EndX;
                        }
                        if (objlines[index].StartY < miny)
                        {
                            miny = objlines[index].StartY;
                        }
                        if (objlines[index].EndY < miny)
                        {
                            miny = objlines[index].EndY;
                        }
                        if (objlines[index].StartY > maxy)
                        {
                            maxy = objlines[index].StartY;
                        }
                        if (objlines[index].EndY > maxy)
                        {
                            maxy = objlines[index].EndY;
                        }
                    }
                    index++;
                } while (index < objlines.Count);
                if (view3d_flag)
                {
                    float xfloat = (float)(minx * Math.Cos(incl_x) - maxy * Math.Cos(incl_x));
                    float yfloat = (float)(minx * Math.Sin(incl_y) + miny * Math.Sin(incl_y));
                    xofset = (int)Math.Abs(xfloat);
                    yofset = (int)Math.Abs(yfloat);
                }
                else
                {
                    xofset = 0.0f;
                    yofset = 0.0f;
                }
            }
        }

        // One straight move of the tool
        public class GcodeSegment
        {
            /// <summary>
            /// End points in millimetres, in simulator coordinates before the preview offset;
            /// import fills them from step counts divided by Steps.
            /// </summary>
            public float StartX;
            public float StartY;
            public float EndX;
            public float EndY;
            public float StartZ;
            public float EndZ;
            /// <summary>
            /// Feed in effect for the move (the last nonzero F), which export uses for the step
            /// delay.
            /// </summary>
            public float feed;
            /// <summary>
            /// Spindle state during the move; export writes it as bit 0x08.
            /// </summary>
            public bool spindle;
            /// <summary>
            /// Truncated depth_per_pass for straight moves; arcs leave it at 0.
            /// </summary>
            public int depth_pass;
        }

        private void GcodePlayBox_MouseEnter(object sender, System.EventArgs e)
        {
            // Taking focus lets the picture box receive mouse wheel events for zooming.
            GcodePlayBox.Focus();
            show_tip_flag = true;
        }

        private void GcodePlayBox_MouseLeave(object sender, System.EventArgs e)
        {
            show_tip_flag = false;
        }

        private void GcodePlayBox_MouseMove(object sender, MouseEventArgs e)
        {
            GcodePlayBox.Focus();
            // Hand cursor while the right button pans.
            if (e.Button == MouseButtons.Right)
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
            }
            // Right drag sets offset = (cursor - anchor) / scale, truncated to whole millimetres.
            // Without the button, the anchor follows the cursor. At scale 2 with xofset 10 and the
            // cursor at 100 the anchor is 80, so dragging to 120 gives xofset (120-80)/2 = 20.
            if (e.Button == MouseButtons.Right)
            {
                xofset = (int)((e.X - xofsetbegin) / scale);
                yofset = (int)((e.Y - yofsetbegin) / scale);
            }
            else
            {
                xofsetbegin = e.X - (int)(xofset * scale);
                yofsetbegin = e.Y - (int)(yofset * scale);
            }
            xmouse_rem = e.X / scale - xofset;
            ymouse_rem = e.Y / scale - yofset;
            // The cursor's plate coordinate is worked out only for the 2D view, and the preview
            // offset is not subtracted.
            if (!view3d_flag)
            {
                xcp = e.X / scale - xofset;
                ycp = e.Y / scale - yofset;
                xxcp = e.X;
                yycp = e.Y;
            }
            // Repaints on every move, so the drawing follows panning.
            GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Zooms about the cursor: the plate point under the cursor is computed before and after
        /// the scale change, and the offset is shifted by the difference. At scale 1, offset 0 and
        /// cursor x 200, the point is 200. Zooming to 2 gives 100, so xofset becomes -100, and (200
        /// - 100) * 2 = 200 keeps the point under the cursor.
        /// </summary>
        private void GcodePlayBox_MouseWheel(object sender, MouseEventArgs e)
        {
            int delta;
            //  reset center up
            float cordx = (e.X - xofset * scale) / scale;
            float cordy = (e.Y - yofset * scale) / scale;
            //
            delta = e.Delta;
            // A negative wheel delta zooms in: up by one from 1 to 49, then 50 jumps to 100 and
            // 101 to 200, the maximum.
            if (delta < 0)
            {
                if (scale < 200)
                {
                    scale++;
                    if (scale == 50)
                    {
                        scale = 100;
                    }
                    if (scale == 101)
                    {
                        scale = 200;
                    }
                }
            }
            else
            {
                // Zooming out: 200 drops to 199; 199 is sent to 100 and decremented to 99; 99 is
                // sent to 50 and decremented to 49; then it drops by one down to the minimum of 1.
                // The sequence is therefore 200, 199, 99, 49, 48, and so on.
                if (scale == 199)
                {
                    scale = 100;
                }
                if (scale == 99)
                {
                    scale = 50;
                }
                if (scale > 1)
                {
                    scale--;
                }
            }
            //  reset center down
            float cordx1 = (e.X - xofset * scale) / scale;
            float cordy1 = (e.Y - yofset * scale) / scale;
            // Shifts the offset so the plate point under the cursor stays put.
            xofset = xofset + cordx1 - cordx;
            yofset = yofset + cordy1 - cordy;
            //
            this.GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Zooms in by the same steps as the wheel but without recentring, so the view scales about
        /// the box's top-left corner.
        /// </summary>
        private void ZoomP_Click(object sender, System.EventArgs e)
        {
            if (scale < 200)
            {
                scale++;
                if (scale == 50)
                {
                    scale = 100;
                }
                if (scale == 101)
                {
                    scale = 200;
                }
            }
            this.GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Zooms out by the wheel's steps, also about the top-left corner.
        /// </summary>
        private void ZoomM_Click(object sender, System.EventArgs e)
        {
            if (scale == 199)
            {
                scale = 100;
            }
            if (scale == 99)
            {
                scale = 50;
            }
            if (scale > 1)
            {
                scale--;
            }
            this.GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Resets pan, drag anchor and zoom, then refits.
        /// </summary>
        private void ZoomN_Click(object sender, System.EventArgs e)
        {
            xofset = 0;
            yofset = 0;
            xofsetbegin = 0;
            yofsetbegin = 0;
            scale = 1.0f;
            fit_object_in_draw();
            this.GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Toggles the direction arrows drawn on the shadows of cutting moves in 3D.
        /// </summary>
        private void viewtooldirbtn_Click(object sender, System.EventArgs e)
        {
            if (view_tool_dir_flag == true)
            {
                view_tool_dir_flag = false;
            }
            else
            {
                view_tool_dir_flag = true;
            }
            this.GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Toggles drawing of moves that are not below Z 0.
        /// </summary>
        private void ViewToolUpon_Click(object sender, System.EventArgs e)
        {
            if (view_tool_dir_flag_upon == true)
            {
                view_tool_dir_flag_upon = false;
            }
            else
            {
                view_tool_dir_flag_upon = true;
            }
            this.GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Replays the whole program from row 0. It first clears the segments and tool position so
        /// the moves start at the origin, then runs every row through play_gcode_one_step until the
        /// last row reports, then fits and repaints. The sticky feed, spindle flag and statistics
        /// are not reset by clear_draw_pole and carry into the replay.
        /// </summary>
        private void PlayGBtnLoop_Click(object sender, System.EventArgs e)
        {
            dataGridView.CurrentCell = dataGridView[1, 0];
            clear_draw_pole();
            bool wynik;
            do
            {
                wynik = play_gcode_one_step();
            }
            while (wynik);
            fit_object_in_draw();
            this.GcodePlayBox.Invalidate();
        }

        /// <summary>
        /// Rewinds to row 0 and discards the simulation without running anything.
        /// </summary>
        private void StopGBtn_Click(object sender, System.EventArgs e)
        {
            dataGridView.CurrentCell = dataGridView[1, 0];
            clear_draw_pole();
            this.GcodePlayBox.Invalidate();
        }

        // clear draw_pole
        private void clear_draw_pole()
        {
            // Resets the simulated tool to the origin, feed_sim and spindle_sim, pan and zoom, and
            // removes all segments; the grid text is untouched.
            tool_sim_posx = 0.0f;
            tool_sim_posy = 0.0f;
            tool_sim_posz = 0.0f;
            feed_sim = 0.0f;
            spindle_sim = 0.0f;
            xofset = 0;
            yofset = 0;
            scale = 1.0f;
            objlines.Clear();
        }

        // Status
        private void StatusBtn_Click(object sender, System.EventArgs e)
        {
            // Opens the status dialog modally.
            Form okno = new status();
            okno.ShowDialog();
        }

        // Setting
        private void SetBtn_Click(object sender, System.EventArgs e)
        {
            // formresult is cleared before the modal settings dialog opens, so only a value set
            // while it was open selects a rewrite below.
            formresult = 0;
            Form okno = new setting();
            okno.ShowDialog();
            // Result 2: every F followed by a parsable number is replaced by set_max_feed, row by
            // row, and the new text is written back to the grid.
            if (formresult == 2)
            {
                dataGridView.CurrentCell = dataGridView[1, 0];
                int row = this.dataGridView.CurrentCell.RowIndex;
                String line;
                do
                {
                    line = Convert.ToString(dataGridView.Rows[row].Cells[1].Value);
                    // Empty cells contain no F and are skipped.
                    if (line != " " && line != null)
                    {
                        int indx_f = line.IndexOf("F");
                        float val;
                        if (indx_f != -1)
                        {
                            if(extract_number_from_string(out val, line, indx_f))
                            {
                                replace_number_string(out line, line, indx_f, set_max_feed);
                                dataGridView.Rows[row].Cells[1].Value = line;
                            }
                        }
                    }
                    row++;
                } while (row < dataGridView.RowCount);
            }
            // Result 1 splits the program into depth passes. The grid text, headed by a '(Pass 1)'
            // comment line, is copied once per pass, and in pass k every Z deeper than -k times
            // set_max_depth is raised to that depth. The grid is then rebuilt from all passes, and
            // each line is simulated as it is added.
            if (formresult == 1)
            {
                int i;
                List<String[]> lista = new List<String[]>();
                string line = "";
                String[] temp_dane = new String[dataGridView.RowCount + 1];
                temp_dane[0] = "(Pass 1)";
                dataGridView.CurrentCell = dataGridView[1, 0];
                int index = this.dataGridView.CurrentCell.RowIndex;
                float val;
                float min_z = 0;
                int indx_z;
                // Collects the rows and the deepest Z, starting from 0, so a program with no
                // negative Z gives min_z 0.
                do
                {
                    dataGridView.CurrentCell = dataGridView[1, index];
                    line = Convert.ToString(dataGridView.Rows[index].Cells[1].Value);
                    temp_dane[index + 1] = line;
                    indx_z = line.IndexOf("Z");
                    if (indx_z != -1)
                    {
                        if(extract_number_from_string(out val, line, indx_z))
                        {
                            if (val < min_z)
                            {
                                min_z = val;
                            }
                        }
                    }
                    index++;
                } while (index < dataGridView.RowCount);
                lista.Add(temp_dane);
                float depth = set_max_depth;
                // The pass count is the depth ratio rounded away from zero. min_z -5 with depth 2
                // gives -2.5, which truncates to -2 and gets one added after taking the magnitude,
                // so 3 passes; min_z -4 gives exactly 2.
                float how_many_pass_float = min_z / depth;
                int how_many_pass = (int)how_many_pass_float;
                if(Math.Abs(how_many_pass_float - how_many_pass) != 0)
                {
                    how_many_pass = Math.Abs(how_many_pass);
                    how_many_pass++;
                }
                how_many_pass = Math.Abs(how_many_pass);
                // Passes 2 and up are copies of pass 1, each with its own header line.
                if (how_many_pass > 1)
                {
                    index = 0;
                    String[] tempp;
                    do
                    {
                        tempp = new String[dataGridView.RowCount + 1];
                        Array.Copy(temp_dane, tempp, dataGridView.RowCount + 1);
                        tempp[0] = "(Pass " + (index + 2) + ")";
                        lista.Add(tempp);
                        index++;
                    }
                    while (index < how_many_pass - 1);
                }

                // Pass k, counting from 1, uses the limit -depth * k. With depth 2 and a line Z-5,
                // pass 1 writes Z-2, pass 2 writes Z-4, and pass 3 leaves Z-5 because it is not
                // below -6.
                float zadres = -depth;
                index = 0;
                do
                {
                    depth = zadres * (index + 1);
                    i = 0;
                    do
                    {
                        line = lista[index][i];
                        if (line != " " && line != null)
                        {
                            indx_z = line.IndexOf("Z");
                            if (indx_z != -1)
                            {
                                if (extract_number_from_string(out val, line, indx_z))
                                {
                                    if (val < depth)
                                    {
                                        replace_number_string(out lista[index][i], lista[index][i], indx_z, depth);
                                    }
                                }
                            }
                        }
                        i++;
                    } while (i < lista[index].Length);
                    index++;
                } while (index < lista.Count);
                // The grid is rebuilt from all passes with fresh N labels, and each line is played
                // into the simulation as it is added; the simulation is not cleared first.
                dataGridView.Rows.Clear();
                index = 0;
                int cyc = 0;
                do
                {
                    i = 0;
                    do
                    {
                        line = lista[index][i];
                        play_gcode_one_step_prim(line);
                        dataGridView.Rows.Add();
                        dataGridView.Rows[cyc].Cells[0].Value = "N" + (cyc + 1).ToString();
                        dataGridView.Rows[cyc].Cells[1].Value = line;
                        cyc++;
                        i++;
                    } while (i < lista[index].Length);
                    index++;
                } while (index < lista.Count);
            }
        }

        /// <summary>
        /// Replaces the number after the letter at indx with val, formatted in the current culture
        /// and followed by one space. For 'G01 X12.5 Y3' with X at position 4, the five characters
        /// '12.5 ' are removed, and val 15 gives 'G01 X15 Y3'. For 'X12Y3' only '12' is removed,
        /// giving 'X15 Y3'.
        /// </summary>
        void replace_number_string(out String result, String line, int indx, float val)
        {
            indx = indx + 1;
            int cyc = indx;
            int out_num = 1;
            while (cyc < line.Length - 1)
            {
                out_num++;
                // The count starts at 1 and grows with each numeric character, so it covers the
                // run plus one more character. That character stays in the removal when it is a
                // space and is dropped from it otherwise; a number ending the line is covered by
                // the starting 1.
                if ("0123456789-+.,".IndexOf(line.Substring(cyc, 1)) == -1)
                {
                    out_num--;
                    if (line.Substring(cyc, 1) != " ")
                    {
                        out_num--;
                    }
                    cyc = line.Length;
                }
                cyc++;
            }
            line = line.Remove(indx, out_num);
            String val_str = val.ToString();
            line = line.Insert(indx, val_str + " ");
            result = line;
        }

        // Clear All Data
        private void delallbtn_Click(object sender, System.EventArgs e)
        {
            // Clears the grid, statistics and simulation, then repaints the empty plate.
            clear_data_grid();
            objlines.Clear();
            this.GcodePlayBox.Invalidate();
        }

        // export as drive file
        private void exportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Exports objlines as a drive file; the return value is not used.
            save_drive_file();
        }

        // save as
        private void saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Save As picks a new path and saves the grid text there.
            SaveFileDialog file = new SaveFileDialog();
            if (file.ShowDialog() == DialogResult.OK && file.FileName != null)
            {
                fName = file.FileName;
                Save_Gcode_File();
            }
        }

        // save drive file
        int save_drive_file()
        {
            // Writes one 21-byte record per segment and returns 1, or returns 0 when there are no
            // segments or the dialog is cancelled. A record holds five zero bytes, the command
            // byte, the move byte, a two-byte big-endian delay, then four-byte big-endian step
            // counts for X, Y and Z.
            if (objlines.Count == 0)
            {
                return 0;
            }
            SaveFileDialog file = new SaveFileDialog();
            if (file.ShowDialog() == DialogResult.OK)
            {
                if (file.FileName != null)
                {
                    fName = file.FileName;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
            BinaryWriter fileOut;
            // An existing file is deleted and recreated, so the output holds only the new records.
            if (!File.Exists(fName))
            {
                fileOut = new BinaryWriter(File.Open(fName, FileMode.CreateNew, FileAccess.Write));
            }
            else
            {
                File.Delete(fName);
                fileOut = new BinaryWriter(File.Open(fName, FileMode.CreateNew, FileAccess.Write));
            }
            // cmdbyte persists across records, so an axis that does not move keeps the direction
            // bit of its last move.
            int cmdbyte = 0;
            int how_many_pasa = 0;
            float temp;
            int move_val;
            int dlug_valx = 0;
            int dlug_valy = 0;
            int dlug_valz = 0;
            int cyc = 0;
            move_val = 0;
            float temp_float;
            do
            {
                move_val = 0;
                // Z: bit 0x04 is set for upward moves and cleared for downward ones.
                temp = objlines[cyc].EndZ - objlines[cyc].StartZ;
                dlug_valz = 0;
                if (temp != 0)
                {
                    if (objlines[cyc].EndZ < 0)
                    {
                        how_many_pasa++;
                    }
                    if (temp < 0)
                    {
                        temp = -temp;
                        cmdbyte = cmdbyte & 0xfb;
                    }
                    else
                    {
                        cmdbyte = cmdbyte | 0x04;
                    }
                    // Each end is converted to whole steps separately before subtracting, so
                    // truncation does not add up along a path. With 200 steps/mm, a move from
                    // 0.004 to 0.012 mm gives 0 and 2 steps, a move of 2.
                    temp = objlines[cyc].StartZ;
                    temp_float = objlines[cyc].EndZ;
                    temp = (int)(temp * Steps);
                    temp_float = (int)(temp_float * Steps);
                    temp = temp_float - temp;
                    dlug_valz = (int)Math.Abs(temp);
                    // Move byte is 0x03 when Z moves; an X or Y step count below overrides it with
                    // 0x02, and a segment that moves nothing keeps 0.
                    move_val = 0x03;
                }

                // X: bit 0x01 is set for positive moves and cleared for negative ones.
                temp = objlines[cyc].EndX - objlines[cyc].StartX;
                dlug_valx = 0;
                if (temp != 0)
                {
                    if (temp > 0)
                    {
                        cmdbyte = cmdbyte | 0x01;
                    }
                    else
                    {
                        temp = -temp;
                        cmdbyte = cmdbyte & 0xfe;
                    }
                    temp = objlines[cyc].StartX;
                    temp_float = objlines[cyc].EndX;
                    temp = (int)(temp * Steps);
                    temp_float = (int)(temp_float * Steps);
                    temp = temp_float - temp;
                    dlug_valx = (int)Math.Abs(temp);
                    if (dlug_valx != 0)
                    {
                        move_val = 0x02;
                    }
                }

                // Y: bit 0x02 follows the same rule.
                temp = objlines[cyc].EndY - objlines[cyc].StartY;
                dlug_valy = 0;
                if (temp != 0)
                {
                    if (temp > 0)
                    {
                        cmdbyte = cmdbyte | 0x02;
                    }
                    else
                    {
                        temp = -temp;
                        cmdbyte = cmdbyte & 0xfd;
                    }
                    temp = objlines[cyc].StartY;
                    temp_float = objlines[cyc].EndY;
                    temp = (int)(temp * Steps);
                    temp_float = (int)(temp_float * Steps);
                    temp = temp_float - temp;
                    dlug_valy = (int)Math.Abs(temp);
                    if (dlug_valy != 0)
                    {
                        move_val = 0x02;
                    }
                }
                // Bit 0x08 carries the segment's spindle flag.
                if (objlines[cyc].spindle == false)
                {
                    cmdbyte = cmdbyte & 0xf7;
                }
                else
                {
                    cmdbyte = cmdbyte | 0x08;
                }
                temp_float = objlines[cyc].feed;
                // Delay = (1000000 - F*Steps*Tpulse) / (F*Steps), capped at 0xFFFF. With F 10,
                // Steps 200 and Tpulse 1 this is 998000 / 2000 = 499. A feed of 0 divides to
                // infinity and is capped.
                temp = Math.Min((1000000.0f - temp_float * Steps * Tpulse) / (temp_float * Steps), 0xFFFF);
                fileOut.Write((byte)0);
                fileOut.Write((byte)0);
                fileOut.Write((byte)0);
                fileOut.Write((byte)0);
                fileOut.Write((byte)0);
                fileOut.Write((byte)(cmdbyte));
                fileOut.Write((byte)move_val);
                // Delay is written high byte first, then low byte, after truncating to int.
                fileOut.Write((byte)((int)temp >> (1 * 8)));
                fileOut.Write((byte)((int)temp));
                // Step counts are magnitudes, written most significant byte first.
                fileOut.Write((byte)(dlug_valx >> 3 * 8));
                fileOut.Write((byte)(dlug_valx >> 2 * 8));
                fileOut.Write((byte)(dlug_valx >> 1 * 8));
                fileOut.Write((byte)(dlug_valx));
                fileOut.Write((byte)(dlug_valy >> 3 * 8));
                fileOut.Write((byte)(dlug_valy >> 2 * 8));
                fileOut.Write((byte)(dlug_valy >> 1 * 8));
                fileOut.Write((byte)(dlug_valy));
                fileOut.Write((byte)(dlug_valz >> 3 * 8));
                fileOut.Write((byte)(dlug_valz >> 2 * 8));
                fileOut.Write((byte)(dlug_valz >> 1 * 8));
                fileOut.Write((byte)(dlug_valz));
                cyc++;
            } while (cyc < objlines.Count);
            // Close flushes and releases the file.
            fileOut.Close();
            return 1;
        }

        // import from file
        private void importToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Reads a drive file back into segments and grid text. Each full record becomes one
            // segment: the delay and step counts are rebuilt big-endian from the byte positions
            // export writes, and bits 0x01, 0x02 and 0x04 give their signs. Positions accumulate
            // from the origin in steps and are divided by Steps into millimetres. A file ending
            // with an incomplete record clears everything and shows a warning.
            BinaryReader fileIn;
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = @"DRIVE FILES|*";
            if (file.ShowDialog() == DialogResult.OK && file.FileName != null)
            {
                fName = file.FileName;
                fileIn = new BinaryReader(File.Open(fName, FileMode.Open, FileAccess.Read));
                // Clearing leaves one empty row, which receives the first record's text.
                objlines.Clear();
                clear_data_grid();
                int cmdbyte, delay, steps_x, steps_y;
                int pos_x = 0;
                int pos_y = 0;
                int pos_z = 0;
                int quit;
                float last_x = 0.0f;
                float last_y = 0.0f;
                float last_z = 0.0f;
                float last_delay = 0.0f;
                import_file_bytes = new int[21];
                int started = 0;
                do
                {
                    quit = read_one_record(fileIn);
                    if (quit == 1)
                    {
                        // Bytes 0 to 4 and the move byte at 6 are not used.
                        cmdbyte = import_file_bytes[5];
                        delay = import_file_bytes[7];
                        delay <<= 8;
                        delay += import_file_bytes[8];
                        steps_x = import_file_bytes[9];
                        steps_x <<= 8;
                        steps_x += import_file_bytes[10];
                        steps_x <<= 8;
                        steps_x += import_file_bytes[11];
                        steps_x <<= 8;
                        steps_x += import_file_bytes[12];
                        steps_y = import_file_bytes[13];
                        steps_y <<= 8;
                        steps_y += import_file_bytes[14];
                        steps_y <<= 8;
                        steps_y += import_file_bytes[15];
                        steps_y <<= 8;
                        steps_y += import_file_bytes[16];
                        int steps_z = import_file_bytes[17];
                        steps_z <<= 8;
                        steps_z += import_file_bytes[18];
                        steps_z <<= 8;
                        steps_z += import_file_bytes[19];
                        steps_z <<= 8;
                        steps_z += import_file_bytes[20];
                        if ((cmdbyte & 1) == 0) // to be sign minus
                        {
                            steps_x = -steps_x;
                        }
                        if ((cmdbyte & 2) == 0) // to be sign minus
                        {
                            steps_y = -steps_y;
                        }
                        if ((cmdbyte & 4) == 0) // to be sign minus
                        {
                            steps_z = -steps_z;
                        }
                        GcodeSegment data_line = new GcodeSegment();
                        // The first record starts at the origin; later records start at the
                        // running position and add their signed steps.
                        if (started == 0)
                        {
                            data_line.StartX = 0;
                            data_line.StartY = 0;
                            data_line.StartZ = 0;
                            data_line.EndX = steps_x;
                            data_line.EndY = steps_y;
                            data_line.EndZ = steps_z;
                            pos_x = steps_x;
                            pos_y = steps_y;
                            pos_z = steps_z;
                        }
                        else
                        {
                            data_line.StartX = pos_x;
                            data_line.StartY = pos_y;
                            data_line.StartZ = pos_z;
                            pos_x = pos_x + steps_x;
                            pos_y = pos_y + steps_y;
                            pos_z = pos_z + steps_z;
                            data_line.EndX = pos_x;
                            data_line.EndY = pos_y;
                            data_line.EndZ = pos_z;
                        }
                        // Steps is an int but the fields are float, so the division into
                        // millimetres keeps fractions.
                        data_line.StartX = data_line.StartX / Steps;
                        data_line.StartY = data_line.StartY / Steps;
                        data_line.StartZ = data_line.StartZ / Steps;
                        data_line.EndX = data_line.EndX / Steps;
                        data_line.EndY = data_line.EndY / Steps;
                        data_line.EndZ = data_line.EndZ / Steps;
                        objlines.Add(data_line);
                        // Each record after the first gets its own row.
                        if (started != 0)
                        {
                            dataGridView.Rows.Add();
                        }
                        // Only coordinates that differ from the previous record are written, as
                        // 'G01 ' followed by X, Y and Z in mm, so a record that changes nothing
                        // leaves its row empty. The running values start at 0, so a first X of 0
                        // is not written.
                        if (last_x != data_line.EndX)
                        {
                            last_x = data_line.EndX;
                            if (dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value == null)
                            {
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = "G01 ";
                            }
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value + "X" + last_x + " ";
                        }
                        if (last_y != data_line.EndY)
                        {
                            last_y = data_line.EndY;
                            if (dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value == null)
                            {
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = "G01 ";
                            }
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value + "Y" + last_y + " ";
                        }
                        if (last_z != data_line.EndZ)
                        {
                            last_z = data_line.EndZ;
                            if (dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value == null)
                            {
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = "G01 ";
                            }
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value + "Z" + last_z + " ";
                        }
                        // F is written with the raw delay value read from the record, not
                        // converted back to a feed, and the spindle bit is not restored.
                        if (last_delay != delay)
                        {
                            last_delay = delay;
                            if (dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value == null)
                            {
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = "G01 ";
                            }
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value = dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Value + "F" + last_delay + " ";
                        }
                        // The row label is the current row count.
                        dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[0].Value = "N" + (dataGridView.Rows.Count);
                        started = 1;
                    }
                }
                while (quit == 1);
                fileIn.Close();
                // quit 2 is a clean end; 3 means a partial record, so the half-imported data is
                // discarded.
                if (quit > 2)
                {
                    objlines.Clear();
                    clear_data_grid();
                    MessageBox.Show("File Corrupted", "Attention",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                this.GcodePlayBox.Invalidate();
            }
        }

        // read one record from import file
        int read_one_record(BinaryReader fileRead)
        {
            // Fills import_file_bytes from the stream. It returns 1 for a full 21-byte record, 2
            // when the stream was already at its end, and 3 when the stream ended mid-record. A
            // 50-byte file gives 1, 1, then 3 after 8 bytes.
            int count = 0;
            while (fileRead.BaseStream.Position < fileRead.BaseStream.Length)
            {
                import_file_bytes[count] = fileRead.ReadByte();
                count++;
                if (count == import_file_bytes.Length)
                {
                    return 1;
                }
            }
            if (count == 0)
            {
                return 2;
            }
            return 3;
        }

        // timer
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Runs every 20 ms. It shows the cursor's plate coordinates beside the cursor in the
            // 2D view, hides the tooltip in 3D or when the mouse is outside the drawing, and
            // rewrites the window title; a null fName adds nothing after the separator.
            if (show_tip_flag)
            {
                if (view3d_flag == false)
                {
                    tip.Show("X " + xcp.ToString("N2") + " Y " + ycp.ToString("N2"), GcodePlayBox, xxcp + 10, yycp + 10);
                }
                else
                {
                    tip.Hide(GcodePlayBox);
                }
            }
            else
            {
                tip.Hide(GcodePlayBox);
            }
            this.Text = PROGRAM_NAME + "  |  " + fName;
        }

        // search for a string in G code	
        private void SearchBtn_Click(object sender, EventArgs e)
        {
            // Searches forward from the row after the current one for the text, case-sensitively,
            // and selects the first matching row; it does not wrap to the top.
            search_string = searchBox.Text;
            if (search_string == "" || search_string == null)
            {
                return;
            }
            String line;
            int row = this.dataGridView.CurrentCell.RowIndex;
            row++;
            // Already on the last row, so nothing is left to search.
            if (row >= dataGridView.RowCount)
            {
                MessageBox.Show("Reached End of File", "Attention",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            do
            {
                line = Convert.ToString(dataGridView.Rows[row].Cells[1].Value);
                if (line != "" && line != null)
                {
                    if (line.IndexOf(search_string) != -1)
                    {
                        dataGridView.CurrentCell = dataGridView[1, row];
                        return;
                    }
                }
                row++;
            }
            while (row < dataGridView.RowCount);
            MessageBox.Show("String not Found to the End of File", "Attention",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        // set X Y offset
        private void SetXYOfsBtn_Click(object sender, EventArgs e)
        {
            // Unparsable text leaves an offset at 0, and the boxes are rewritten with the parsed
            // values. These offsets only shift the drawing.
            float.TryParse(xofsBox.Text, out tmpxofs);
            float.TryParse(yofsBox.Text, out tmpyofs);
            xofsBox.Text = tmpxofs.ToString();
            yofsBox.Text = tmpyofs.ToString();
            GcodePlayBox.Invalidate();
        }

        // Save Gcode File
        private void SaveFileBtn_Click(object sender, EventArgs e)
        {
            // Saves only when a path is known; a new unsaved program needs Save As.
            if (fName != "" && fName != null)
            {
                Save_Gcode_File();
            }
        }

        // Save G code file
        void Save_Gcode_File()
        {
            // Deletes any existing file and writes each grid row's text followed by CRLF, so an
            // empty cell becomes an empty line. fName must already hold a path.
            StreamWriter fileOut;
            if (!File.Exists(fName))
            {
                fileOut = new StreamWriter(File.Open(fName, FileMode.CreateNew, FileAccess.Write));
            }
            else
            {
                File.Delete(fName);
                fileOut = new StreamWriter(File.Open(fName, FileMode.CreateNew, FileAccess.Write));
            }
            int cyc = 0;
            String line;
            do
            {
                line = Convert.ToString(dataGridView.Rows[cyc].Cells[1].Value);
                fileOut.Write(line);
                fileOut.Write("\r\n");
                cyc++;
            } while (cyc < dataGridView.RowCount);
            fileOut.Close();
        }

        // Apply offseto to whole file
        private void ApplyOfxBtn_Click(object sender, EventArgs e)
        {
            // Adds the X and Y offsets to the first X and first Y number on every row and writes
            // the text back. The Y step rereads the row because the X replacement can shift
            // character positions.
            float.TryParse(xofsBox.Text, out tmpxofs);
            float.TryParse(yofsBox.Text, out tmpyofs);
            xofsBox.Text = tmpxofs.ToString();
            yofsBox.Text = tmpyofs.ToString();
            String line;
            float val;
            int xindex, yindex;
            int row = 0;
            do
            {
                line = Convert.ToString(dataGridView.Rows[row].Cells[1].Value);
                xindex = line.IndexOf("X");
                if (xindex != -1)
                {
                    if (extract_number_from_string(out val, line, xindex))
                    {
                        // replace_number_string formats the sum with a trailing space.
                        val = val + tmpxofs;
                        replace_number_string(out line, line, xindex, val);
                        dataGridView.Rows[row].Cells[1].Value = line;
                    }
                }
                line = Convert.ToString(dataGridView.Rows[row].Cells[1].Value);
                yindex = line.IndexOf("Y");
                if (yindex != -1)
                {
                    if (extract_number_from_string(out val, line, yindex))
                    {
                        val = val + tmpyofs;
                        replace_number_string(out line, line, yindex, val);
                        dataGridView.Rows[row].Cells[1].Value = line;
                    }
                }
                row++;
            } while (row < dataGridView.RowCount);
            // The offsets are zeroed so the drawing is not shifted a second time. The segments are
            // not rebuilt, so the change appears only after the program is played again.
            tmpxofs = 0;
            tmpyofs = 0;
            xofsBox.Text = tmpxofs.ToString();
            yofsBox.Text = tmpyofs.ToString();
        }

        private void NewFileBtn_Click(object sender, EventArgs e)
        {
            // Acts only when a file is open: Yes saves and clears, No clears, and Cancel keeps
            // everything.
            if (fName != "" && fName != null)
            {
                DialogResult result = MessageBox.Show("Save Changes to Current", "Warning",
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    Save_Gcode_File();
                    fName = null;
                    clear_data_grid();
                    objlines.Clear();
                    return;
                }
                if (result == DialogResult.No)
                {
                    fName = null;
                    clear_data_grid();
                    objlines.Clear();
                    return;
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Shows the About box modally.
            Form okno = new About();
            okno.ShowDialog();
        }

        /// <summary>
        /// components owns the timer created in InitializeComponent, so Dispose releases it along
        /// with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton NewFileBtn;
        private System.Windows.Forms.ToolStripButton OpenBtn;
        private System.Windows.Forms.Panel GcodePanel;
        private System.Windows.Forms.Panel GraphPanel;
        private System.Windows.Forms.Panel InfoPanel;
        private System.Windows.Forms.PictureBox GcodePlayBox;
        private System.Windows.Forms.Label gcodslabel;
        private System.Windows.Forms.Label gcodflabel;
        private System.Windows.Forms.Label gcodzlabel;
        private System.Windows.Forms.Label gcodylabel;
        private System.Windows.Forms.Label gcodxlabel;
        private System.Windows.Forms.ToolStripButton SaveFileBtn;
        private System.Windows.Forms.ToolStripButton PlayGBtnLoop;
        private System.Windows.Forms.ToolStripButton PlayGBtn;
        private System.Windows.Forms.ToolStripButton StopGBtn;
        private System.Windows.Forms.ToolStripButton View3DBtn;
        private System.Windows.Forms.ToolStripButton ZoomP;
        private System.Windows.Forms.ToolStripButton ZoomM;
        private System.Windows.Forms.ToolStripButton ZoomN;
        private System.Windows.Forms.ToolStripButton viewtooldirbtn;
        private System.Windows.Forms.ToolStripButton ViewToolUpon;
        private System.Windows.Forms.ToolStripButton StatusBtn;
        private System.Windows.Forms.ToolStripButton SetBtn;
        private System.Windows.Forms.ToolStripButton delallbtn;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Button SetXYOfsBtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox yofsBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox xofsBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button ApplyOfxBtn;
        private System.Windows.Forms.Button SearchBtn;
        private System.Windows.Forms.TextBox searchBox;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        /// <summary>
        /// Disposes the component container, then the form's controls through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: the menu, 15 toolbar buttons, the grid with search and offset
        /// controls on the right, the drawing box with position labels below it, and an enabled 20
        /// ms timer. It wires every event handler above, including the mouse wheel zoom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.NewFileBtn = new System.Windows.Forms.ToolStripButton();
            this.OpenBtn = new System.Windows.Forms.ToolStripButton();
            this.SaveFileBtn = new System.Windows.Forms.ToolStripButton();
            this.PlayGBtnLoop = new System.Windows.Forms.ToolStripButton();
            this.PlayGBtn = new System.Windows.Forms.ToolStripButton();
            this.StopGBtn = new System.Windows.Forms.ToolStripButton();
            this.View3DBtn = new System.Windows.Forms.ToolStripButton();
            this.ZoomP = new System.Windows.Forms.ToolStripButton();
            this.ZoomM = new System.Windows.Forms.ToolStripButton();
            this.ZoomN = new System.Windows.Forms.ToolStripButton();
            this.viewtooldirbtn = new System.Windows.Forms.ToolStripButton();
            this.ViewToolUpon = new System.Windows.Forms.ToolStripButton();
            this.StatusBtn = new System.Windows.Forms.ToolStripButton();
            this.SetBtn = new System.Windows.Forms.ToolStripButton();
            this.delallbtn = new System.Windows.Forms.ToolStripButton();
            this.GcodePanel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.label5 = new System.Windows.Forms.Label();
            this.ApplyOfxBtn = new System.Windows.Forms.Button();
            this.SearchBtn = new System.Windows.Forms.Button();
            this.searchBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.yofsBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.xofsBox = new System.Windows.Forms.TextBox();
            this.SetXYOfsBtn = new System.Windows.Forms.Button();
            this.GraphPanel = new System.Windows.Forms.Panel();
            this.GcodePlayBox = new System.Windows.Forms.PictureBox();
            this.InfoPanel = new System.Windows.Forms.Panel();
            this.gcodslabel = new System.Windows.Forms.Label();
            this.gcodflabel = new System.Windows.Forms.Label();
            this.gcodzlabel = new System.Windows.Forms.Label();
            this.gcodylabel = new System.Windows.Forms.Label();
            this.gcodxlabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.GcodePanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.GraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GcodePlayBox)).BeginInit();
            this.InfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1051, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveAsToolStripMenuItem.Text = "SaveAs";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.LightGray;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewFileBtn,
            this.OpenBtn,
            this.SaveFileBtn,
            this.PlayGBtnLoop,
            this.PlayGBtn,
            this.StopGBtn,
            this.View3DBtn,
            this.ZoomP,
            this.ZoomM,
            this.ZoomN,
            this.viewtooldirbtn,
            this.ViewToolUpon,
            this.StatusBtn,
            this.SetBtn,
            this.delallbtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1051, 39);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // NewFileBtn
            // 
            this.NewFileBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NewFileBtn.Image = ((System.Drawing.Image)(resources.GetObject("NewFileBtn.Image")));
            this.NewFileBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewFileBtn.Name = "NewFileBtn";
            this.NewFileBtn.Size = new System.Drawing.Size(36, 36);
            this.NewFileBtn.Text = "NewFile";
            this.NewFileBtn.Click += new System.EventHandler(this.NewFileBtn_Click);
            // 
            // OpenBtn
            // 
            this.OpenBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OpenBtn.Image = ((System.Drawing.Image)(resources.GetObject("OpenBtn.Image")));
            this.OpenBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenBtn.Name = "OpenBtn";
            this.OpenBtn.Size = new System.Drawing.Size(36, 36);
            this.OpenBtn.Text = "OpenFile";
            this.OpenBtn.Click += new System.EventHandler(this.OpenBtn_Click);
            // 
            // SaveFileBtn
            // 
            this.SaveFileBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveFileBtn.Image = ((System.Drawing.Image)(resources.GetObject("SaveFileBtn.Image")));
            this.SaveFileBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveFileBtn.Name = "SaveFileBtn";
            this.SaveFileBtn.Size = new System.Drawing.Size(36, 36);
            this.SaveFileBtn.Text = "toolStripButton1";
            this.SaveFileBtn.ToolTipText = "SaveFile";
            this.SaveFileBtn.Click += new System.EventHandler(this.SaveFileBtn_Click);
            // 
            // PlayGBtnLoop
            // 
            this.PlayGBtnLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PlayGBtnLoop.Image = ((System.Drawing.Image)(resources.GetObject("PlayGBtnLoop.Image")));
            this.PlayGBtnLoop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PlayGBtnLoop.Name = "PlayGBtnLoop";
            this.PlayGBtnLoop.Size = new System.Drawing.Size(36, 36);
            this.PlayGBtnLoop.Text = "toolStripButton1";
            this.PlayGBtnLoop.ToolTipText = "PlayLoop";
            this.PlayGBtnLoop.Click += new System.EventHandler(this.PlayGBtnLoop_Click);
            // 
            // PlayGBtn
            // 
            this.PlayGBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PlayGBtn.Image = ((System.Drawing.Image)(resources.GetObject("PlayGBtn.Image")));
            this.PlayGBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PlayGBtn.Name = "PlayGBtn";
            this.PlayGBtn.Size = new System.Drawing.Size(36, 36);
            this.PlayGBtn.Text = "toolStripButton1";
            this.PlayGBtn.ToolTipText = "PlayStep";
            this.PlayGBtn.Click += new System.EventHandler(this.PlayGBtn_Click);
            // 
            // StopGBtn
            // 
            this.StopGBtn.AccessibleName = "";
            this.StopGBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StopGBtn.Image = ((System.Drawing.Image)(resources.GetObject("StopGBtn.Image")));
            this.StopGBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StopGBtn.Name = "StopGBtn";
            this.StopGBtn.Size = new System.Drawing.Size(36, 36);
            this.StopGBtn.Text = "toolStripButton1";
            this.StopGBtn.ToolTipText = "Stop";
            this.StopGBtn.Click += new System.EventHandler(this.StopGBtn_Click);
            // 
            // View3DBtn
            // 
            this.View3DBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.View3DBtn.Image = ((System.Drawing.Image)(resources.GetObject("View3DBtn.Image")));
            this.View3DBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.View3DBtn.Name = "View3DBtn";
            this.View3DBtn.Size = new System.Drawing.Size(36, 36);
            this.View3DBtn.Text = "toolStripButton1";
            this.View3DBtn.ToolTipText = "3D View";
            this.View3DBtn.Click += new System.EventHandler(this.View3DBtn_Click);
            // 
            // ZoomP
            // 
            this.ZoomP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomP.Image = ((System.Drawing.Image)(resources.GetObject("ZoomP.Image")));
            this.ZoomP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomP.Name = "ZoomP";
            this.ZoomP.Size = new System.Drawing.Size(36, 36);
            this.ZoomP.Text = "toolStripButton1";
            this.ZoomP.ToolTipText = "ZoomIn";
            this.ZoomP.Click += new System.EventHandler(this.ZoomP_Click);
            // 
            // ZoomM
            // 
            this.ZoomM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomM.Image = ((System.Drawing.Image)(resources.GetObject("ZoomM.Image")));
            this.ZoomM.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomM.Name = "ZoomM";
            this.ZoomM.Size = new System.Drawing.Size(36, 36);
            this.ZoomM.Text = "toolStripButton2";
            this.ZoomM.ToolTipText = "ZoomOut";
            this.ZoomM.Click += new System.EventHandler(this.ZoomM_Click);
            // 
            // ZoomN
            // 
            this.ZoomN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomN.Image = ((System.Drawing.Image)(resources.GetObject("ZoomN.Image")));
            this.ZoomN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomN.Name = "ZoomN";
            this.ZoomN.Size = new System.Drawing.Size(36, 36);
            this.ZoomN.Text = "toolStripButton3";
            this.ZoomN.ToolTipText = "FitObjects";
            this.ZoomN.Click += new System.EventHandler(this.ZoomN_Click);
            // 
            // viewtooldirbtn
            // 
            this.viewtooldirbtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewtooldirbtn.Image = ((System.Drawing.Image)(resources.GetObject("viewtooldirbtn.Image")));
            this.viewtooldirbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewtooldirbtn.Name = "viewtooldirbtn";
            this.viewtooldirbtn.Size = new System.Drawing.Size(36, 36);
            this.viewtooldirbtn.Text = "toolStripButton1";
            this.viewtooldirbtn.ToolTipText = "ToolDirection";
            this.viewtooldirbtn.Click += new System.EventHandler(this.viewtooldirbtn_Click);
            // 
            // ViewToolUpon
            // 
            this.ViewToolUpon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ViewToolUpon.Image = ((System.Drawing.Image)(resources.GetObject("ViewToolUpon.Image")));
            this.ViewToolUpon.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ViewToolUpon.Name = "ViewToolUpon";
            this.ViewToolUpon.Size = new System.Drawing.Size(36, 36);
            this.ViewToolUpon.Text = "View Tool Upon Object";
            this.ViewToolUpon.Click += new System.EventHandler(this.ViewToolUpon_Click);
            // 
            // StatusBtn
            // 
            this.StatusBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StatusBtn.Image = ((System.Drawing.Image)(resources.GetObject("StatusBtn.Image")));
            this.StatusBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StatusBtn.Name = "StatusBtn";
            this.StatusBtn.Size = new System.Drawing.Size(36, 36);
            this.StatusBtn.Text = "Status";
            this.StatusBtn.Click += new System.EventHandler(this.StatusBtn_Click);
            // 
            // SetBtn
            // 
            this.SetBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SetBtn.Image = ((System.Drawing.Image)(resources.GetObject("SetBtn.Image")));
            this.SetBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SetBtn.Name = "SetBtn";
            this.SetBtn.Size = new System.Drawing.Size(36, 36);
            this.SetBtn.Text = "toolStripButton1";
            this.SetBtn.ToolTipText = "Settings";
            this.SetBtn.Click += new System.EventHandler(this.SetBtn_Click);
            // 
            // delallbtn
            // 
            this.delallbtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.delallbtn.Image = ((System.Drawing.Image)(resources.GetObject("delallbtn.Image")));
            this.delallbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.delallbtn.Name = "delallbtn";
            this.delallbtn.Size = new System.Drawing.Size(36, 36);
            this.delallbtn.Text = "Delete All";
            this.delallbtn.ToolTipText = "Delete All";
            this.delallbtn.Click += new System.EventHandler(this.delallbtn_Click);
            // 
            // GcodePanel
            // 
            this.GcodePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.GcodePanel.Controls.Add(this.splitContainer1);
            this.GcodePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.GcodePanel.Location = new System.Drawing.Point(738, 63);
            this.GcodePanel.Name = "GcodePanel";
            this.GcodePanel.Size = new System.Drawing.Size(313, 606);
            this.GcodePanel.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label5);
            this.splitContainer1.Panel2.Controls.Add(this.ApplyOfxBtn);
            this.splitContainer1.Panel2.Controls.Add(this.SearchBtn);
            this.splitContainer1.Panel2.Controls.Add(this.searchBox);
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.label4);
            this.splitContainer1.Panel2.Controls.Add(this.yofsBox);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.xofsBox);
            this.splitContainer1.Panel2.Controls.Add(this.SetXYOfsBtn);
            this.splitContainer1.Panel2.ForeColor = System.Drawing.Color.Blue;
            this.splitContainer1.Size = new System.Drawing.Size(311, 604);
            this.splitContainer1.SplitterDistance = 430;
            this.splitContainer1.TabIndex = 0;
            // 
            // dataGridView
            // 
            this.dataGridView.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ColumnHeadersVisible = false;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new System.Drawing.Size(311, 430);
            this.dataGridView.TabIndex = 1;
            this.dataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(142, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Search for a string in G code";
            // 
            // ApplyOfxBtn
            // 
            this.ApplyOfxBtn.Location = new System.Drawing.Point(162, 138);
            this.ApplyOfxBtn.Name = "ApplyOfxBtn";
            this.ApplyOfxBtn.Size = new System.Drawing.Size(72, 24);
            this.ApplyOfxBtn.TabIndex = 9;
            this.ApplyOfxBtn.Text = "Apply to File";
            this.ApplyOfxBtn.UseVisualStyleBackColor = true;
            this.ApplyOfxBtn.Click += new System.EventHandler(this.ApplyOfxBtn_Click);
            // 
            // SearchBtn
            // 
            this.SearchBtn.Location = new System.Drawing.Point(162, 22);
            this.SearchBtn.Name = "SearchBtn";
            this.SearchBtn.Size = new System.Drawing.Size(72, 26);
            this.SearchBtn.TabIndex = 8;
            this.SearchBtn.Text = "Search";
            this.SearchBtn.UseVisualStyleBackColor = true;
            this.SearchBtn.Click += new System.EventHandler(this.SearchBtn_Click);
            // 
            // searchBox
            // 
            this.searchBox.Location = new System.Drawing.Point(16, 26);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new System.Drawing.Size(139, 20);
            this.searchBox.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(127, 143);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "[mm]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Y offset";
            // 
            // yofsBox
            // 
            this.yofsBox.Location = new System.Drawing.Point(62, 138);
            this.yofsBox.Name = "yofsBox";
            this.yofsBox.Size = new System.Drawing.Size(59, 20);
            this.yofsBox.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(127, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "[mm]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 117);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "X offset";
            // 
            // xofsBox
            // 
            this.xofsBox.Location = new System.Drawing.Point(62, 112);
            this.xofsBox.Name = "xofsBox";
            this.xofsBox.Size = new System.Drawing.Size(59, 20);
            this.xofsBox.TabIndex = 1;
            // 
            // SetXYOfsBtn
            // 
            this.SetXYOfsBtn.Location = new System.Drawing.Point(162, 106);
            this.SetXYOfsBtn.Name = "SetXYOfsBtn";
            this.SetXYOfsBtn.Size = new System.Drawing.Size(72, 26);
            this.SetXYOfsBtn.TabIndex = 0;
            this.SetXYOfsBtn.Text = "Set";
            this.SetXYOfsBtn.UseVisualStyleBackColor = true;
            this.SetXYOfsBtn.Click += new System.EventHandler(this.SetXYOfsBtn_Click);
            // 
            // GraphPanel
            // 
            this.GraphPanel.Controls.Add(this.GcodePlayBox);
            this.GraphPanel.Controls.Add(this.InfoPanel);
            this.GraphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphPanel.Location = new System.Drawing.Point(0, 63);
            this.GraphPanel.Name = "GraphPanel";
            this.GraphPanel.Size = new System.Drawing.Size(738, 606);
            this.GraphPanel.TabIndex = 3;
            // 
            // GcodePlayBox
            // 
            this.GcodePlayBox.BackColor = System.Drawing.Color.DarkGray;
            this.GcodePlayBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GcodePlayBox.Location = new System.Drawing.Point(0, 0);
            this.GcodePlayBox.Name = "GcodePlayBox";
            this.GcodePlayBox.Size = new System.Drawing.Size(738, 574);
            this.GcodePlayBox.TabIndex = 1;
            this.GcodePlayBox.TabStop = false;
            this.GcodePlayBox.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GcodePlayBox_MouseWheel);
            this.GcodePlayBox.MouseLeave += new System.EventHandler(this.GcodePlayBox_MouseLeave);
            this.GcodePlayBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GcodePlayBox_MouseMove);
            this.GcodePlayBox.Paint += new System.Windows.Forms.PaintEventHandler(this.GcodePlayBox_Paint);
            this.GcodePlayBox.MouseEnter += new System.EventHandler(this.GcodePlayBox_MouseEnter);
            // 
            // InfoPanel
            // 
            this.InfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InfoPanel.Controls.Add(this.gcodslabel);
            this.InfoPanel.Controls.Add(this.gcodflabel);
            this.InfoPanel.Controls.Add(this.gcodzlabel);
            this.InfoPanel.Controls.Add(this.gcodylabel);
            this.InfoPanel.Controls.Add(this.gcodxlabel);
            this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.InfoPanel.Location = new System.Drawing.Point(0, 574);
            this.InfoPanel.Name = "InfoPanel";
            this.InfoPanel.Size = new System.Drawing.Size(738, 32);
            this.InfoPanel.TabIndex = 0;
            // 
            // gcodslabel
            // 
            this.gcodslabel.AutoSize = true;
            this.gcodslabel.Location = new System.Drawing.Point(411, 9);
            this.gcodslabel.Name = "gcodslabel";
            this.gcodslabel.Size = new System.Drawing.Size(20, 13);
            this.gcodslabel.TabIndex = 9;
            this.gcodslabel.Text = "S=";
            // 
            // gcodflabel
            // 
            this.gcodflabel.AutoSize = true;
            this.gcodflabel.Location = new System.Drawing.Point(300, 9);
            this.gcodflabel.Name = "gcodflabel";
            this.gcodflabel.Size = new System.Drawing.Size(19, 13);
            this.gcodflabel.TabIndex = 8;
            this.gcodflabel.Text = "F=";
            // 
            // gcodzlabel
            // 
            this.gcodzlabel.AutoSize = true;
            this.gcodzlabel.Location = new System.Drawing.Point(201, 9);
            this.gcodzlabel.Name = "gcodzlabel";
            this.gcodzlabel.Size = new System.Drawing.Size(20, 13);
            this.gcodzlabel.TabIndex = 7;
            this.gcodzlabel.Text = "Z=";
            // 
            // gcodylabel
            // 
            this.gcodylabel.AutoSize = true;
            this.gcodylabel.Location = new System.Drawing.Point(104, 9);
            this.gcodylabel.Name = "gcodylabel";
            this.gcodylabel.Size = new System.Drawing.Size(20, 13);
            this.gcodylabel.TabIndex = 6;
            this.gcodylabel.Text = "Y=";
            // 
            // gcodxlabel
            // 
            this.gcodxlabel.AutoSize = true;
            this.gcodxlabel.Location = new System.Drawing.Point(11, 9);
            this.gcodxlabel.Name = "gcodxlabel";
            this.gcodxlabel.Size = new System.Drawing.Size(20, 13);
            this.gcodxlabel.TabIndex = 5;
            this.gcodxlabel.Text = "X=";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1051, 669);
            this.Controls.Add(this.GraphPanel);
            this.Controls.Add(this.GcodePanel);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "G code Editor";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.GcodePanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.GraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GcodePlayBox)).EndInit();
            this.InfoPanel.ResumeLayout(false);
            this.InfoPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
