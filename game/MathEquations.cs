using UnityEngine;

/// <summary>
/// Makes the equation X op Y = Z for a grade and the answers the insects carry; the right answer
/// is always at RightAnswerIndex.
/// </summary>
public class MathEquations
{
    public enum EXPRESSION { Find_Z };

    public readonly int RightAnswerIndex = 0;

    // Operators in the order the grades unlock them, spelled as GameManager expects.
    private static readonly string[] m_asOperators = { " + ", " - ", " × ", " ÷ " };

    private int m_nGrade;
    private int m_nX;
    private int m_nY;
    private string m_sOperator;
    private int[] m_anAnswers;

    public MathEquations(int nGrade)
    {
        m_nGrade = nGrade;
    }

    public void GenerateEquation(EXPRESSION eExpression, int nRange)
    {
        // Grades 1 and 2 add and subtract, grade 3 multiplies too, grades 4 and 5 also divide.
        int nOperators = m_nGrade <= 2 ? 2 : m_nGrade == 3 ? 3 : 4;
        // Sums stay within 10, 20, 50, 100 and 500; products and quotients use factors up to 10,
        // or 12 in grade 5, so no number, wrong answers included, passes three digits.
        int nSumMax = m_nGrade <= 1 ? 10 : m_nGrade == 2 ? 20 : m_nGrade == 3 ? 50 : m_nGrade == 4 ? 100 : 500;
        int nFactorMax = m_nGrade >= 5 ? 12 : 10;
        int nZ = 0;

        m_sOperator = m_asOperators[Random.Range(0, nOperators)];

        switch (m_sOperator)
        {
            case " + ":
                m_nX = Random.Range(0, nSumMax + 1);
                m_nY = Random.Range(0, nSumMax - m_nX + 1);
                nZ = m_nX + m_nY;
                break;
            case " - ":
                // Y never exceeds X, so the answer is never below zero.
                m_nX = Random.Range(0, nSumMax + 1);
                m_nY = Random.Range(0, m_nX + 1);
                nZ = m_nX - m_nY;
                break;
            case " × ":
                m_nX = Random.Range(0, nFactorMax + 1);
                m_nY = Random.Range(0, nFactorMax + 1);
                nZ = m_nX * m_nY;
                break;
            default:
                // X is built from the answer, so the division always comes out whole.
                m_nY = Random.Range(1, nFactorMax + 1);
                nZ = Random.Range(0, nFactorMax + 1);
                m_nX = m_nY * nZ;
                break;
        }

        // The right answer first, then distinct wrong ones within nRange of it and not below zero.
        m_anAnswers = new int[nRange];
        m_anAnswers[RightAnswerIndex] = nZ;

        for (int i = 1; i < nRange; )
        {
            int nWrong = nZ + Random.Range(-nRange, nRange + 1);

            if (nWrong >= 0 && System.Array.IndexOf(m_anAnswers, nWrong, 0, i) < 0)
            {
                m_anAnswers[i] = nWrong;
                i++;
            }
        }
    }

    public string GetEquationOperator()
    {
        return m_sOperator;
    }

    public int GetXVaribale()
    {
        return m_nX;
    }

    public int GetYVaribale()
    {
        return m_nY;
    }

    public int[] GetWrongAnswers()
    {
        return m_anAnswers;
    }
}
