/*
 * Three IFunktion curve shapes, each built from given VorgabePunkt samples and then evaluated with
 * BerechneY. Gerade is a straight line through two points, PolynomDrittenGrades is a cubic through
 * four points, and Potenzfunktion is y = a·x^b through two points. The cubic finds its
 * coefficients by Gaussian elimination on a 4 x 5 augmented matrix.
 */
namespace CalvoNor.Net
{
    internal class Gerade : IFunktion
    {
        private readonly double m_M;
        private readonly double m_T;

        public double M
        {
            get { return m_M; }
        }

        public double T
        {
            get { return m_T; }
        }

        public Gerade(VorgabePunkt punkt1, VorgabePunkt punkt2)
        {
            // This gives the slope and intercept of the line through both points. For example,
            // (1,3) and (3,7) give M = 2 and T = 1. Equal X values give a double division result
            // instead of an exception.
            m_M = (punkt2.Y - punkt1.Y)/(punkt2.X - punkt1.X);
            m_T = punkt1.Y - punkt1.X*m_M;
        }

        public double BerechneY(double x)
        {
            return m_M*x + m_T;
        }
    }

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


            // Each row holds [x³, x², x, 1 | y] for one point. After solving, the last column
            // contains a, b, c and d in row order.
            var koeffma = new double[4,5];

            int i = 0;
            var pos = new VorgabePunkt[4] {punkt0, punkt1, punkt2, punkt3};
            foreach (var punkt in pos)
            {
                double a = System.Math.Pow(punkt.X, 3);
                double b = System.Math.Pow(punkt.X, 2);
                double c = punkt.X;
                double d = 1;
                double result = punkt.Y;
                koeffma[i, 0] = a;
                koeffma[i, 1] = b;
                koeffma[i, 2] = c;
                koeffma[i, 3] = d;
                koeffma[i, 4] = result;
                i++;
            }
            // This throws when no unique solution exists, for example when two points share the
            // same X.
            if (!Solve(koeffma))
            {
                throw new System.NotSupportedException();
            }
            m_A = koeffma[0, 4];
            m_B = koeffma[1, 4];
            m_C = koeffma[2, 4];
            m_D = koeffma[3, 4];
        }

        public double BerechneY(double x)
        {
            return m_A*System.Math.Pow(x, 3) + m_B*System.Math.Pow(x, 2) + m_C*x + m_D;
        }

        /// <summary>
        /// Solves the n x (n+1) augmented matrix in place and leaves the solution in the last
        /// column. It returns false when a zero pivot cannot be avoided.
        /// </summary>
        private static bool Solve(double[,] matrix)
        {
            int rows = matrix.GetUpperBound(0) + 1;
            // make sure all inputs are usable.
            if (matrix == null || matrix.Length != rows*(rows + 1))
            {
                throw new System.ArgumentException("The algorithm must be provided with a (n x n+1) matrix.");
            }
            if (rows < 1)
            {
                throw new System.ArgumentException("The matrix must at least have one row.");
            }

            // pivot the matrix 
            for (int i = 0; i + 1 < rows; i++)
            {
                // A zero on the diagonal is replaced by swapping in the first lower row that has a
                // nonzero entry in that column.
                if (matrix[i, i] == 0)
                {
                    int j = i + 1;
                    for (; j < rows; j++)
                    {
                        if (matrix[j, i] != 0)
                        {
                            break;
                        }
                    }
                    if (matrix[j, i] != 0)
                    {
                        // swap rows i, j
                        double[] swap = new double[rows + 1];
                        for (int l = 0; l < rows + 1; l++)
                        {
                            swap[l] = matrix[j, l];
                            matrix[j, l] = matrix[i, l];
                            matrix[i, l] = swap[l];
                        }
                    }
                    else
                    {
                        // no unique solution
                        return false;
                    }
                }
            }
            // create triangular matrix
            for (int k = 0; k + 1 < rows; k++)
            {
                for (int l = k + 1; l < rows; l++)
                {
                    double a = matrix[k, k];
                    double b = matrix[l, k];
                    for (int m = 0; m < rows + 1; m++)
                    {
                        // Row l is scaled by the pivot before row k times b is subtracted. This
                        // clears column k without dividing, at the cost of growing magnitudes.
                        matrix[l, m] = matrix[l, m]*a - matrix[k, m]*b;
                    }
                }
            }
            // back calculate
            for (int n = rows - 1; n >= 0; n--)
            {
                // Back substitution divides row n by its diagonal value, then removes column n
                // from the rows above using the now-known solution value.
                double a = matrix[n, n];
                if (a == 0)
                {
                    return false;
                }
                for (int m = 0; m < rows + 1; m++)
                {
                    matrix[n, m] /= a;
                }
                for (int l = 0; l < n; l++)
                {
                    matrix[l, rows] -= matrix[l, n]*matrix[n, rows];
                    matrix[l, n] = 0;
                }
            }
            return true;
        }
    }

    internal class Potenzfunktion : IFunktion
    {
        private readonly double m_A;
        private readonly double m_B;

        public Potenzfunktion(VorgabePunkt punkt1, VorgabePunkt punkt2)
        {
            if (punkt1 == null)
            {
                throw new System.ArgumentNullException("punkt1");
            }
            if (punkt2 == null)
            {
                throw new System.ArgumentNullException("punkt2");
            }
            // Both points give b = log(y1/y2) / log(x1/x2) and then a = y1 / x1^b. For example,
            // (2,8) and (4,32) give b = 2 and a = 2.
            m_B = System.Math.Log(punkt1.Y/punkt2.Y, punkt1.X/punkt2.X);
            m_A = punkt1.Y/System.Math.Pow(punkt1.X, m_B);
        }

        public double BerechneY(double x)
        {
            return m_A*System.Math.Pow(x, m_B);
        }
    }
}
