/*
 * Builds, in the engine stand-in, the scene that the game's scripts expect: the canvas with its
 * panels, every public field filled as the engine's inspector would, blank placeholder art, and the
 * table of buttons with the handler that the scene's OnClick wiring hands each tap to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds what Build makes: the scripts, the canvas, its panels in drawing order and the button
/// table that Click works on, keyed by command word.
/// </summary>
public sealed class Scene
{
    /// <summary> Sprite list sizes that the scripts read; every other list holds 3. </summary>
    private static readonly Dictionary<string, int> ListSizes = new Dictionary<string, int>
    {
        ["LineSprite"] = 9, ["LineShowSprites"] = 9,
        ["MainMonkeySpritesHelm"] = 25, ["MainMonkeySpritesNoHelm"] = 25,
        ["MainMonkeySpinSpritesHelm"] = 4, ["MainMonkeySpinSpritesNoHelm"] = 4,
        ["MainMonkeyWinSpritesHelm"] = 5, ["MainMonkeyWinSpritesNoHelm"] = 5,
        ["RiskMonkeySprites"] = 12, ["ThinkSprites"] = 4,
        ["RiskCard0"] = 13, ["RiskCard1"] = 13, ["RiskCard2"] = 13, ["RiskCard3"] = 13,
        ["SpinBtnSprites"] = 2, ["x3BtnSprites"] = 2, ["AutoBtnSprites"] = 2, ["LineINfo"] = 2,
        ["BetINfo"] = 2, ["TotalBetInputWinSprites"] = 2, ["PrizeList"] = 4
    };

    /// <summary>
    /// Controller, Bonus and Ads sit on one Scripts object outside the canvas, so hiding a panel
    /// never stops their frames.
    /// </summary>
    public MainController Controller;
    public Bonus Bonus;
    public ADmobTst Ads;
    public GameObject Canvas;

    /// <summary> The canvas's panels in drawing order. </summary>
    public readonly List<GameObject> Panels = new List<GameObject>();

    /// <summary>
    /// Keyed by command word, such as "spin" or "rope1", because several buttons share an object
    /// name (both confirm panels have a YesBtn); a repeated command would make Add throw.
    /// </summary>
    public readonly Dictionary<string, (Button Button, Action Handler)> Buttons =
        new Dictionary<string, (Button, Action)>();

    /// <summary>
    /// These are the panels made with blocking set; an active one refuses taps on the buttons of
    /// every panel added before it.
    /// </summary>
    private readonly List<GameObject> _blocking = new List<GameObject>();

    /// <summary>
    /// Hands a tap to the button's handler, unless the button is inactive, not interactable or
    /// covered by a blocking panel later in drawing order; says whether the tap was taken.
    /// </summary>
    public bool Click(string name)
    {
        var (button, handler) = Buttons[name];
        var panel = button.transform;
        // Climbs to the ancestor that is a direct child of the canvas, which is the button's
        // panel; for Card1 that is RiskRoundGO after one step.
        while (panel.parent != Canvas.transform)
            panel = panel.parent;
        // Only a later panel covers, since the index must be strictly greater: with MainMenu
        // (index 5) active, "spin" on Game (index 0) is refused, while "new" on MainMenu itself is
        // not.
        var covered = _blocking.Any(p => p.activeSelf && Panels.IndexOf(p) > Panels.IndexOf(panel.gameObject));
        // activeInHierarchy also refuses a button whose panel is hidden, such as card1 while
        // RiskRoundGO is off.
        if (!button.gameObject.activeInHierarchy || !button.interactable || covered)
            return false;
        // The handler runs at once; anything it waits for in a coroutine only goes on as
        // PlayerLoop.Step runs later frames.
        handler();
        return true;
    }

    /// <summary>
    /// The sprite lists are filled first, since the drums, lines and images take their first
    /// sprites from them, and then the panels are made in drawing order. No frame runs here, so the
    /// scripts' Start waits for the first PlayerLoop.Step.
    /// </summary>
    public static Scene Build()
    {
        var scene = new Scene();
        var scripts = new GameObject("Scripts");
        var main = scene.Controller = scripts.AddComponent<MainController>();
        var bonus = scene.Bonus = scripts.AddComponent<Bonus>();
        main.Admob = scene.Ads = scripts.AddComponent<ADmobTst>();
        scripts.AddComponent<WaitController>();
        // Every public List<Sprite> field of the two scripts is set by reflection, sized by
        // ListSizes or else 3: RiskCard0 gets RiskCard0[0] to RiskCard0[12].
        foreach (var script in new MonoBehaviour[] { main, bonus })
        foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(List<Sprite>)))
            field.SetValue(script, Sprites(field.Name, ListSizes.TryGetValue(field.Name, out var n) ? n : 3));
        main.AllSprites = Enumerable.Range(0, 9).Select(i => Sprite.Create(i.ToString())).ToList();
        main.RiskCardBack = Sprite.Create("RiskCardBack");
        main.Sounds = Enumerable.Range(0, 32).Select(i => new AudioClip { name = "Sounds[" + i + "]" }).ToList();

        scene.Canvas = new GameObject("Canvas");
        // Game is active and never blocks; as the first panel, every blocking panel lies above it.
        var game = scene.Panel("Game", false, true);

        main.Drums = new List<GameObject>();
        // Five drums sit at x -200 to 200, 100 apart, each with five symbols at y 200 down to
        // -200; Program prints children 1 to 3, the rows at y 100, 0 and -100.
        for (var i = 0; i < 5; i++)
        {
            var drum = Make("Drum" + i, game, -200 + 100 * i, 0);
            for (var k = 0; k < 5; k++)
                Make("Symbol" + k, drum, 0, 200 - 100 * k).AddComponent<Image>();
            main.Drums.Add(drum);
        }

        var lines = Make("Lines", game, 0, 0);
        // Nine lines, each with children Num0, Num1 and Line; child 2 gets LineShowSprites[i], so
        // that list needs all nine entries.
        for (var i = 0; i < 9; i++)
        {
            var line = Make("Line" + (i + 1), lines, 0, 0);
            foreach (var part in new[] { "Num0", "Num1", "Line" })
                Make(part, line, 0, 0).AddComponent<Image>();
            line.transform.GetChild(2).GetComponent<Image>().sprite = main.LineShowSprites[i];
        }

        main.MainMonkey = MakeImage("MainMonkey", game, main.MainMonkeySpritesNoHelm[0]);
        main.SpinBtn = scene.MakeButton("spin", "SpinBtn", game, main.StartSpin, main.SpinBtnSprites[0]);
        main.LineBtn = scene.MakeButton("lines", "LineBtn", game, main.ChangeLine, main.LineINfo[0]);
        main.BetBtn = scene.MakeButton("bet", "BetBtn", game, main.ChangeBet, main.BetINfo[0]);
        main.X2Btn = scene.MakeButton("x2", "X2Btn", game, main.RiskRound, main.x3BtnSprites[0]);
        main.AutoButton = scene.MakeButton("auto", "AutoButton", game, main.AutoPlay, main.AutoBtnSprites[0]);
        main.Help = scene.MakeButton("help", "Help", game, main.ShowInfo, null);
        scene.MakeButton("menu", "MenuBtn", game, main.GoMenu, null);
        main.LineTxt = MakeText("LineTxt", game, "9");
        main.BetTxt = new List<Text> { MakeText("BetTxt0", game, "1"), MakeText("BetTxt1", game, "1") };
        main.TotalBetTxt = MakeText("TotalBetTxt", game, "9");
        main.WinTxt = MakeText("WinTxt", game, "0");
        main.BalanceText = MakeText("BalanceText", game, "0");
        main.LineWinImage = MakeImage("LineWinImage", game, main.LineWinPrizeSprites[0]).GetComponent<Image>();
        main.TotalBetInputWinImage = MakeImage("TotalBetInputWinImage", game, main.TotalBetInputWinSprites[0])
            .GetComponent<Image>();

        var risk = main.RiskRoundGO = scene.Panel("RiskRoundGO", false);
        // Card0 is a plain image with no command; only cards 1 to 4 become buttons.
        main.RiskRoundCards = new List<GameObject> { MakeImage("Card0", risk, main.RiskCardBack) };
        main.RiskRoundCards[0].GetComponent<RectTransform>().sizeDelta = new Vector2(176f, 250f);
        for (var i = 1; i < 5; i++)
        {
            // Copies i so that each lambda keeps its own card: the loop variable is shared by
            // every pass, and capturing it would make all four buttons call ClickCard(5).
            var id = i;
            main.RiskRoundCards.Add(scene.MakeButton("card" + i, "Card" + i, risk, () => main.ClickCard(id),
                main.RiskCardBack).gameObject);
        }

        main.Pick = MakeImage("Pick", risk, null);
        main.Pick.SetActive(false);
        main.RiskMonkey = MakeImage("RiskMonkey", risk, main.RiskMonkeySprites[0]);
        main.Think = MakeImage("Think", risk, main.ThinkSprites[0]);
        main.Think.SetActive(false);
        main.RiskRoundTxt = MakeText("RiskRoundTxt", risk, "1");
        main.RiskText = MakeText("RiskText", risk, string.Empty);
        main.RiskText.gameObject.SetActive(false);

        // Active but above the screen, from where ShowInfo slides it in.
        main.InfoScreenGO = scene.Panel("InfoScreenGO", false, true);
        main.InfoScreenGO.AddComponent<Image>().sprite = main.InfoSprites[0];
        // Screen.height is 720 in this host, and Program lists the panel only while y is below it,
        // so at exactly 720 it does not count as shown.
        main.InfoScreenGO.transform.localPosition = new Vector2(0f, Screen.height);

        var bonusPanel = bonus.BonusGO = scene.Panel("BonusGO", true);
        // Ropes rope1 to rope5 call ClickRope(0) to ClickRope(4); the Select parameter is fresh
        // for each call, so unlike the card loop no copy is needed.
        bonus.RopeList = Enumerable.Range(0, 5)
            .Select(i => scene.MakeButton("rope" + (i + 1), "Rope" + i, bonusPanel, () => bonus.ClickRope(i), null)
                .gameObject).ToList();
        for (var i = 0; i < 5; i++)
            bonus.RopeList[i].transform.localPosition = new Vector2(-300 + 150 * i, 300);
        bonus.BonusMOnkey = MakeImage("BonusMOnkey", bonusPanel, bonus.MonkeyAfkNoHelm[0]);
        bonus.BonusMOnkey.transform.localPosition = new Vector2(0f, 100f);
        bonus.WinNumsPrefab = MakeText("WinNumsPrefab", bonusPanel, "0").gameObject;
        bonus.WinNumsPrefab.SetActive(false);

        var super = bonus.SuperBonusGO = scene.Panel("SuperBonusGO", true);
        bonus.SuperBonusMOnkey = MakeImage("SuperBonusMOnkey", super, bonus.SuperMonkeyChooseNoHelm[0]);
        bonus.SuperChooseGO = Enumerable.Range(0, 2)
            .Select(i => scene.MakeButton("super" + (i + 1), "Choice" + i, super, () => bonus.SuperChoose(i), null)
                .gameObject).ToList();
        bonus.SuperText = MakeText("SuperText", super, "0");
        bonus.SuperText.gameObject.SetActive(false);

        // MainMenu starts active and blocking, so after Build every tap on Game's buttons is
        // refused until a menu handler hides it.
        var menu = main.MainMenu = scene.Panel("MainMenu", true, true);
        main.MenuMonkey = MakeImage("MenuMonkey", menu, main.RiskMonkeySprites[0]);
        main.BestResultText = MakeText("BestResultText", menu, "0");
        main.ContinieBtn = scene.MakeButton("continue", "ContinieBtn", menu, main.Continue, null);
        scene.MakeButton("new", "NewGameBtn", menu, main.NewGame, null);
        scene.MakeButton("exit", "ExitBtn", menu, main.Exit, null);
        scene.MakeButton("more", "MoreGamesBtn", menu, bonus.MoreGames, null);
        scene.MakeButton("rate", "RateBtn", menu, bonus.RateGame, null);

        main.SureNewGame = scene.Panel("SureNewGame", true);
        scene.MakeButton("new-yes", "YesBtn", main.SureNewGame, () => main.SureNew(true), null);
        scene.MakeButton("new-no", "NoBtn", main.SureNewGame, () => main.SureNew(false), null);
        main.SureExit = scene.Panel("SureExit", true);
        scene.MakeButton("exit-yes", "YesBtn", main.SureExit, () => main.ExitGame(true), null);
        scene.MakeButton("exit-no", "NoBtn", main.SureExit, () => main.ExitGame(false), null);
        return scene;
    }

    /// <summary>
    /// Appends to Panels, so the order of these calls in Build is the drawing order that Click
    /// compares; a panel starts inactive unless active is set.
    /// </summary>
    private GameObject Panel(string name, bool blocking, bool active = false)
    {
        var panel = Make(name, Canvas, 0, 0);
        panel.SetActive(active);
        Panels.Add(panel);
        if (blocking)
            _blocking.Add(panel);
        return panel;
    }

    private Button MakeButton(string command, string name, GameObject parent, Action handler, Sprite sprite)
    {
        var button = MakeImage(name, parent, sprite).AddComponent<Button>();
        Buttons.Add(command, (button, handler));
        return button;
    }

    private static List<Sprite> Sprites(string list, int count) =>
        Enumerable.Range(0, count).Select(i => Sprite.Create(list + "[" + i + "]")).ToList();

    /// <summary>
    /// Parenting comes first: SetParent keeps the world position, so setting the position before it
    /// would subtract the parent's. Symbol0 of Drum0 thus ends at world (-200, 200).
    /// </summary>
    private static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent.transform);
        gameObject.transform.localPosition = new Vector2(x, y);
        return gameObject;
    }

    private static GameObject MakeImage(string name, GameObject parent, Sprite sprite)
    {
        var gameObject = Make(name, parent, 0, 0);
        gameObject.AddComponent<Image>().sprite = sprite;
        return gameObject;
    }

    private static Text MakeText(string name, GameObject parent, string text)
    {
        var label = Make(name, parent, 0, 0).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
