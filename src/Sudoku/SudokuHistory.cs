/*
 * Keeps every board state in a list, with an index pointing at the one shown, to give undo and
 * redo. Fill never edits a stored state: it appends a clone of the current one and writes the cell
 * there, so Undo and Redo only move the index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sudoku
{
    public class SudokuHistory
    {
        #region Constructors

        public SudokuHistory(SudokuTable first)
        {
            this._index = 0;
            this._tables = new List<SudokuTable>();
            _tables.Add(first);
        }

        #endregion
        #region Properties

        public SudokuTable Select { get => _tables[_index]; }

        #endregion
        #region Methods

        public void Fill(int x, int y, int n)
        {
            if (Select[x, y].ReadOnly) return;

            // Filling after an undo drops the states past the index, so Redo cannot reach them
            // again.
            if (_index + 1 < _tables.Count)
            {
                _tables.RemoveRange(_index + 1, _tables.Count - (_index + 1));
            }

            _tables.Add(Select.Clone() as SudokuTable);
            _index++;

            Select[x, y] = new Number(n);
        }
        public void Undo()
        {
            if (_index == 0) return;

            _index--;
        }
        public void Redo()
        {
            _index++;
            if (_index == _tables.Count) _index--;
        }

        #endregion

        private int _index;
        private List<SudokuTable> _tables;
    }
}
