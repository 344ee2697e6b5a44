/*
 * Runs the game window: a menu with Open, Undo, Redo and Solve, a picture box showing the board,
 * and a checked list that picks what a click enters. Opening a file builds a pencil-mark board
 * that a history and a solver both start on. Each click edits the history's current state,
 * rechecks clashes through the solver and renders the board to a fresh 900-pixel bitmap that the
 * picture box scales. Solve replaces the history with the solution.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sudoku
{
    public class SudokuWindow : Form
    {
        private SudokuHistory _history;
        private SudokuSolver _solver;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem _openBtn;
        private Panel _panel;
        private PictureBox _tablePictureBox;
        private ToolStripMenuItem _undoBtn;
        private ToolStripMenuItem _redoBtn;
        private ToolStripMenuItem _solveBtn;
        private CheckedListBox _chooseNumberCheckBox;
        private MenuStrip menuStrip1;
        /// <summary>
        /// Index of the checked list item: 0 empties a cell, 1 to 9 are digits, 10 is hint mode.
        /// </summary>
        private int _fillNumber = 1;
        /// <summary>
        /// Guards _SelectedNumber against the ItemCheck events raised by its own SetItemChecked
        /// calls.
        /// </summary>
        private bool _userChangeNumber = true;

        #region Constructors

        public SudokuWindow()
        {
            InitializeComponent();

            // Goes through _SelectedNumber, so exactly item 1 ends up checked, matching
            // _fillNumber.
            _chooseNumberCheckBox.SetItemChecked(1, true);
        }

        #endregion

        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this._openBtn = new ToolStripMenuItem();
            this._undoBtn = new ToolStripMenuItem();
            this._redoBtn = new ToolStripMenuItem();
            this._solveBtn = new ToolStripMenuItem();
            this._panel = new Panel();
            this._tablePictureBox = new PictureBox();
            this._chooseNumberCheckBox = new CheckedListBox();
            this.menuStrip1.SuspendLayout();
            this._panel.SuspendLayout();
            ((ISupportInitialize)(this._tablePictureBox)).BeginInit();
            this.SuspendLayout();

            // menuStrip1
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem,
                this._undoBtn,
                this._redoBtn,
                this._solveBtn});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(539, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";

            // fileToolStripMenuItem
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this._openBtn});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";

            // _openBtn
            this._openBtn.Name = "_openBtn";
            this._openBtn.Size = new Size(103, 22);
            this._openBtn.Text = "Open";
            this._openBtn.Click += new EventHandler(this._OpenClick);

            // _undoBtn
            this._undoBtn.Name = "_undoBtn";
            this._undoBtn.Size = new Size(48, 20);
            this._undoBtn.Text = "Undo";
            this._undoBtn.Click += new EventHandler(this._UndoClick);

            // _redoBtn
            this._redoBtn.Name = "_redoBtn";
            this._redoBtn.Size = new Size(46, 20);
            this._redoBtn.Text = "Redo";
            this._redoBtn.Click += new EventHandler(this._RedoClick);

            // _solveBtn
            this._solveBtn.Name = "_solveBtn";
            this._solveBtn.Size = new Size(47, 20);
            this._solveBtn.Text = "Solve";
            this._solveBtn.Click += new EventHandler(this._SolveClick);

            // _panel
            this._panel.BackColor = Color.White;
            this._panel.Controls.Add(this._tablePictureBox);
            this._panel.Controls.Add(this._chooseNumberCheckBox);
            this._panel.Dock = DockStyle.Fill;
            this._panel.Location = new Point(0, 24);
            this._panel.Name = "_panel";
            this._panel.Size = new Size(539, 370);
            this._panel.TabIndex = 1;

            // _tablePictureBox
            this._tablePictureBox.Dock = DockStyle.Fill;
            this._tablePictureBox.Location = new Point(0, 0);
            this._tablePictureBox.Name = "_tablePictureBox";
            this._tablePictureBox.Size = new Size(465, 370);
            this._tablePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this._tablePictureBox.TabIndex = 0;
            this._tablePictureBox.TabStop = false;
            this._tablePictureBox.MouseClick += new MouseEventHandler(this._TableClick);

            // _chooseNumberCheckBox
            this._chooseNumberCheckBox.BorderStyle = BorderStyle.FixedSingle;
            this._chooseNumberCheckBox.CheckOnClick = true;
            this._chooseNumberCheckBox.Dock = DockStyle.Right;
            this._chooseNumberCheckBox.FormattingEnabled = true;
            this._chooseNumberCheckBox.Items.AddRange(new object[] {
                "Nic",
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "Hint"});
            this._chooseNumberCheckBox.Location = new Point(465, 0);
            this._chooseNumberCheckBox.Name = "_chooseNumberCheckBox";
            this._chooseNumberCheckBox.Size = new Size(74, 370);
            this._chooseNumberCheckBox.TabIndex = 1;
            this._chooseNumberCheckBox.ItemCheck += new ItemCheckEventHandler(this._SelectedNumber);

            // SudokuWindow
            this.ClientSize = new Size(539, 394);
            this.Controls.Add(this._panel);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "SudokuWindow";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this._panel.ResumeLayout(false);
            ((ISupportInitialize)(this._tablePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Events

        private void _OpenClick(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                SudokuTable t = SudokuTable.FromFile(ofd.FileName);
                // Wraps the loaded board so it can carry pencil marks; history and solver then
                // share this same object.
                t = new SudokuPlayTable(t);

                _history = new SudokuHistory(t);
                _solver = new SudokuSolver(t);

                _solver.CheckError();

                ReDrawTable();
            }
        }
        private void _TableClick(object sender, MouseEventArgs e)
        {
            if (_history == null) return;

            Size s = _tablePictureBox.ClientSize;
            float x = e.X;
            float y = e.Y;

            // The Zoom picture box centres the square image, so the margin on the longer side is
            // removed and the rest is scaled to 900 units: in a 465x370 box, a click at (250, 185)
            // becomes (492, 450), which is cell (4, 4).
            if (s.Width < s.Height)
                y -= (s.Height - s.Width) / 2f;
            else
                x -= (s.Width - s.Height) / 2f;

            float mult = 900f / (s.Width < s.Height ? s.Width : s.Height);
            x *= mult;
            y *= mult;


            Point p = SudokuTable.GetPos(new Point((int)x, (int)y));

            if (p.X < 9 && p.Y < 9 && p.X >= 0 && p.Y >= 0)
            {
                if(_fillNumber == 10)
                {
                    _Hint(p.X, p.Y);
                } else
                {
                    // Right-click toggles a pencil mark on the current state in place, without a
                    // history entry; left-click fills through the history.
                    if (_history.Select.GetType() == typeof(SudokuPlayTable))
                    {
                        if (e.Button == MouseButtons.Right) (_history.Select as SudokuPlayTable).Help(p.X, p.Y, _fillNumber);
                    }
                    if (e.Button == MouseButtons.Left) _history.Fill(p.X, p.Y, _fillNumber);
                }


                CheckErrors();
                ReDrawTable();
            }
        }
        private void _Hint(int x, int y)
        {
            if(_history.Select.GetType() == typeof(SudokuPlayTable))
            {
                SudokuPlayTable spc = _history.Select as SudokuPlayTable;
                spc.HelpOff(x, y);
                // Points the solver at the shown state so CanPlace tests against it.
                _solver.Table = _history.Select;

                foreach(var n in _solver.CanPlace(x, y))
                {
                    spc.Help(x, y, n);
                }

                ReDrawTable();
            }
        }
        private void _UndoClick(object sender, EventArgs e)
        {
            if (_history == null) return;

            _history.Undo();
            ReDrawTable();
        }
        private void _RedoClick(object sender, EventArgs e)
        {
            if (_history == null) return;

            _history.Redo();
            ReDrawTable();
        }
        private void _SolveClick(object sender, EventArgs e)
        {
            if (_solver == null) return;

            // The solver works on a plain copy, so its flag changes and its search leave the
            // pencil-mark board untouched.
            if (_solver.Table.GetType() == typeof(SudokuPlayTable)) _solver.Table = new SudokuTable(_solver.Table);

            _solver.Solve();
            // The history restarts from the plain solved board, so earlier states and pencil marks
            // are gone.
            if (_solver.Result != null) _history = new SudokuHistory(_solver.Result);

            MessageBox.Show("Počet řešní je " + _solver.ResultsCount);

            ReDrawTable();
        }
        private void _SelectedNumber(object sender, ItemCheckEventArgs e)
        {
            if (!_userChangeNumber) return;

            _userChangeNumber = false;

            for(int i = 0; i < 11; i++)
            {
                _chooseNumberCheckBox.SetItemChecked(i, false);
            }

            // Unchecking the current item falls back to digit 1, so one item always stays checked.
            if (e.NewValue == CheckState.Checked)
            {
                _fillNumber = e.Index;
            }
            else
            {
                _fillNumber = 1;
            }

            _chooseNumberCheckBox.SetItemChecked(_fillNumber, true);

            _userChangeNumber = true;
        }

        #endregion

        public void ReDrawTable()
        {
            Bitmap bm = new Bitmap(900, 900);
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);

                SudokuTable.DrawTable(_history.Select, g);
            }

            // The old image is disposed only after the new one is in place.
            Image last = _tablePictureBox.Image;
            _tablePictureBox.Image = bm;
            last?.Dispose();
            _tablePictureBox.Invalidate();
        }

        public void CheckErrors()
        {
            // Clearing has to come before checking, because CheckError only sets flags and old
            // clashes would otherwise remain.
            _solver.Table = _history.Select;

            _solver.DeleteFindedError();
            _solver.CheckError();
        }
    }
}
