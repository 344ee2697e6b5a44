/*
 * Holds one board cell: N is the digit with 0 meaning empty, ReadOnly marks a given from the
 * puzzle file, and Error marks a clash found by the solver's checks.
 */
namespace Sudoku
{
    public struct Number
    {
        #region Properties

        public bool IsFill { get => N != 0; }
        public bool ReadOnly { get; }
        public bool Error { get; set; }
        public int N { get; set; }

        #endregion
        #region Constructors

        public Number(int n, bool readOnly = false, bool error = false)
        {
            N = n;
            ReadOnly = readOnly;
            Error = error;
        }

        #endregion

        public override string ToString()
        {
            return N.ToString();
        }
    }
}
