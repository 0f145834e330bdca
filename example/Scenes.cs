/*
 * Builds the five scenes in code and registers them under the indices and names the engine loads
 * by. Each builder creates plain game objects through Make, adds components and fills their public
 * fields directly. Textures and sprites are made from names, and clips from names and lengths.
 * Helpers build the recurring pieces: Button makes GUI buttons, Insect and Fly make insects with
 * their swat effects, and NumberPrefab and Numbers make digit displays. Objects handed to
 * Engine.Prefab become assets outside the scene, so only the rest is woken, updated and listed.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes the scripts load, built in code as the engine would load them from its editor, with
/// named placeholders for art and sound. GUI elements sit in screen units (0 to 1), insects in
/// world units.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Engine.Start(0) in Program loads this scene first. Scene names given as strings
        // elsewhere, such as "Game Scene", must match these names exactly, because
        // Engine.RequestLoad throws on an unknown name.
        Engine.AddScene(0, "Logo", Logo);
        Engine.AddScene(1, "Splash", () => Make("Splash").AddComponent<Splash_Handler>());
        Engine.AddScene(2, "Main Menu", MainMenu);
        Engine.AddScene(3, "Game Scene", GameScene);
        Engine.AddScene(4, "Results Scene", ResultsScene);
    }

    static void Logo()
    {
        // The audio object becomes a prefab, so it is neither listed nor messaged until a copy is
        // made.
        Make("Logo").AddComponent<VideoPlay>().audioObject = AudioPrefab();
    }

    static void MainMenu()
    {
        // Only this scene creates GlobalData. GameScene creates none and asks
        // GlobalData.GetGlobalData() for it when it is built.
        GlobalData data = Make("Global Data").AddComponent<GlobalData>();
        data.m_vFirstGradeFlyScale = new Vector3(1.4f, 1.4f, 1);
        data.m_vSecondGradeFlyScale = new Vector3(1.2f, 1.2f, 1);
        data.m_vFirstGradeNumberScale = new Vector3(1.3f, 1.3f, 1);
        data.m_vSecondGradeNumberScale = new Vector3(1.15f, 1.15f, 1);
        data.m_fTitleMusicOffset = 2;

        GameObject music = Make("Title Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<TitleMusicPlayer>().m_acMusic = new AudioClip("title music", 60);
        Make("Video").AddComponent<VideoPlay>().audioObject = AudioPrefab();

        GameObject main = Make("Main Menu");
        GameObject howTo = Make("How To Play Menu");
        GameObject credits = Make("Credits Menu");
        // The options menu sits at the screen centre and starts inactive. Engine.Live and
        // AwakeTree skip inactive hierarchies, so the menu and all its buttons stay unlisted and
        // un-awoken until something activates it.
        GameObject options = Make("Options Menu", null, 0.5f, 0.5f);
        options.SetActive(false);

        for (int i = 1; i <= 5; i++)
            Button<Grade_Selection_Button>("Grade " + i, main, 0.1f + 0.15f * i, 0.5f).m_nGrade = i;
        Play_Button play = Button<Play_Button>("Play", main, 0.5f, 0.3f);
        // Despite the m_n prefix this is a scene name, matched against the names registered above.
        play.m_nNewScene = "Game Scene";
        play.m_acMouseClickAudio = Click();
        play.m_bScaleButton = true;
        play.m_v3SelectedSize = new Vector3(1.2f, 1.2f, 1);
        Button<Exit_Button>("Exit", main, 0.9f, 0.1f).m_acMouseClickAudio = Click();
        Transition_Button toHowTo = Button<Transition_Button>("How To Play", main, 0.2f, 0.1f);
        toHowTo.m_menu = main;
        toHowTo.m_newMenu = howTo;
        Transition_Button toCredits = Button<Transition_Button>("Credits", main, 0.4f, 0.1f);
        toCredits.m_menu = main;
        toCredits.m_newMenu = credits;
        User_Choice_Button toOptions = Button<User_Choice_Button>("Options", main, 0.6f, 0.1f);
        toOptions.m_menu = main;
        toOptions.m_otherMenu = options;

        // The options menu runs its buttons through a ButtonManager; they grow when selected.
        Mute_Button mute = Button<Mute_Button>("Mute", options, 0.3f, 0.5f);
        mute.m_txOn = new Texture("sound on");
        mute.m_txOff = new Texture("sound off");
        // Mute_Button shows its own on/off icon, so it has no default or hover texture.
        mute.m_Default = mute.m_Hover = null;
        URL_Button store = Button<URL_Button>("Store", options, 0.5f, 0.5f);
        User_Choice_Button back = Button<User_Choice_Button>("Back", options, 0.7f, 0.5f);
        back.m_menu = options;
        back.m_otherMenu = main;
        // The loop and the ButtonManager receive the same three instances, so the settings below
        // are the ones the manager sees.
        BaseButton[] optionButtons = { mute, store, back };
        foreach (BaseButton button in optionButtons)
        {
            button.m_bScaleButton = true;
            button.m_v3SelectedSize = new Vector3(1.2f, 1.2f, 1);
            button.m_acMouseClickAudio = Click();
            // Each button gets its own clip objects, since every call and expression here creates
            // a new one.
            button.m_acMouseEnterAudio = new AudioClip("hover", 1);
            button.m_acMouseExitAudio = new AudioClip("leave", 0.3f);
        }
        Gui(options, "options panel");
        options.AddComponent<ButtonManager>().m_arrMenuButtons = optionButtons;

        HowToPlayManager slides = howTo.AddComponent<HowToPlayManager>();
        // Three slide textures, "slide 1" to "slide 3", in order.
        slides.m_tSlides = Enumerable.Range(1, 3).Select(i => new Texture("slide " + i)).ToArray();
        slides.m_gBGImage = Make("Slide", howTo, 0.5f, 0.5f);
        // The slide image starts without a texture, so Program does not list it until a texture is
        // assigned.
        Gui(slides.m_gBGImage, null);
        foreach (bool next in new[] { true, false })
        {
            HowToPlayButton step = Button<HowToPlayButton>(next ? "Next" : "Previous", howTo, next ? 0.8f : 0.2f, 0.1f);
            step.m_bIsNextButton = next;
            step.m_mManager = slides;
            // Both the Next and Previous buttons are given the Main Menu scene name.
            step.m_nNewScene = "Main Menu";
        }

        // The roll starts at the bottom edge, y 0. Names are its children, Ann at y 0 and Ben at y
        // -0.1 below her.
        GameObject scroller = Make("Credits Roll", credits, 0.5f, 0);
        Gui(scroller, "credits");
        scroller.AddComponent<CreditsScroller>();
        foreach (string member in new[] { "Ann", "Ben" })
        {
            GameObject name = Make(member, scroller, 0.5f, member == "Ann" ? 0 : -0.1f);
            Gui(name, member);
            GameObject photo = Make(member + " Photo", credits, 0.2f, 0.5f);
            Gui(photo, member + " photo");
            // Each photo starts hidden and is a child of the credits menu, not of the roll. The
            // CreditName on each name holds only its own photo.
            photo.SetActive(false);
            name.AddComponent<CreditName>().m_memberImage = photo;
        }
        Button<Return_to_MainMenu>("Credits Back", credits, 0.9f, 0.1f);

        // Title flies cross the menu with no game manager.
        BasicFly[] titleFly = { Fly("Title Fly", Digits<Sprite>(), NumberPrefab<SpriteRenderer>("FlyNumber")) };
        foreach (bool right in new[] { false, true })
        {
            // Title spawners sit just outside the world view at x -9.5 and 9.5. The left one is at
            // y 2 and the right one at y -2, and the right one starts with an offset of 2.
            Spawner spawner = Make(right ? "Right Title Spawner" : "Left Title Spawner", null, right ? 9.5f : -9.5f, right ? -2 : 2).AddComponent<Spawner>();
            spawner.m_bIndependent = true;
            spawner.m_bRightSpawner = right;
            spawner.m_fTimeBetweenSpawns = 4;
            spawner.m_fOffsetStart = right ? 2 : 0;
            spawner.m_flyPrefab = titleFly;
            spawner.m_GlobalData = data;
        }
    }

    static void GameScene()
    {
        BackgroundPicker background = Make("Background", null, 0.5f, 0.5f).AddComponent<BackgroundPicker>();
        // Without a texture the background is unlisted until one is set.
        Gui(background.gameObject, null);
        background.m_tGrade1 = new Texture("grade 1 background");
        background.m_tGrade2 = new Texture("grade 2 background");
        background.m_tGrade3 = new Texture("grade 3 background");
        background.m_tGrade4 = new Texture("grade 4 background");
        background.m_tGrade5 = new Texture("grade 5 background");

        GameObject manager = Make("Game Manager");
        manager.AddComponent<AudioSource>();
        GameManager game = manager.AddComponent<GameManager>();
        game.m_txBackground = Gui(Make("Damage Flash", null, 0.5f, 0.5f), "flash");
        // Grey with alpha 0, so the flash starts invisible and is not listed by Program.
        game.m_txBackground.color = new Color(0.73f, 0.73f, 0.73f, 0);
        game.m_numToImage = Numbers("Equation", "Equation Number", 0.9f);
        game.m_numToImage.m_atxOperators = new[] { "=", "+", "-", "×", "÷" }.Select(s => new Texture(s)).ToArray();
        game.m_score = Numbers("Score", "Score Number", 0.95f);
        // Five hearts at x 0.05 to 0.25 along y 0.95. For example, i = 4 gives 0.05 + 0.2 = 0.25.
        game.m_aLives = Enumerable.Range(0, 5).Select(i => Gui(Make("Heart " + (i + 1), null, 0.05f + 0.05f * i, 0.95f), "heart").gameObject).ToArray();
        // Three golden-fly outlines at x 0.05 to 0.15, one row lower at y 0.88.
        game.m_aGoldenFlies = Enumerable.Range(0, 3).Select(i => Gui(Make("Golden Icon " + (i + 1), null, 0.05f + 0.05f * i, 0.88f), "golden outline").gameObject).ToArray();
        game.m_txEmptyHeart = new Texture("empty heart");
        game.m_txGoldenOutline = new Texture("golden outline");
        game.m_txGoldenFly = new Texture("golden fly");
        game.m_acIncorrectAnswer = new AudioClip("wrong", 0.5f);
        game.m_acCorrectAnswer = new AudioClip("right", 0.5f);
        game.m_acGameMusic = new AudioClip("game music", 90);
        game.m_acGoldenMode = new AudioClip("golden mode", 5);

        BonusPicker bonus = Make("Bonus", null, 0.5f, 0.6f).AddComponent<BonusPicker>();
        Gui(bonus.gameObject, null);
        bonus.m_gameManager = game;
        bonus.m_tGood = new Texture("Good");
        bonus.m_tGreat = new Texture("Great");
        bonus.m_tAwesome = new Texture("Awesome");
        bonus.m_acGood = new AudioClip("good", 1);
        bonus.m_acGreat = new AudioClip("great", 1);
        bonus.m_acAwesome = new AudioClip("awesome", 1);

        GameObject ai = Make("AI Manager");
        ai.AddComponent<AudioSource>();
        game.m_aiManager = ai.AddComponent<AIManager>();
        game.m_aiManager.m_gameManager = game;

        // One digit set and one digit prefab are shared by both flies.
        Sprite[] digits = Digits<Sprite>();
        NumberScript flyDigit = NumberPrefab<SpriteRenderer>("FlyNumber");
        BasicFly[] flies = { Fly("Fly A", digits, flyDigit), Fly("Fly B", digits, flyDigit) };
        Hornet hornet = Insect<Hornet>("Hornet");
        Spider spider = Insect<Spider>("Spider");
        spider.m_acSpawnWeb = new AudioClip("web", 0.3f);
        GameObject web = Make("Web");
        web.AddComponent<SpriteRenderer>().sprite = new Sprite("web");
        web.AddComponent<BoxCollider2D>();
        spider.m_webPrefab = web.AddComponent<SpiderWeb>();
        GoldenFly golden = Insect<GoldenFly>("Golden Fly");
        // Each of these becomes an asset. The flies are made prefabs inside Fly and each swat
        // inside Insect.
        foreach (GameObject prefab in new[] { hornet.gameObject, spider.gameObject, web, golden.gameObject })
            Engine.Prefab(prefab);

        // ToArray runs the lambda at once, so the left spawner is created before the right and
        // both exist when the array is stored.
        game.m_aiManager.m_spawners = new[] { false, true }.Select(right =>
        {
            Spawner spawner = Make(right ? "Right Spawner" : "Left Spawner", null, right ? 9.5f : -9.5f, right ? -1.5f : 1.5f).AddComponent<Spawner>();
            spawner.m_bRightSpawner = right;
            // The spawner takes the GlobalData from GetGlobalData() at build time rather than from
            // a field of this scene.
            spawner.m_GlobalData = GlobalData.GetGlobalData();
            spawner.m_flyPrefab = flies;
            spawner.m_hornetPrefab = hornet;
            spawner.m_spiderPrefab = spider;
            spawner.m_goldenFlyPrefab = golden;
            spawner.m_acHornetSpawn = new AudioClip("hornet", 1);
            return spawner;
        }).ToArray();

        GameObject popup = Make("Pause Menu", null, 0.5f, 0.5f);
        Gui(popup, "pause popup");
        GameObject pauseBar = Make("Pause Bar");
        Button<Pause_Button>("Pause", pauseBar, 0.95f, 0.95f).m_pauseMenu = popup;
        Button<Resume_Button>("Resume", popup, 0.5f, 0.6f).m_menu = pauseBar;
        Button<Restart_Button>("Restart", popup, 0.5f, 0.5f);
        Button<Return_to_MainMenu>("Quit To Menu", popup, 0.5f, 0.4f).mainMenuAudio = new AudioClip("title music", 60);
        GameObject fade = Make("Pause Fade", null, 0.5f, 0.5f);
        // The fade is found by its tag. It starts fully transparent black, so it is not listed.
        fade.tag = "PauseFade";
        Gui(fade, "fade").color = new Color(0, 0, 0, 0);
    }

    static void ResultsScene()
    {
        // The results display has its digit prefab tagged "Untagged".
        NumberToImage results = Numbers("Results", "Untagged", 0);
        results.m_bResultsScreenHandler = true;
        results.m_resultBGM = new AudioClip("results music", 30);
        string[] anchors = { "Tally_Fly_Anchor", "Tally_Golden_Anchor", "Tally_Score_Anchor" };
        for (int i = 0; i < anchors.Length; i++)
            Make(anchors[i].Replace('_', ' '), null, 0.6f, 0.6f - 0.1f * i).tag = anchors[i];
        Button<Restart_Button>("Restart", null, 0.3f, 0.1f);
        Button<Return_to_MainMenu>("Quit To Menu", null, 0.7f, 0.1f).mainMenuAudio = new AudioClip("title music", 60);
    }

    /// <summary>
    /// Without arguments an object is a root at the origin. Coordinates are screen units for GUI
    /// objects and world units for insects.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        g.transform.parent = parent != null ? parent.transform : null;
        return g;
    }

    /// <summary>
    /// A null name leaves the texture empty, and Program.Image then treats the object as unseen.
    /// </summary>
    static GUITexture Gui(GameObject g, string texture)
    {
        GUITexture gui = g.AddComponent<GUITexture>();
        gui.texture = texture != null ? new Texture(texture) : null;
        return gui;
    }

    static AudioClip Click() { return new AudioClip("click", 0.3f); }

    /// <summary>
    /// Each call makes a new prefab tagged "Audio", so Logo and the menu's video each get their
    /// own.
    /// </summary>
    static GameObject AudioPrefab()
    {
        GameObject audio = Make("Audio");
        audio.tag = "Audio";
        audio.AddComponent<AudioSource>();
        Engine.Prefab(audio);
        return audio;
    }

    /// <summary>
    /// A button gets an AudioSource and an empty GUITexture, plus two textures named after it: the
    /// plain one and one with " lit" appended. Since the GUITexture starts empty, Program lists the
    /// button only once a texture is put on it.
    /// </summary>
    static T Button<T>(string name, GameObject parent, float x, float y) where T : BaseButton, new()
    {
        GameObject g = Make(name, parent, x, y);
        g.AddComponent<AudioSource>();
        Gui(g, null);
        T button = g.AddComponent<T>();
        button.m_Default = new Texture(name);
        button.m_Hover = new Texture(name + " lit");
        return button;
    }

    static T[] Digits<T>() where T : Object
    {
        // T must have a public constructor taking a string. Index i holds "digit i", so the array
        // index is the digit it shows.
        return Enumerable.Range(0, 10).Select(i => (T)System.Activator.CreateInstance(typeof(T), "digit " + i)).ToArray();
    }

    // A digit shown as a GUITexture, or as a sprite beside a fly.
    static NumberScript NumberPrefab<TImage>(string tag) where TImage : Component, new()
    {
        // NumberScript is added after Engine.Prefab, but it still belongs to the asset object
        // because the asset flag is on the game object.
        GameObject digit = Make("Digit");
        digit.tag = tag;
        digit.AddComponent<TImage>();
        Engine.Prefab(digit);
        return digit.AddComponent<NumberScript>();
    }

    static NumberToImage Numbers(string name, string tag, float y)
    {
        // Digit displays are centred horizontally at x 0.5. Only the height varies.
        NumberToImage numbers = Make(name, null, 0.5f, y).AddComponent<NumberToImage>();
        numbers.m_atxNumbers = Digits<Texture>();
        numbers.m_numPrefab = NumberPrefab<GUITexture>(tag);
        return numbers;
    }

    static T Insect<T>(string name) where T : Insect, new()
    {
        GameObject g = Make(name);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        g.AddComponent<AudioSource>();
        // The insect's Animator has one state named after the insect, with length 1.
        g.AddComponent<Animator>().AddState(name, 1);
        T insect = g.AddComponent<T>();
        insect.m_acHit = new AudioClip("hit", 0.2f);
        // Every insect builds its own swat prefab with a 0.3-length "Swat" state and a "Die" state
        // of length 0.
        GameObject swat = Make("Swat");
        swat.AddComponent<SpriteRenderer>().sprite = new Sprite("swat");
        Animator animator = swat.AddComponent<Animator>();
        animator.AddState("Swat", 0.3f);
        animator.AddState("Die", 0);
        insect.m_swatPrefab = swat.AddComponent<Swat>();
        Engine.Prefab(swat);
        return insect;
    }

    static BasicFly Fly(string name, Sprite[] digits, NumberScript digit)
    {
        // Insect does not make the insect a prefab; Fly does it below, after adding the number
        // child.
        BasicFly fly = Insect<BasicFly>(name);
        fly.m_v2NumberOffset = new Vector2(0.4f, 0.5f);
        // The number display is a child of the fly, so the recursive Engine.Prefab call marks it
        // as an asset too.
        fly.m_insectNumber = Make("Number", fly.gameObject).AddComponent<NumberToImage>();
        fly.m_insectNumber.m_aspNumbers = digits;
        fly.m_insectNumber.m_numPrefab = digit;
        Engine.Prefab(fly.gameObject);
        return fly;
    }
}
