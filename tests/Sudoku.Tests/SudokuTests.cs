/*
 * Tests a Sudoku model by writing puzzle rows to a temporary file, opening it as a play table, and
 * checking a solver and an undo history built on that table. Each row string is one grid row: a
 * character's index is the x coordinate and the row's index is the y coordinate, so t[x, y] reads
 * lines[y][x]. Digits 1 to 9 are givens, while '0', '.' or a short row leave cells empty. The
 * helpers rerun the solver's clash check after edits and count dark pixels to see whether pencil
 * marks were drawn.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace Sudoku.Tests
{
    public class SudokuTests
    {
        /// <summary>
        /// Loaded once per test run from puzzle.txt, which must sit in the test output directory.
        /// </summary>
        private static readonly string[] _example = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "puzzle.txt"));
        /// <summary>
        /// The expected grid for puzzle.txt, indexed [row][column].
        /// </summary>
        private static readonly string[] _solution = {
            "534678912", "672195348", "198342567", "859761423", "426853791",
            "713924856", "961537284", "287419635", "345286179" };

        #region Jobs

        [Fact]
        public void OpenReadsGivensAndMarksClashingGivens()
        {
            // Row 0 gives 5 and 3 at x 0 and 2, and row 2 gives 5 at x 2, which clashes in the
            // top-left box with the 5 at (0, 0).
            SudokuTable t = _Open(out _, "503", "", "..5").Select;

            Assert.True(t[0, 0].ReadOnly && t[0, 0].N == 5 && t[0, 0].Error);
            Assert.True(t[2, 0].ReadOnly && t[2, 0].N == 3 && !t[2, 0].Error);
            Assert.True(t[2, 2].ReadOnly && t[2, 2].Error);
            // (1, 0) holds '0' and (3, 0) lies past the end of "503", so both are empty.
            Assert.False(t[1, 0].IsFill || t[1, 0].ReadOnly || t[3, 0].IsFill);
        }

        [Fact]
        public void FillWritesKeepsGivensAndClears()
        {
            SudokuHistory history = _Open(out _, _example);

            history.Fill(2, 0, 4);
            // A given is not overwritten, so (0, 0) keeps its 5.
            history.Fill(0, 0, 7);
            Assert.True(history.Select[2, 0].N == 4 && !history.Select[2, 0].ReadOnly);
            Assert.Equal(5, history.Select[0, 0].N);

            history.Fill(2, 0, 0);
            Assert.False(history.Select[2, 0].IsFill);
        }

        [Fact]
        public void UndoAndRedoWalkTheHistory()
        {
            SudokuHistory history = _Open(out _, _example);
            history.Fill(2, 0, 1);
            history.Fill(2, 0, 2);

            history.Undo();
            Assert.Equal(1, history.Select[2, 0].N);
            // The second Undo reaches the opened state and the third has nothing left, so the cell
            // stays empty.
            history.Undo();
            history.Undo();
            Assert.False(history.Select[2, 0].IsFill);
            history.Redo();
            history.Redo();
            history.Redo();
            Assert.Equal(2, history.Select[2, 0].N);

            history.Undo();
            // Filling after an Undo drops the redo branch, so the Redo that follows leaves (2, 0)
            // at 1.
            history.Fill(3, 0, 6);
            history.Redo();
            Assert.True(history.Select[2, 0].N == 1 && history.Select[3, 0].N == 6);
        }

        [Fact]
        public void PencilMarksToggleAndAreDrawn()
        {
            SudokuPlayTable t = _Open(out _, _example).Select as SudokuPlayTable;
            int empty = _Ink(t, 2, 0);

            t.Help(2, 0, 3);
            Assert.True(_Ink(t, 2, 0) > empty);
            t.Help(2, 0, 3);
            Assert.Equal(empty, _Ink(t, 2, 0));

            t.Help(2, 0, 1);
            t.Help(2, 0, 9);
            t.HelpOff(2, 0);
            Assert.Equal(empty, _Ink(t, 2, 0));
        }

        [Fact]
        public void HintGivesTheNumbersThatFit()
        {
            _Open(out SudokuSolver solver, _example);

            // Candidates come back in ascending order.
            Assert.Equal(new[] { 3, 4 }, solver.CanPlace(4, 2));
            Assert.Equal(new[] { 1, 2, 4 }, solver.CanPlace(2, 0));
        }

        [Fact]
        public void SolveFindsTheOneSolution()
        {
            SudokuSolver solver = _Solve(_example);

            Assert.Equal(1, solver.ResultsCount);
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++) Assert.Equal(_solution[j][i] - '0', solver.Result[i, j].N);
            }
        }

        #endregion
        #region Rules

        [Fact]
        public void ClashesInColumnAndBoxAreMarkedUntilCleared()
        {
            SudokuHistory history = _Open(out SudokuSolver solver, "5");

            history.Fill(1, 1, 5);
            _CheckErrors(solver, history);
            Assert.True(history.Select[0, 0].Error && history.Select[1, 1].Error);

            history.Fill(1, 1, 0);
            history.Fill(0, 4, 5);
            _CheckErrors(solver, history);
            Assert.True(history.Select[0, 0].Error && history.Select[0, 4].Error && !history.Select[1, 1].Error);

            history.Fill(0, 4, 0);
            _CheckErrors(solver, history);
            Assert.False(SudokuSolver.HasError(history.Select));
        }

        [Fact]
        public void SolveCountsEverySolution()
        {
            string[] two = (string[])_solution.Clone();
            // Blanking the 1 and 3 at x 5 and 8 in rows 3 and 4 lets those four cells take 1 and 3
            // either way round, which gives two grids.
            two[3] = "85976.42.";
            two[4] = "42685.79.";
            Assert.Equal(2, _Solve(two).ResultsCount);

            // Two 5s in row 0 leave no solution, and Result stays null.
            SudokuSolver clash = _Solve(new[] { "55" });
            Assert.Equal(0, clash.ResultsCount);
            Assert.Null(clash.Result);
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Otevře zadání jako SudokuWindow._OpenClick.
        /// </summary>
        private static SudokuHistory _Open(out SudokuSolver solver, params string[] lines)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            SudokuTable t = new SudokuPlayTable(SudokuTable.FromFile(file));
            File.Delete(file);

            solver = new SudokuSolver(t);
            solver.CheckError();

            return new SudokuHistory(t);
        }
        /// <summary>
        /// Points the solver at the current table and clears earlier marks before checking again,
        /// so a cell emptied since the last check is no longer marked.
        /// </summary>
        private static void _CheckErrors(SudokuSolver solver, SudokuHistory history)
        {
            solver.Table = history.Select;
            solver.DeleteFindedError();
            solver.CheckError();
        }
        private static SudokuSolver _Solve(string[] lines)
        {
            _Open(out SudokuSolver solver, lines);
            // The solver gets a new SudokuTable built from the opened table before Solve runs.
            solver.Table = new SudokuTable(solver.Table);
            solver.Solve();

            return solver;
        }
        /// <summary>
        /// Draws the table onto 900 by 900 pixels and, for cell (x, y), scans its 100-pixel square
        /// without a 5-pixel edge. A new Bitmap starts fully transparent, so only drawn pixels that
        /// are opaque and have red below 100 are counted.
        /// </summary>
        private static int _Ink(SudokuTable table, int x, int y)
        {
            using (Bitmap bm = new Bitmap(900, 900))
            {
                using (Graphics g = Graphics.FromImage(bm))
                {
                    SudokuTable.DrawTable(table, g);
                }

                int ink = 0;
                for (int i = x * 100 + 5; i < x * 100 + 95; i++)
                {
                    for (int j = y * 100 + 5; j < y * 100 + 95; j++)
                    {
                        if (bm.GetPixel(i, j).A == 255 && bm.GetPixel(i, j).R < 100) ink++;
                    }
                }

                return ink;
            }
        }

        #endregion
    }
}
