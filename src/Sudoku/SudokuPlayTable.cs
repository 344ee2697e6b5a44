/*
 * Extends the board with pencil marks, one flag per cell and digit. Help toggles a flag, HelpOff
 * clears a cell's flags, and marked digits are drawn small along the cell's top edge before its
 * value. Clone copies the flag array, so each history snapshot keeps its own marks; ToBaseTable
 * returns a plain board without them.
 */
using System.Drawing;

namespace Sudoku
{
    public class SudokuPlayTable : SudokuTable
    {
        private Font _miniFont;
        private bool[,,] _helpN;

        #region Constructors

        public SudokuPlayTable(SudokuTable table) : base(table)
        {
            _miniFont = new Font("Arial", 15);
            _helpN = new bool[9, 9, 9];
        }
        public SudokuPlayTable(SudokuPlayTable table) : base(table)
        {
            _miniFont = table._miniFont;
            _helpN = table._helpN.Clone() as bool[,,];
        }

        #endregion

        public void Help(int x, int y, int n)
        {
            // Digit n is stored at index n-1, so 0, the choice that empties a cell, has no mark
            // and is ignored.
            if (n == 0) return;

            _helpN[x, y, n - 1] = !_helpN[x, y, n - 1];
        }
        public void HelpOff(int x, int y)
        {
            for (int i = 0; i < 9; i++)
            {
                _helpN[x, y, i] = false;
            }
        }
        public override object Clone()
        {
            return new SudokuPlayTable(this);
        }
        protected override void DrawField(int x, int y, Graphics g)
        {
            for (int i = 0; i < 9; i++)
            {
                // Marks step 10 pixels across a 100-pixel cell: digit 1 at x*100+2, digit 9 at
                // x*100+82.
                if (_helpN[x, y, i]) g.DrawString((i + 1).ToString(), _miniFont, Brushes.DarkBlue, x * 100 + 2 + i * 10, y * 100 + 2);
            }

            base.DrawField(x, y, g);
        }

        public SudokuTable ToBaseTable()
        {
            return new SudokuTable(this);
        }
    }
}
