/*
 * Checks a board for repeated digits and solves it by exhaustive backtracking. The check methods
 * copy a row, column or 3x3 box out of the table, flag clashing cells in the copy and write it
 * back; flags are only ever set, so DeleteFindedError has to run first. Solve walks the cells in
 * row-major order, tries each digit on a new copy, prunes when the digit clashes in its row,
 * column or box, and counts every completed board instead of stopping at the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sudoku
{
    public sealed class SudokuSolver
    {
        #region Constructors

        public SudokuSolver(SudokuTable table)
        {
            // Keeps the reference, so the check methods change the caller's table directly.
            _table = table;
        }

        #endregion
        #region Properies

        public SudokuTable Table { get => _table; set => _table = value; }
        /// <summary>
        /// Result holds the last completed board found; the continued search never alters it,
        /// because every later attempt builds its own copy.
        /// </summary>
        public SudokuTable Result { get; private set; }
        public int ResultsCount { get; private set; }

        #endregion
        #region Methods

        public void Solve()
        {
            Result = null;
            ResultsCount = 0;
            DeleteFindedError();
            CheckError();

            // A board that already clashes is not searched, leaving Result null and ResultsCount
            // 0.
            if (HasError(_table)) return;

            // Starting at -1 makes the first step land on cell (0, 0).
            _MoveNext(-1, 0, _table);
        }
        public Number[] GetRow(int y)
        {
            Number[] n = new Number[9];
            for (int i = 0; i < 9; i++)
            {
                n[i] = _table[i, y];
            }

            return n;
        }
        public Number[] GetColumn(int x)
        {
            Number[] n = new Number[9];
            for (int i = 0; i < 9; i++)
            {
                n[i] = _table[x, i];
            }

            return n;
        }
        public Number[,] GetRect(int x, int y)
        {
            // Rounds down to the box origin: x = 7 gives floor(2.33) * 3 = 6.
            x = (int)Math.Floor(x / 3F) * 3;
            y = (int)Math.Floor(y / 3F) * 3;

            Number[,] r = new Number[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) r[i, j] = _table[x + i, y + j];
            }

            return r;
        }
        public void SetRow(int y, Number[] n)
        {
            for (int i = 0; i < 9; i++)
            {
                _table[i, y] = n[i];
            }
        }
        public void SetColumn(int x, Number[] n)
        {
            for (int i = 0; i < 9; i++)
            {
                _table[x, i] = n[i];
            }
        }
        public void SetRect(int x, int y, Number[,] n)
        {
            x = (int)Math.Floor(x / 3F) * 3;
            y = (int)Math.Floor(y / 3F) * 3;

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) _table[x + i, y + j] = n[i, j];
            }
        }
        public void DeleteFindedError()
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Rebuilding the cell without the error argument clears the flag; a Number
                    // read through the indexer is a copy, so it has to be written back.
                    _table[i, j] = new Number(_table[i, j].N, _table[i, j].ReadOnly);
                }
            }
        }
        public void CheckError()
        {
            for (int i = 0; i < 9; i++)
            {
                Number[] row = GetRow(i);
                CheckError(row);
                SetRow(i, row);

                Number[] col = GetColumn(i);
                CheckError(col);
                SetColumn(i, col);

                // Maps i to a box origin: i = 5 gives x = 1, y = (5 - 3) * 3 = 6, then x = 3; i =
                // 0 to 8 covers all nine boxes.
                int x = (int)Math.Floor(i / 3F);
                int y = (i - 3 * x) * 3;
                x = 3 * x;

                Number[,] rect = GetRect(x, y);
                CheckError(rect);
                SetRect(x, y, rect);
            }
        }
        public static bool HasError(SudokuTable table)
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (table[i, j].Error) return true;
                }
            }

            return false;
        }
        public static void CheckError(Number[] n)
        {
            for (int i = 0; i < 9; i++)
            {
                if (n[i].N == 0) continue;

                // Each member of a duplicate pair is flagged in its own turn as i; empty cells are
                // skipped above and never clash.
                for (int j = 0; j < 9; j++)
                    if (n[i].N == n[j].N && i != j)
                        n[i] = new Number(n[i].N, n[i].ReadOnly, true);
            }
        }
        public static void CheckError(Number[,] n)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (n[i, j].N == 0) continue;

                    for (int k = 0; k < 3; k++)
                    {
                        for (int l = 0; l < 3; l++)
                            if (n[i, j].N == n[k, l].N && i != k && j != l)
                                n[i, j] = new Number(n[i, j].N, n[i, j].ReadOnly, true);
                    }
                }
            }
        }

        /// <summary>
        /// Vrací seznam čísel, která mohou být vepsána na místo [x, y].
        /// </summary>
        public int[] CanPlace(int x, int y)
        {
            // Tries each digit on a clone, pointing _table at the clone so _CheckError can test
            // it, then restores the original table; the cell's current value plays no part.
            List<int> ns = new List<int>();

            SudokuTable last = _table;
            for (int i = 1; i < 10; i++)
            {
                SudokuTable t = last.Clone() as SudokuTable;
                t[x, y] = new Number(i);
                _table = t;
                if (!_CheckError(x, y)) ns.Add(i);
            }
            _table = last;

            return ns.ToArray();
        }

        #endregion
        #region Private methods

        private void _MoveNext(int x, int y, SudokuTable table)
        {
            x++;
            // Passing the end of row 8 means every cell has a digit, so the board is a solution.
            if (x == 9)
            {
                x = 0;
                y++;

                if (y == 9)
                {
                    Result = table;
                    ResultsCount++;

                    return;
                }
            }


            // Read-only givens are skipped; any other cell is tried with every digit, whatever it
            // holds now.
            if (!table[x, y].ReadOnly) _ChooseNumber(x, y, table);
            else _MoveNext(x, y, table);
        }
        private void _ChooseNumber(int x, int y, SudokuTable table)
        {
            for (int i = 1; i < 10; i++) _PutNumber(x, y, i, table);
        }
        private void _PutNumber(int x, int y, int n, SudokuTable table)
        {
            // Each attempt copies the parent board, so sibling digits start from the same state,
            // and sets _table so _CheckError examines this copy.
            _table = new SudokuTable(table);

            _table[x, y] = new Number(n);
            // A clash prunes this branch; the caller's loop moves on to the next digit.
            if (_CheckError(x, y)) return;

            _MoveNext(x, y, _table);
        }
        private bool _CheckError(int x, int y)
        {
            Number[] row = GetRow(y);
            CheckError(row);
            // Returning before the write-back keeps error flags out of the table being searched.
            if (_HasError(row)) return true;
            SetRow(y, row);

            Number[] col = GetColumn(x);
            CheckError(col);
            if (_HasError(col)) return true;
            SetColumn(x, col);

            Number[,] rect = GetRect(x, y);
            CheckError(rect);
            if (_HasError(rect)) return true;
            SetRect(x, y, rect);

            return false;
        }
        private bool _HasError(Number[] n)
        {
            for (int i = 0; i < 9; i++)
            {
                if (n[i].Error) return true;
            }

            return false;
        }
        private bool _HasError(Number[,] n)
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    if (n[i, j].Error) return true;

            return false;
        }

        #endregion

        private SudokuTable _table;
    }
}
