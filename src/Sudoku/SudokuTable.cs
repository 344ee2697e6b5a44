/*
 * Holds a 9x9 grid of cells indexed [column, row], loads it from a text file and draws it on a
 * 900-pixel square where each cell is 100 pixels. The copy constructor and Clone both duplicate
 * the cell array, and since Number is a struct, edits to a copy never reach the source.
 */
using System;
using System.IO;
using System.Drawing;

namespace Sudoku
{
    public class SudokuTable : ICloneable
    {
        private Number[,] _table;
        private Font _font;

        #region Constructors

        public SudokuTable()
        {
            _table = new Number[9, 9];
            _font = new Font("Arial", 55);
        }
        public SudokuTable(SudokuTable table)
        {
            _table = table.Table.Clone() as Number[,];
            _font = table._font;
        }

        #endregion
        #region Indexes

        public Number this[int col, int row]
        {
            get
            {
                return _table[col, row];
            }
            set
            {
                _table[col, row] = value;
            }
        }

        #endregion

        protected Number[,] Table { get => _table; }

        public virtual object Clone()
        {
            var table = new SudokuTable();
            table._table = _table.Clone() as Number[,];
            return table;
        }
        public static SudokuTable FromFile(string file)
        {
            SudokuTable st = new SudokuTable();

            using (StreamReader sr = new StreamReader(file))
            {
                // Reads at most nine lines and nine characters per line; a shorter file or line
                // leaves the rest of the cells empty.
                for (int i = 0; !sr.EndOfStream && i < 9; i++)
                {
                    string row = sr.ReadLine();

                    for (int j = 0; j < 9 && j < row.Length; j++)
                    {
                        int n = 0;

                        // Nonzero digits become read-only givens; any other character, such as
                        // '.', fails to parse and leaves the cell empty.
                        if (int.TryParse(row[j].ToString(), out n)) st[j, i] = new Number(n, n != 0);
                    }
                }
            }

            return st;
        }

        protected virtual void DrawField(int x, int y, Graphics g)
        {
            if (this[x, y].IsFill)
            {
                // Givens are drawn black, entered digits dark blue.
                Brush b = this[x, y].ReadOnly ? Brushes.Black : Brushes.DarkBlue;

                g.DrawString(this[x, y].N.ToString(), _font, b, x * 100 + 20, y * 100 + 10);
            }
        }
        protected virtual void Draw(Graphics g)
        {
            using (Pen pen = new Pen(Color.Black, 2))
            {
                using (Pen pen2 = new Pen(Color.Black, 6))
                {
                    using (var solidBrush = new SolidBrush(Color.LightBlue))
                    {
                        // Shades the boxes where both indices are even or that lie on the
                        // diagonal: the four corners and the centre, in a checkerboard.
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                g.DrawRectangle(pen2, i * 300, j * 300, 299, 299);

                                if (i % 2 == 0 && j % 2 == 0 || i == j)
                                    g.FillRectangle(solidBrush, i * 300, j * 300, 300, 300);
                            }
                        }

                        for (int i = 0; i < 9; i++)
                        {
                            for (int j = 0; j < 9; j++)
                            {
                                // Clashing cells are filled before their outline and digit are
                                // drawn, so those stay visible on top.
                                if (this[i, j].Error)
                                {
                                    g.FillRectangle(Brushes.OrangeRed, i * 100, j * 100, 100, 100);
                                }

                                g.DrawRectangle(pen, i * 100, j * 100, 99, 99);
                                DrawField(i, j, g);
                            }
                        }
                    }
                }
            }
        }
        public static void DrawTable(SudokuTable table, Graphics g)
        {
            if (table == null) return;

            table.Draw(g);
        }

        public static Point GetPos(Point mouse)
        {
            // Maps a point on the 900-pixel board to a cell: (250, 99) gives (2, 0); negative or
            // past-900 coordinates give indices outside 0 to 8, which the caller rejects.
            float xF = (mouse.X) / 100f;
            float yF = (mouse.Y) / 100f;

            return new Point() { X = (int)Math.Floor(xF), Y = (int)Math.Floor(yF) };
        }
    }
}
