/*
 * Fits the cubic y = A x^3 + B x^2 + C x + D exactly through four given points. The constructor
 * writes one row per point into a 4 x 5 augmented matrix, solves it in place with Gaussian
 * elimination and reads the coefficients from the last column; BerechneY then evaluates the cubic.
 * When Solve finds no unique solution, the constructor throws NotSupportedException.
 */
namespace CalvoNor.Net
{
    using System;

    internal class PolynomDrittenGrades : IFunktion
    {
        private readonly double m_A;

        private readonly double m_B;

        private readonly double m_C;

        private readonly double m_D;

        public PolynomDrittenGrades(VorgabePunkt punkt0, VorgabePunkt punkt1, VorgabePunkt punkt2, VorgabePunkt punkt3)
        {
            if (punkt0 == null)
            {
                throw new System.ArgumentNullException("punkt0");
            }

            if (punkt1 == null)
            {
                throw new System.ArgumentNullException("punkt1");
            }

            if (punkt2 == null)
            {
                throw new System.ArgumentNullException("punkt2");
            }

            if (punkt3 == null)
            {
                throw new System.ArgumentNullException("punkt3");
            }

            // Row layout per point is x^3, x^2, x, 1 | y, so after solving, column 4 holds A, B,
            // C, D in rows 0 to 3.
            var matrix = new double[4, 5];

            int row = 0;
            foreach (var punkt in new VorgabePunkt[]
                {
                    punkt0,
                    punkt1,
                    punkt2,
                    punkt3
                })
            {
                var spalte1 = Math.Pow(punkt.X, 3.0);
                var spalte2 = Math.Pow(punkt.X, 2.0);
                var spalte3 = punkt.X;
                var spalte4 = 1.0;
                var ergebniss = punkt.Y;

                matrix[row, 0] = spalte1;
                matrix[row, 1] = spalte2;
                matrix[row, 2] = spalte3;
                matrix[row, 3] = spalte4;
                matrix[row, 4] = ergebniss;
                ++row;
            }

            // Solve rewrites matrix in place and returns false when a zero pivot remains during
            // back substitution.
            if (!Solve(matrix))
            {
                throw new NotSupportedException();
            }

            m_A = matrix[0, 4];
            m_B = matrix[1, 4];
            m_C = matrix[2, 4];
            m_D = matrix[3, 4];
        }

        public double BerechneY(double x)
        {
            return m_A * Math.Pow(x, 3.0) + m_B * Math.Pow(x, 2.0) + m_C * x + m_D;
        }

        /// <summary>
        /// Gaussian elimination on an n x (n+1) augmented matrix, done in place; on success row i
        /// is reduced to the unit row with the i-th unknown in its last column. A singular system
        /// gives false instead of an exception.
        /// </summary>
        private static bool Solve(double[,] matrix)
        {
            int n = matrix.GetUpperBound(0) + 1;

            // Argument checking:
            if ((matrix == null) || (matrix.Length != (n * (n + 1))))
            {
                throw new ArgumentException("The algorithm must be provided with a (n x n+1) matrix.");
            }

            if (n < 1)
            {
                throw new ArgumentException("The matrix must at least have one row.");
            }

            // Pre-processing: making sure that the matrix is not singular
            for (int i = 0; i + 1 < n; i++)
            {
                if (matrix[i, i] == 0)
                {
                    // Find a non-zero value in the same column
                    int nonZeroPos = i + 1;
                    for (; nonZeroPos < n; nonZeroPos++)
                    {
                        if (matrix[nonZeroPos, i] != 0)
                        {
                            break;
                        }
                    }

                    if (matrix[nonZeroPos, i] != 0)
                    {
                        // Swap rows
                        var ad = new double[n + 1];
                        for (int r = 0; r < n + 1; r++)
                        {
                            ad[r] = matrix[nonZeroPos, r];
                            matrix[nonZeroPos, r] = matrix[i, r];
                            matrix[i, r] = ad[r];
                        }
                    }
                    else
                    {
                        // Matrix is singular!
                        return false;
                    }
                }
            }

            // Building triangular matrix
            for (int i = 0; i + 1 < n; i++)
            {
                for (int r = i + 1; r < n; r++)
                {
                    double a = matrix[i, i];
                    double b = matrix[r, i];
                    for (int c = 0; c < n + 1; c++)
                    {
                        matrix[r, c] = (matrix[r, c] * a) - (matrix[i, c] * b);
                    }
                }
            }

            // Eliminating unknowns from equations
            for (int i = n - 1; i >= 0; i--)
            {
                // Verifying that the matrix is not singular
                var a = matrix[i, i];
                // A zero diagonal means no unique solution, including zero pivots that the
                // elimination itself produced after the swap pass.
                if (a == 0)
                {
                    return false;
                }
                else
                {
                    for (int c = 0; c < n + 1; c++)
                    {
                        matrix[i, c] = matrix[i, c] / a;
                    }
                }

                for (int r = 0; r < i; r++)
                {
                    matrix[r, n] = matrix[r, n] - (matrix[r, i] * matrix[i, n]);
                    matrix[r, i] = 0;
                }
            }

            return true;
        }
    }
}
