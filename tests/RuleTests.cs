/*
 * Checks the game's rules: equations per grade, which insects spawn, score streaks and digit
 * display. Equations are tested on MathEquations directly. The rest go through Play.Game, which
 * picks a grade, presses Play and waits until Game Scene is loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Theory]
    [InlineData(1, " +  - ", 10)]
    [InlineData(2, " +  - ", 20)]
    [InlineData(3, " +  -  × ", 50)]
    [InlineData(4, " +  -  ×  ÷ ", 100)]
    [InlineData(5, " +  -  ×  ÷ ", 500)]
    public void EquationsFollowTheGradeAndAnswersStayNearAndDistinct(int grade, string operators, int sumMax)
    {
        // Seeding Random with the grade makes each row's 300 equations repeatable.
        Random.seed = grade;
        MathEquations equations = new MathEquations(grade);
        // For grade 4, range is 17, so 17 distinct answers come back with the right one first,
        // within 17 of it and never below 0.
        int range = grade * 3 + 5;
        var seen = new HashSet<string>();
        for (int i = 0; i < 300; i++)
        {
            equations.GenerateEquation(MathEquations.EXPRESSION.Find_Z, range);
            string op = equations.GetEquationOperator();
            int x = equations.GetXVaribale(), y = equations.GetYVaribale();
            int[] answers = equations.GetWrongAnswers();
            seen.Add(op);
            Assert.Equal(0, equations.RightAnswerIndex);
            Assert.Equal(GameTests.Solve(x, op, y), answers[0]);
            // For sums and differences, the larger of x and the answer stays within the grade's
            // cap, such as 20 at grade 2.
            if (op == " + " || op == " - ")
                Assert.InRange(System.Math.Max(x, answers[0]), 0, sumMax);
            Assert.Equal(range, answers.Distinct().Count());
            Assert.All(answers, a => Assert.InRange(a, System.Math.Max(0, answers[0] - range), answers[0] + range));
            Assert.All(new[] { x, y }.Concat(answers), n => Assert.InRange(n, 0, 999));
        }
        // Operators seen are joined in fixed order, so grade 3 must add multiplication and only
        // grade 4 and above add division.
        Assert.Equal(operators, string.Concat(new[] { " + ", " - ", " × ", " ÷ " }.Where(seen.Contains)));
    }

    [Fact]
    public void NextInsectCarriesTheAnswerWhenNoneIsOnScreen()
    {
        Play.Game(1);
        Play.Run(1.5f);
        // After the N key no right answer is on screen, so the next fly to appear within 5 s must
        // carry GameManager's current answer.
        Play.Key(KeyCode.N);
        Assert.Equal(0, Object.FindObjectOfType<AIManager>().m_nNumRightAnswersOnScreen);
        BasicFly[] before = Object.FindObjectsOfType<BasicFly>();
        Play.RunUntil(() => Object.FindObjectsOfType<BasicFly>().Length > before.Length, 5);
        BasicFly fresh = Object.FindObjectsOfType<BasicFly>().Except(before).Single();
        Assert.Equal(Object.FindObjectOfType<GameManager>().GetAnswer(), Play.Carried(fresh));
    }

    [Theory]
    [InlineData(1, Spawner.InsectType.eHornet, typeof(BasicFly))]
    [InlineData(1, Spawner.InsectType.eSpider, typeof(BasicFly))]
    [InlineData(2, Spawner.InsectType.eSpider, typeof(BasicFly))]
    [InlineData(2, Spawner.InsectType.eHornet, typeof(Hornet))]
    [InlineData(3, Spawner.InsectType.eHornet, typeof(BasicFly))]
    [InlineData(3, Spawner.InsectType.eSpider, typeof(Spider))]
    public void LowGradesGetFliesInPlaceOfHornetsAndSpiders(int grade, Spawner.InsectType asked, System.Type spawned)
    {
        // Per the data rows, grade 1 replaces both types with flies, grade 2 allows hornets only
        // and grade 3 spiders only.
        Play.Game(grade);
        Play.Run(5);
        // SpawnInsect must succeed, and a replacing fly still carries the number 7 that was passed
        // in.
        Assert.True(Object.FindObjectOfType<Spawner>().SpawnInsect(asked, 7));
        Engine.Frame();
        Insect insect = Object.FindObjectsOfType<Insect>().Last();
        Assert.IsType(spawned, insect);
        if (insect is BasicFly fly)
            Assert.Equal(7, Play.Carried(fly));
    }

    [Fact]
    public void StreakMultipliesScoreUntilALifeIsLost()
    {
        Play.Game(1);
        // Ten N presses reach 1700 and outline the third golden icon; LoseLife drops the outline
        // back to the first, so the next press adds only 100.
        for (int i = 0; i < 10; i++)
            Play.Key(KeyCode.N);
        Assert.Equal("1700", Play.Shown("Score Number"));
        Assert.Equal("golden outline", Play.Texture("Golden Icon 3"));
        Object.FindObjectOfType<GameManager>().LoseLife();
        Assert.Equal("golden outline", Play.Texture("Golden Icon 1"));
        Play.Key(KeyCode.N);
        Play.Run(0.02f);
        Assert.Equal("1800", Play.Shown("Score Number"));
    }

    [Fact]
    public void NumbersBecomeDigitsForZeroAndUpToThreeDigits()
    {
        Play.Game(1);
        GameManager game = Object.FindObjectOfType<GameManager>();
        BasicFly fly = Object.FindObjectOfType<BasicFly>();
        // Zero and one to three digits must render the same in the score, the equation read as
        // n×n= and the fly's digits.
        foreach (int n in new[] { 0, 7, 42, 305 })
        {
            game.m_score.ScoreToImage(n);
            game.m_numToImage.EquationToImage(n, 3, n);
            fly.m_insectNumber.SolutionToImageFly(n, 1);
            Engine.Frame();
            Assert.Equal(n.ToString(), Play.Shown("Score Number"));
            Assert.Equal(n + "×" + n + "=", Play.Shown("Equation Number"));
            Assert.Equal(n, Play.Carried(fly));
        }
        // No minus sprite: a negative answer shows its digits alone.
        foreach (int n in new[] { -5, -42 })
        {
            // Both the plain and the fly digit paths are checked for negatives.
            fly.m_insectNumber.SolutionToImage(n);
            Assert.Equal(-n, Play.Carried(fly));
            fly.m_insectNumber.SolutionToImageFly(n, 1);
            Assert.Equal(-n, Play.Carried(fly));
        }
    }
}
