/*
 * Starts the application with the Sudoku window as the main form; the call returns only when that
 * window closes.
 */
using System;
using System.Windows.Forms;

namespace Sudoku
{
    static class Program
    {
        /// <summary>
        /// Hlavní vstupní bod aplikace.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new SudokuWindow());
        }
    }
}
