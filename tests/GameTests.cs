/*
 * Drives the game through the host helpers Play and Engine and checks what the scenes then hold:
 * insects, textures, shown text, sounds and the totals in GlobalData. Each test starts a round
 * with Play.Game at a grade and advances it with runs, frames, keys and clicks. It then finds
 * objects afresh by type, tag or name, because a scene load replaces them. The tests keep one
 * GlobalData reference across scene loads and expect it to carry the totals. A destroyed object is
 * checked through the engine's implicit bool, which turns false once end-of-frame destruction has
 * run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Looked up on every read rather than kept, because a restart or scene change replaces the
    /// GameManager, and the old one then compares false.
    /// </summary>
    static GameManager Manager { get { return Object.FindObjectOfType<GameManager>(); } }

    /// <summary>
    /// First throws when no insect of type T is on screen and passes the filter, which fails the
    /// test; in the stub, on screen means an active object with |x| up to 8.9 and |y| up to 5.
    /// </summary>
    static T Visible<T>(System.Func<T, bool> fits = null) where T : Insect
    {
        return Object.FindObjectsOfType<T>().First(i => i.renderer.isVisible && (fits == null || fits(i)));
    }

    /// <summary>
    /// Works the equation as the game stores it, with the operator padded by spaces. Any operator
    /// other than the first three is taken as division, which must come out exact: 12 by 4 gives 3,
    /// while 13 by 4 fails the test.
    /// </summary>
    public static int Solve(int x, string op, int y)
    {
        switch (op)
        {
            case " + ": return x + y;
            case " - ": return x - y;
            case " × ": return x * y;
            default: Assert.Equal(0, x % y); return x / y;
        }
    }

    [Fact]
    public void BackgroundFollowsTheGrade()
    {
        Play.Game(4);
        Assert.Equal("grade 4 background", Play.Texture("Background"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void EquationIsDrawnAndItsAnswerKept(int grade)
    {
        Play.Game(grade);
        GameManager game = Manager;
        // The shown equation drops the operator's padding, so 7, " + " and 5 must read "7+5=".
        Assert.Equal(game.m_nFirstNumber + game.m_sOperator.Trim() + game.m_nSecondNumber + "=", Play.Shown("Equation Number"));
        Assert.Equal(Solve(game.m_nFirstNumber, game.m_sOperator, game.m_nSecondNumber), game.GetAnswer());
        Assert.Equal(game.GetAnswer(), game.m_nCorrectAnswer);
        // The answer slot's x is 0.8 per equation image plus 0.1 per answer digit: 4 images and an
        // answer of 12 give 3.2 + 0.2 = 3.4, compared to 3 decimal places.
        Assert.Equal(0.8f * game.m_numToImage.m_nNumImages + 0.1f * game.m_nCorrectAnswer.ToString().Length, game.m_vCorrectPosition.x, 3);
    }

    [Fact]
    public void WavesTopUpToTheCapFromBothSidesWithTheAnswerAmongThem()
    {
        Play.Game(1);
        var names = new System.Collections.Generic.HashSet<string>();
        // The cap of five is checked on every one of the 500 frames, not only at the end.
        for (int frame = 0; frame < 500; frame++)
        {
            Engine.Frame();
            Insect[] insects = Object.FindObjectsOfType<Insect>();
            Assert.True(insects.Length <= 5);
            names.UnionWith(insects.Select(i => i.gameObject.name));
        }
        BasicFly[] flies = Object.FindObjectsOfType<BasicFly>();
        Assert.Equal(5, flies.Length);
        // Only these two spawned names may ever appear, and both must appear.
        Assert.Equal(new[] { "Fly A(Clone)", "Fly B(Clone)" }, names.OrderBy(n => n));
        Assert.Contains(flies, f => Play.Carried(f) == Manager.GetAnswer());
        // At least one fly faces each way, as told by the sign of its x scale.
        Assert.Contains(flies, f => f.transform.localScale.x < 0);
        Assert.Contains(flies, f => f.transform.localScale.x > 0);
        // Each fly's first digit must stay within 2 units of the fly.
        Assert.All(flies, f => Assert.True(Vector3.Distance(f.transform.position, f.m_insectNumber.m_movingNumbers[0].transform.position) < 2));
    }

    [Fact]
    public void RightSwatSendsNumberToEquationThenScores()
    {
        Play.Game(1);
        Play.Run(3);
        GameObject[] equation = GameObject.FindGameObjectsWithTag("Equation Number");
        Vector3 slot = Manager.m_vCorrectPosition;
        BasicFly fly = Visible<BasicFly>(f => Play.Carried(f) == Manager.GetAnswer());
        float y = fly.transform.position.y;
        // A right swat must drop the fly by more than a unit and leave its rotation a unit
        // quaternion, its four squares summing to 1.
        Play.Click(fly.gameObject, 1.2f);
        Assert.True(fly.transform.position.y < y - 1);
        Quaternion tilt = fly.transform.rotation;
        Assert.Equal(1, tilt.x * tilt.x + tilt.y * tilt.y + tilt.z * tilt.z + tilt.w * tilt.w, 3);
        // Every carried digit sits at the height of the answer slot before the score changes.
        Assert.All(fly.m_insectNumber.m_movingNumbers, d => Assert.Equal(slot.y, d.transform.position.y));
        // The score stays blank at this point and reads 100 after one more run.
        Assert.Equal("", Play.Shown("Score Number"));
        Play.Run(1);
        Assert.Equal("100", Play.Shown("Score Number"));
        Assert.Equal(1, GlobalData.GetGlobalData().m_nTotalCorrect);
        // The old equation's objects have been destroyed, so each compares false, and a new
        // equation is shown.
        Assert.All(equation, g => Assert.False(g));
        Assert.NotEqual("", Play.Shown("Equation Number"));
    }

    [Fact]
    public void WrongSwatEnragesFlyAndCostsAHeart()
    {
        Play.Game(1);
        Play.Run(3);
        Play.Key(KeyCode.N);
        BasicFly fly = Visible<BasicFly>(f => Play.Carried(f) != Manager.GetAnswer());
        // A wrong swat enrages the fly, takes lives from 5 to 4, empties the fifth heart, darkens
        // the background past 0.45 alpha and breaks the run of rights.
        Play.Click(fly.gameObject, 0.02f);
        Assert.True(fly.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EnragedFly"));
        Assert.Equal(4, Manager.m_nLives);
        Assert.Equal("empty heart", Play.Texture("Heart 5"));
        Assert.Equal("heart", Play.Texture("Heart 4"));
        Assert.True(Manager.m_txBackground.color.a > 0.45f);
        Assert.Equal(0, GlobalData.GetGlobalData().m_nSequentialCorrect);
        float x = fly.transform.position.x;
        Play.Run(0.5f);
        // The enraged fly then moves about 1.5 units in x over Play.Run(0.5f), compared to one
        // decimal place.
        Assert.Equal(1.5f, System.Math.Abs(fly.transform.position.x - x), 1);
    }

    [Fact]
    public void EveryFifthRightInARowShowsBonusAndLightsAnIcon()
    {
        Play.Game(1);
        BonusPicker bonus = Object.FindObjectOfType<BonusPicker>();
        AudioSource audio = GameObject.FindWithTag("Audio").audio;
        // Key N counts as a right answer, so five presses make five in a row and bring the Good
        // bonus, its sound and the first golden icon.
        for (int i = 0; i < 5; i++)
            Play.Key(KeyCode.N);
        Assert.True(bonus.guiTexture.enabled);
        Assert.Equal("Good", bonus.guiTexture.texture.name);
        Assert.Contains(audio.Sounding, c => c.name == "good");
        Assert.Equal("golden fly", Play.Texture("Golden Icon 1"));
        Assert.Equal("golden outline", Play.Texture("Golden Icon 2"));
        // A run of 2 hides the bonus again; ten in a row then bring Great and light the second
        // icon.
        Play.Run(2);
        Assert.False(bonus.guiTexture.enabled);
        for (int i = 0; i < 5; i++)
            Play.Key(KeyCode.N);
        Assert.Equal("Great", bonus.guiTexture.texture.name);
        Assert.Contains(audio.Sounding, c => c.name == "great");
        Assert.Equal("golden fly", Play.Texture("Golden Icon 2"));
    }

    [Fact]
    public void FifteenInARowRunsTheGoldenRound()
    {
        Play.Game(1);
        Play.Run(3);
        // Fifteen in a row starts golden mode: the third icon lights, every basic fly and its
        // digits go, and the equation is blanked.
        for (int i = 0; i < 15; i++)
            Play.Key(KeyCode.N);
        AIManager ai = Manager.m_aiManager;
        Assert.True(ai.m_bGoldenMode);
        Assert.Equal("golden fly", Play.Texture("Golden Icon 3"));
        Assert.Empty(Object.FindObjectsOfType<BasicFly>());
        Assert.Empty(GameObject.FindGameObjectsWithTag("FlyNumber"));
        Assert.Equal("", Play.Shown("Equation Number"));

        Play.RunUntil(() => Object.FindObjectsOfType<GoldenFly>().Any(g => g.renderer.isVisible), 5);
        int score = int.Parse(Play.Shown("Score Number"));
        Play.Click(Visible<GoldenFly>().gameObject);
        // A golden fly adds 25 points and one to the golden total.
        Assert.Equal(score + 25, int.Parse(Play.Shown("Score Number")));
        Assert.Equal(1, GlobalData.GetGlobalData().m_nTotalGoldenFlies);

        // The wait is bounded by 90. When golden mode ends, no golden flies remain, the equation
        // and game music return, and the third icon goes back to an outline.
        Play.RunUntil(() => !ai.m_bGoldenMode, 90);
        Assert.Equal(0, ai.m_nGoldenFliesToSpawn);
        Assert.Empty(Object.FindObjectsOfType<GoldenFly>());
        Assert.NotEqual("", Play.Shown("Equation Number"));
        Assert.Equal("golden outline", Play.Texture("Golden Icon 3"));
        AudioSource music = GameObject.FindWithTag("Audio").audio;
        Assert.True(music.isPlaying && music.clip.name == "game music");
    }

    [Fact]
    public void HornetsHopAcrossFallWhenSwattedAndCostALifeWhenEscaping()
    {
        Play.Game(5);
        Play.RunUntil(() => Object.FindObjectsOfType<Hornet>().Any(h => h.renderer.isVisible), 60);
        Hornet escaping = Visible<Hornet>();
        var xs = new System.Collections.Generic.List<float>();
        // The escaping hornet must cost exactly one life, and its x is recorded every frame until
        // it goes.
        Assert.Equal(1, LivesLostAsItGoes(escaping, () => xs.Add(escaping.transform.position.x)));
        // Some pair of consecutive frames with equal x shows that the hops pause, and more than 15
        // units between first and last shows it crossed the 17.8-wide view.
        Assert.Contains(xs.Zip(xs.Skip(1), (a, b) => a == b), still => still);
        Assert.True(System.Math.Abs(xs.Last() - xs.First()) > 15);

        Play.RunUntil(() => Object.FindObjectsOfType<Hornet>().Any(h => h.renderer.isVisible), 90);
        Hornet swatted = Visible<Hornet>();
        float y = swatted.transform.position.y;
        Play.Click(swatted.gameObject, 0.5f);
        Assert.True(swatted.transform.position.y < y - 1);
        // A swatted hornet falls more than a unit and costs no life when it goes.
        Assert.Equal(0, LivesLostAsItGoes(swatted, () => { }));
    }

    // Runs until the insect is gone; the lives lost in the frame it went.
    static int LivesLostAsItGoes(Insect insect, System.Action eachFrame)
    {
        // lives keeps the count from the last frame the insect was alive, so a drop from 5 to 4 as
        // it leaves returns 1.
        int lives = 0;
        Play.RunUntil(() =>
        {
            eachFrame();
            if (insect)
                lives = Manager.m_nLives;
            return !insect;
        }, 90);
        return lives - Manager.m_nLives;
    }

    [Fact]
    public void SpidersDropScaledWebsThatClicksAndTimeRemove()
    {
        Play.Game(3);
        Play.RunUntil(() => Object.FindObjectOfType<SpiderWeb>() != null, 90);
        SpiderWeb web = Object.FindObjectOfType<SpiderWeb>();
        float size = web.transform.localScale.x;
        // Web scale lies between 0.5 and 1.5, and the collider width is 2.5 times it, so a scale
        // of 0.8 needs a width of 2.0.
        Assert.InRange(size, 0.5f, 1.5f);
        Assert.Equal(size * 2.5f, web.GetComponent<BoxCollider2D>().size.x, 3);
        Play.Click(web.gameObject);
        Assert.False(web);

        Play.RunUntil(() => Object.FindObjectOfType<SpiderWeb>() != null, 5);
        web = Object.FindObjectOfType<SpiderWeb>();
        // A web left unclicked must still be there after 59.5 of run and gone after 0.6 more.
        Play.Run(59.5f);
        Assert.True(web);
        Play.Run(0.6f);
        Assert.False(web);

        Spider spider = Visible<Spider>();
        float y = spider.transform.position.y;
        // A swatted spider falls more than a unit and is then removed within the bound of 10.
        Play.Click(spider.gameObject, 0.5f);
        Assert.True(spider.transform.position.y < y - 1);
        Play.RunUntil(() => !spider, 10);
    }

    [Fact]
    public void InsectLeavingTheViewIsRemovedAndItsSlotRefilled()
    {
        Play.Game(1);
        Play.Run(1);
        BasicFly fly = Object.FindObjectOfType<BasicFly>();
        NumberScript[] digits = fly.m_insectNumber.m_movingNumbers;
        // A fly left alone leaves the view and is destroyed along with all its digits; a run of 2
        // then brings the insects back to five.
        Play.RunUntil(() => !fly, 40);
        Assert.All(digits, d => Assert.False(d));
        Play.Run(2);
        Assert.Equal(5, Object.FindObjectsOfType<Insect>().Length);
    }

    [Fact]
    public void SwatMarkAppearsAtTheHitAndGoesAtDie()
    {
        Play.Game(1);
        Play.Run(3);
        BasicFly fly = Visible<BasicFly>();
        Vector3 at = fly.transform.position;
        // The swat mark appears exactly at the fly's position and must outlast 0.2 of run but not
        // 0.4.
        Play.Click(fly.gameObject, 0.02f);
        Swat swat = Object.FindObjectOfType<Swat>();
        Assert.Equal(at, swat.transform.position);
        Play.Run(0.2f);
        Assert.True(swat);
        Play.Run(0.2f);
        Assert.False(swat);
    }

    [Fact]
    public void PauseStopsAndHidesAndResumeUndoesIt()
    {
        Play.Game(1);
        Play.Run(2);
        GlobalData data = GlobalData.GetGlobalData();
        // One frame after the pause click, the menu is shown, the pause button is gone, the fade
        // is at half alpha, the equation is hidden and time scale is 0.
        Engine.Click(Play.Find("Pause"));
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Pause Menu"));
        Assert.Null(GameObject.Find("Pause"));
        Assert.Equal(0.5f, Play.Find("Pause Fade").guiTexture.color.a);
        Assert.Equal("", Play.Shown("Equation Number"));
        Assert.Equal(0, Time.timeScale);
        // The input delay must lie between 0.45 and 0.5 while paused, but is exactly 0.25 after
        // resuming.
        Assert.InRange(data.m_fAllowInputTimer, 0.45f, 0.5f);
        BasicFly fly = Object.FindObjectOfType<BasicFly>();
        Vector3 at = fly.transform.position;
        // A click while paused neither moves the fly nor makes a swat mark.
        Play.Click(fly.gameObject, 1);
        Assert.Equal(at, fly.transform.position);
        Assert.Null(Object.FindObjectOfType<Swat>());

        Engine.Click(Play.Find("Resume"));
        Engine.Frame();
        Assert.Null(GameObject.Find("Pause Menu"));
        Assert.NotNull(GameObject.Find("Pause"));
        Assert.Equal(0, Play.Find("Pause Fade").guiTexture.color.a);
        Assert.NotEqual("", Play.Shown("Equation Number"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.25f, data.m_fAllowInputTimer);
    }

    [Fact]
    public void RestartFromPauseClearsTotalsAndReloadsTheGame()
    {
        Play.Game(1);
        GlobalData data = GlobalData.GetGlobalData();
        Play.Key(KeyCode.N);
        data.m_nTotalCorrect = 3;
        data.m_nTotalGoldenFlies = 2;
        GameManager old = Manager;
        // Restart from the pause menu reloads Game Scene: the old manager compares false, time
        // runs again, and the kept GlobalData has its totals zeroed.
        Play.Click("Pause");
        Play.Click("Restart");
        Assert.Equal("Game Scene", Engine.SceneName);
        Assert.False(old);
        Assert.NotNull(Manager);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, data.m_nTotalCorrect + data.m_nTotalGoldenFlies + data.m_nSequentialCorrect);
    }

    [Fact]
    public void ReturnToMainMenuClearsRunAndSwitchesMusicByClickOrEscape()
    {
        Play.Game(2);
        GlobalData data = GlobalData.GetGlobalData();
        Play.Key(KeyCode.N);
        Play.Click("Pause");
        // Quitting to the menu resets the grade to -1, breaks the run, restores time scale and
        // plays title music; Escape on the pause menu does the same after a short run.
        Play.Click("Quit To Menu");
        Assert.Equal("Main Menu", Engine.SceneName);
        Assert.Equal(-1, data.m_nGrade);
        Assert.Equal(0, data.m_nSequentialCorrect);
        Assert.Equal(1, Time.timeScale);
        AudioSource music = GameObject.FindWithTag("Audio").audio;
        Assert.True(music.isPlaying && music.clip.name == "title music");

        Play.Game(2);
        Play.Click("Pause");
        Play.Key(KeyCode.Escape);
        Play.Run(0.1f);
        Assert.Equal("Main Menu", Engine.SceneName);
    }

    [Fact]
    public void KeyNMakesANewEquationAndAddsAScoreStep()
    {
        Play.Game(1);
        GameObject[] equation = GameObject.FindGameObjectsWithTag("Equation Number");
        Play.Key(KeyCode.N);
        Play.Run(0.02f);
        Assert.All(equation, g => Assert.False(g));
        // At grade 1 the new equation is four characters long, such as "3+4=".
        Assert.Equal(4, Play.Shown("Equation Number").Length);
        Assert.Equal("100", Play.Shown("Score Number"));
    }

    [Fact]
    public void LosingEveryLifeShowsResultsWithTotalsAndCountingScore()
    {
        Play.Game(1);
        GlobalData data = GlobalData.GetGlobalData();
        // Three N presses bring the score to 300 before the totals are set by hand.
        for (int i = 0; i < 3; i++)
            Play.Key(KeyCode.N);
        data.m_nTotalCorrect = 12;
        data.m_nTotalGoldenFlies = 3;
        // Each LoseLife empties the top full heart, from Heart 5 down to Heart 1, and leaves the
        // heart below it full.
        for (int lives = 4; lives >= 0; lives--)
        {
            Manager.LoseLife();
            Assert.Equal("empty heart", Play.Texture("Heart " + (lives + 1)));
            if (lives > 0)
                Assert.Equal("heart", Play.Texture("Heart " + lives));
        }
        // After the last life, Results Scene shows the set totals with the golden tally at its
        // anchor, then counts the score up: between 100 and 200 after 1.4 more of run, and 300
        // after 2 more.
        Play.Run(0.1f);
        Assert.Equal("Results Scene", Engine.SceneName);
        Assert.Equal(300, data.m_nScore);
        AudioSource music = GameObject.FindWithTag("Audio").audio;
        Assert.True(music.isPlaying && music.clip.name == "results music");
        Assert.Equal("12", Play.Shown("Tally_Fly"));
        Assert.Equal("3", Play.Shown("Tally_Golden"));
        Assert.Equal(GameObject.FindWithTag("Tally_Golden_Anchor").transform.position, GameObject.FindWithTag("Tally_Golden").transform.position);
        Play.Run(1.4f);
        Assert.InRange(int.Parse(Play.Shown("Tally_Score")), 100, 200);
        Play.Run(2);
        Assert.Equal("300", Play.Shown("Tally_Score"));

        // Restart from the results also clears the totals for the next game.
        Play.Click("Restart");
        Assert.Equal("Game Scene", Engine.SceneName);
        Assert.Equal(0, data.m_nTotalCorrect + data.m_nTotalGoldenFlies);
    }
}
