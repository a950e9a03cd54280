/*
 * Runs a five-reel, nine-line slot game with a card-doubling round, a main menu and a sliding info
 * panel, and drives every timed step from a tick-counted FixedUpdate. StartSpin takes the stake
 * and sets the reels moving; Move scrolls and recycles symbols, a timed cascade of Stop flags
 * halts the reels left to right, StopAnimation bounces each stopped reel, and the last bounce
 * calls CheckWin, which fills _winList through WinSome. FixedUpdate then reveals the wins line by
 * line and calls Decide, after which the player collects through StartSpin or doubles through
 * RiskRound, ClickCard, ShowAllCards, NewRiskRound and RiskEnd. Phases that run at the same time
 * advance the shared _delay and _delayEnd counters. EndSpin resets the spin state and writes
 * balance and best result through Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MainController : MonoBehaviour
{
    public ADmobTst Admob;
    public Button AutoButton;
    public GameObject SureNewGame;
    public GameObject MainMenu;
    public Button ContinieBtn;
    public GameObject MenuMonkey;
    public Text BestResultText;

    public List<AudioClip> Sounds;
    /// <summary>
    /// Start appends three sources, and the code addresses them as index 0 for button and effect
    /// clips, index 1 for the looping reel and collect sound, and index 2 for the bonus clip; those
    /// indices only hold if the list is empty before Start runs.
    /// </summary>
    public List<AudioSource> _audio = new List<AudioSource>();

    public Sprite RiskCardBack;

    public List<Sprite> SpinBtnSprites;
    public List<Sprite> x3BtnSprites;

    /// <summary>
    /// The four suit lists of the doubling round; ClickCard and ShowAllCards rank a card by its
    /// index inside its own list and compare those indices, so a higher index counts as a higher
    /// card.
    /// </summary>
    public List<Sprite> RiskCard0;
    public List<Sprite> RiskCard1;
    public List<Sprite> RiskCard2;
    public List<Sprite> RiskCard3;
    public List<Sprite> RiskMonkeySprites;
    public GameObject Think;
    public List<Sprite> ThinkSprites;
    public GameObject RiskMonkey;

    public List<Sprite> TotalBetInputWinSprites;
    public List<Sprite> InfoSprites;
    public List<Sprite> LineINfo;
    public List<Sprite> BetINfo;
    public List<Sprite> AutoBtnSprites;
    public List<Sprite> BonusAnimMOnkey;

    public Button LineBtn;
    public Button BetBtn;
    public Button X2Btn;
    public Button SpinBtn;
    public Button Help;

    public GameObject RiskRoundGO;
    public GameObject Pick;
    public List<GameObject> RiskRoundCards;

    /// <summary>
    /// Full symbol set: each reel's pool starts as a copy of it, its first eight entries are the
    /// substitutes tried for the wild "6" in CheckWin, and entry 8 is put back on bonus tiles by
    /// EndSpin.
    /// </summary>
    public List<Sprite> AllSprites;
    /// <summary>
    /// Indexed like Lines: StartSpin and ChangeLine put the LineSprite image on a line, while
    /// EndSpin and the line-preview timer switch active lines to their LineShowSprites image.
    /// </summary>
    public List<Sprite> LineSprite;
    public List<Sprite> LineShowSprites;

    public List<Sprite> LineWinPrizeSprites;


    /// <summary>
    /// Bet steps cycled by ChangeBet and searched from the top by NoMoney; the total stake is
    /// always the bet times the line count (_currentLine * 2 + 1).
    /// </summary>
    private readonly List<int> betList = new List<int>
        { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 50, 100, 200 };

    /// <summary>
    /// stopAnim and stopAnimStage are parallel lists: entry i is a stopped reel's drum and its
    /// bounce stage 0 to 2, so both are always added and removed together.
    /// </summary>
    private readonly List<GameObject> stopAnim = new List<GameObject>();
    private readonly List<int> stopAnimStage = new List<int>();
    private List<Sprite> _mainMonkeySprites;
    private List<Sprite> _mainMonkeySpinSprites;
    private List<Sprite> _mainMonkeyWinSprites;
    public List<Sprite> MainMonkeySpritesHelm;
    public List<Sprite> MainMonkeySpinSpritesHelm;
    public List<Sprite> MainMonkeyWinSpritesHelm;

    public List<Sprite> MainMonkeySpritesNoHelm;
    public List<Sprite> MainMonkeySpinSpritesNoHelm;
    public List<Sprite> MainMonkeyWinSpritesNoHelm;

    public GameObject SureExit;


    /// <summary>
    /// ElementList[i] holds reel i's tile objects from top to bottom; Move keeps that order by
    /// reinserting each recycled tile at index 0, and CheckWin reads the rows by these indices.
    /// </summary>
    private List<List<GameObject>> ElementList = new List<List<GameObject>>();
    /// <summary>
    /// AvailableSprites[i] is reel i's pool of symbols not currently shown on that reel, so a
    /// sprite never appears twice on one reel at once; Move puts a tile's old sprite back before
    /// drawing its new one.
    /// </summary>
    private List<List<Sprite>> AvailableSprites = new List<List<Sprite>>();

    public List<GameObject> Drums;
    /// <summary>
    /// move[i] is true while reel i scrolls; the five entries match five drums, and StartSpin sets
    /// all of them together.
    /// </summary>
    private List<bool> move = new List<bool> { false, false, false, false, false };
    /// <summary>
    /// Y position at which a falling tile wraps back to the top, taken at start from reel 0's fifth
    /// tile.
    /// </summary>
    private float _endPlace;


    /// <summary>
    /// Rest positions of each reel's tiles in starting ElementList order; Move snaps a reel onto
    /// them when it stops, so every stop ends in the same layout.
    /// </summary>
    private List<List<Vector2>> _allCoords = new List<List<Vector2>>();

    /// <summary>
    /// One entry per payline, built from the children of the "Lines" object; entry i is line number
    /// i + 1, and Active marks the lines the current stake covers.
    /// </summary>
    private List<LineModel> Lines = new List<LineModel>();

    /// <summary>
    /// Distance every scrolling tile moves per tick, also the base for the bounce step sizes in
    /// StopAnimation.
    /// </summary>
    private float _speed;
    /// <summary>
    /// Single tick counter shared by the line preview, the reel-stop cascade, the win reveal, the
    /// win-number blink and the take/double blink; each phase resets it to 0 when it fires.
    /// </summary>
    private int _delay;
    /// <summary>
    /// Shared by the wait before reel 0 is told to stop and by the risk-text blink; RiskEnd and
    /// StartSpin reset it.
    /// </summary>
    private int _delayEnd;
    /// <summary>
    /// True from the start of a spin until EndSpin; while set, a Spin press stops the reels instead
    /// of starting a new spin.
    /// </summary>
    private bool _endSpin;
    private bool _waitEnd;


    /// <summary>
    /// Stop[i] asks reel i to halt the next time one of its tiles reaches the wrap point; EndSpin
    /// clears all five.
    /// </summary>
    public List<bool> Stop = new List<bool> { false, false, false, false, false };

    public Text LineTxt;
    public Text BalanceText;
    public Text TotalBetTxt;
    public List<Text> BetTxt;
    public Text WinTxt;

    public Text RiskRoundTxt;

    public Image LineWinImage;
    public Image TotalBetInputWinImage;

    private List<Wins> _winList = new List<Wins>();
    private bool _showWin;
    /// <summary>
    /// A step from 0 to 4, not a line count: the game plays _currentLine * 2 + 1 lines, so 4 means
    /// nine lines and 0 means one.
    /// </summary>
    public int _currentLine = 4;
    private bool _changeLine;
    private bool _winBool;
    /// <summary>
    /// Number images of already revealed winning lines, blinked between full and half brightness
    /// until EndSpin resets their colour and clears the list.
    /// </summary>
    private readonly List<Image> _winNums = new List<Image>();
    /// <summary>
    /// True while the player chooses between collecting and doubling; FixedUpdate blinks Spin and
    /// X2 during this state.
    /// </summary>
    private bool decideWin;

    public int _currentBet = 1;
    private int _currentBalance;
    public int _currentWin;
    /// <summary>
    /// While true, FixedUpdate moves the win into the balance one unit per tick and calls TakeWin
    /// when it reaches 0.
    /// </summary>
    private bool _takeCurrentWin;

    private bool _isBonus;
    private bool _littleWait;
    public Text RiskText;

    private bool _showDealerCard;
    /// <summary>
    /// Rank of the card shown in each risk slot, -1 while face down; slot 0 is the dealer's card
    /// that every pick is compared with.
    /// </summary>
    private List<int> _riskCardId = new List<int> { -1, -1, -1, -1, -1 };
    private List<List<Sprite>> _riskRoundList;


    private bool _wait;
    private int _waitDelay;
    /// <summary>
    /// What FixedUpdate runs when the _wait countdown reaches 0: 1 ShowAllCards, 2 NewRiskRound, 3
    /// Bonus, 4 hides the main menu.
    /// </summary>
    private int _action;
    private SpriteAnimation _animation;


    private bool _isRisk;
    /// <summary>
    /// Counts doubling rounds from 1; NewRiskRound ends the risk game as a win once it passes 5 and
    /// sets it back to 1 on every ending.
    /// </summary>
    private int _riskRound = 1;
    private bool _looseRisk;
    private bool showDoubleTxt;

    /// <summary>
    /// True until the first RiskRound call of a doubling sequence sets up the risk layout; RiskEnd
    /// sets it back so the next sequence does the setup again.
    /// </summary>
    private bool firstStartRisk = true;
    public GameObject MainMonkey;
    private Bonus _bonus;
    /// <summary>
    /// Bonus tiles whose animation CheckWin started; EndSpin stops them, restores their sprite and
    /// clears the list.
    /// </summary>
    private readonly List<GameObject> _playingAnim = new List<GameObject>();
    /// <summary>
    /// Picks which monkey sprite set ChangeHelm loads; SetTotalBet flips it when the total stake
    /// crosses 45.
    /// </summary>
    private bool helmet;

    public GameObject InfoScreenGO;
    /// <summary>
    /// _showInfo is true while the info panel slides in; info becomes true once it is in place, and
    /// from then on the Line and Bet buttons page the panel and Spin closes it.
    /// </summary>
    private bool _showInfo;
    private float _yPosInfo;
    private bool info;
    private int _currentBestResult;
    /// <summary>
    /// Key that XorCrypt applies to every character; Save and Load must use the same value, because
    /// the XOR only undoes itself with the same key.
    /// </summary>
    private int _key = 1910;


    private bool _isAutoPlay;
    /// <summary>
    /// Ticks since the last automatic spin; FixedUpdate calls StartSpin when it passes 100.
    /// </summary>
    private int _autoPlayDelay;


    /// <summary>
    /// Builds the reels and paylines, loads the save file and shows the menu; the lists, _bonus and
    /// _animation it fills are used by every button handler and by FixedUpdate.
    /// </summary>
    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        _audio.Add(gameObject.AddComponent<AudioSource>()); //0 Sound
        _audio.Add(gameObject.AddComponent<AudioSource>()); //1 sound
        _audio.Add(gameObject.AddComponent<AudioSource>()); //2sound
        // One tenth of the screen height per tick, so reels cross the same share of the screen on
        // any resolution; a 1080-pixel-tall screen gives 108 per tick.
        _speed = Screen.height / 10f;
        for (var i = 0; i < Drums.Count; i++)
        {
            _allCoords.Add(new List<Vector2>());
            AvailableSprites.Add(new List<Sprite>(AllSprites));
            ElementList.Add(new List<GameObject>());
            // A drum's child order gives the starting top-to-bottom tile order and the rest
            // positions stored in _allCoords.
            foreach (Transform element in Drums[i].transform)
            {
                _allCoords[i].Add(element.gameObject.transform.position);

                // Draws without replacement so the first layout repeats no symbol on a reel; each
                // draw shrinks the pool, so a drum cannot have more children than AllSprites has
                // entries.
                var newSprite = Random.Range(0, AvailableSprites[i].Count);
                element.GetComponent<Image>().sprite = AvailableSprites[i][newSprite];
                AvailableSprites[i].RemoveAt(newSprite);
                ElementList[i].Add(element.gameObject);
            }
        }

        _yPosInfo = InfoScreenGO.transform.localPosition.y;

        _bonus = FindObjectOfType<Bonus>();
        // Every reel wraps at this one height, so all drums share their vertical layout with reel
        // 0.
        _endPlace = ElementList[0][4].transform.position.y;
        // The component is added before ChangeHelm, which calls StopAnimation and StartAnimation
        // on it.
        _animation = gameObject.AddComponent<SpriteAnimation>();
        ChangeHelm();
        // Four monkey clips cut from the idle sheet at frames 0–5, 7–11, 12–16 and 17–24, so every
        // monkey sprite set needs at least 25 frames.
        _animation.MonkeyAnim = new List<List<Sprite>>
        {
            _mainMonkeySprites.GetRange(0, 6),
            _mainMonkeySprites.GetRange(7, 5),
            _mainMonkeySprites.GetRange(12, 5),
            _mainMonkeySprites.GetRange(17, 8)
        };

        // Child 2 of each line object is the drawn line, and children 0 and 1 are its two number
        // images that blink when the line wins.
        foreach (Transform t in GameObject.Find("Lines").transform)
            Lines.Add(new LineModel()
            {
                Line = t.GetChild(2).gameObject, NumsImg = new List<Image>
                {
                    t.GetChild(0).GetComponent<Image>(),
                    t.GetChild(1).GetComponent<Image>()
                },
                Active = true
            });

        X2Btn.interactable = false;

        // Load changes balance and best result only when a readable save file exists; otherwise
        // both stay 0 and Continue stays disabled.
        Load();
        _animation.StartAnimation(MenuMonkey, RiskMonkeySprites.GetRange(0, 6), 5, true, false, false);
        ContinieBtn.interactable = _currentBestResult > 0;
        Admob.requestNewInterstitial();
    }

    /// <summary>
    /// Answer from the exit dialog: true quits the application, false only closes the dialog.
    /// </summary>
    public void ExitGame(bool exit)
    {
        _audio[0].clip = Sounds[6];
        _audio[0].Play();
        if (exit)
            Application.Quit();
        else
            SureExit.SetActive(false);
    }

    /// <summary>
    /// XORs each UTF-16 code unit with key and rebuilds the string one character at a time;
    /// applying it again with the same key restores the text, which is how Load reverses Save.
    /// </summary>
    private static string XorCrypt(string text, int key)
    {
        var result = string.Empty;

        for (var i = 0; i < text.Length; i++)
        {
            var xorChr = Convert.ToInt32(text[i]);
            xorChr = xorChr ^ key;
            result += char.ConvertFromUtf32(xorChr);
        }

        return result;
    }

    /// <summary>
    /// Writes a single line "encrypted balance,encrypted best result" to SaveFile.trl, replacing
    /// any earlier content.
    /// </summary>
    void Save()
    {
        var balance = XorCrypt(_currentBalance.ToString(), _key);

        var bestResult = XorCrypt(_currentBestResult.ToString(), _key);

        var saveLine = balance + "," + bestResult;

        // On Android the file lives under persistentDataPath; on other platforms the bare file
        // name is used, so the path is relative to the working directory.
        var directoryPath = Application.platform == RuntimePlatform.Android
            ? Application.persistentDataPath + Path.DirectorySeparatorChar + "/"
            : String.Empty;
        // A failed write is only logged and the delete's own failure is ignored, so the game keeps
        // running with that spin's progress unsaved.
        try
        {
            var sw = File.CreateText(directoryPath + "SaveFile.trl");
            sw.WriteLine(saveLine);
            sw.Close();
        }
        catch (Exception err)
        {
            // if the file is open in any other instance of Unity it will give an exception. we must delete it before we write to it again.
            try
            {
                File.Delete(directoryPath + "SaveFile.trl");
            }
            catch (Exception)
            {
            }

            // optional feedback to user.
            Debug.Log(err);
        }
    }

    /// <summary>
    /// Reads the first line of the save file, splits it at the first comma, decrypts both halves
    /// and parses them as integers; any failure, such as a missing comma or text that is not a
    /// number, deletes the file so the next run starts from zero.
    /// </summary>
    void Load()
    {
        // declare directory path for writing and reading, needed for Android as it has a unique write directory.
        var directoryPath = Application.platform == RuntimePlatform.Android
            ? Application.persistentDataPath + Path.DirectorySeparatorChar + "/"
            : String.Empty;

        // check if the save file exists
        if (File.Exists(directoryPath + "SaveFile.trl"))
        {
            try
            {
                // open the file in a StreamReader
                var sr = File.OpenText(directoryPath + "SaveFile.trl");
                var content = sr.ReadLine(); // get the content of the line

                sr.Close(); // close the file

                // parse the values.     

                var balance = content.Substring(0, content.IndexOf(","));
                // Takes everything after the first comma to the end of the line: for "ab,cde" the
                // comma is at 2, the start is 3 and the length is 6 - 1 - 2 = 3, giving "cde".
                var bestResult = content.Substring(content.IndexOf(",") + 1, content.Length - 1 - content.IndexOf(","));


                balance = XorCrypt(balance, _key);
                bestResult = XorCrypt(bestResult, _key);

                SetBalance(Int32.Parse(balance));

                SetBestResult(Int32.Parse(bestResult));
            }
            catch (Exception err)
            {
                try
                {
                    File.Delete(directoryPath + "SaveFile.trl");
                }
                catch (Exception delErr)
                {
                    // optional feedback to user.
                    Debug.Log(delErr);
                }

                // optional feedback to user.
                Debug.Log(err);
            }
        }
        else
        {
            Debug.Log("Could not Open the file: SaveFile.trl for reading.");
            return;
        }
    }

    /// <summary>
    /// Shows the menu over the game and turns auto play off; no spin or risk state is changed, so
    /// FixedUpdate carries on underneath.
    /// </summary>
    public void GoMenu()
    {
        Admob.requestNewInterstitial();
        _audio[0].clip = Sounds[6];
        _audio[0].Play();
        _isAutoPlay = false;
        AutoButton.GetComponent<Image>().sprite = AutoBtnSprites[0];
        MainMenu.SetActive(true);
        ContinieBtn.interactable = _currentBestResult > 0;
        _animation.StopAnimation(MenuMonkey, false);
        _animation.StartAnimation(MenuMonkey, RiskMonkeySprites.GetRange(0, 6), 5, true, false, false);
    }

    /// <summary>
    /// Hides the menu only after 30 ticks through _action 4, while the menu monkey plays its clip.
    /// </summary>
    public void Continue()
    {
        _audio[0].clip = Sounds[6];
        _audio[0].Play();
        _wait = true;
        _waitDelay = 30;
        _action = 4;
        _animation.StopAnimation(MenuMonkey, false);
        _animation.StartAnimation(MenuMonkey, RiskMonkeySprites.GetRange(9, 3), 6, false, false, false);
    }

    /// <summary>
    /// Confirming a new game sets the balance to 100 and closes the menu; the best result is kept.
    /// </summary>
    public void SureNew(bool sure)
    {
        _audio[0].clip = Sounds[6];
        _audio[0].Play();

        if (sure)
        {
            SetBalance(100);
            MainMenu.SetActive(false);
        }

        SureNewGame.SetActive(false);
    }

    /// <summary>
    /// Only opens the confirmation dialog; SureNew applies the choice.
    /// </summary>
    public void NewGame()
    {
        SureNewGame.SetActive(true);
        _audio[0].clip = Sounds[6];
        _audio[0].Play();
    }

    /// <summary>
    /// Opens the exit dialog with a monkey reaction; ExitGame receives the answer.
    /// </summary>
    public void Exit()
    {
        _audio[0].clip = Sounds[6];
        _audio[0].Play();
        _animation.StopAnimation(MenuMonkey, false);
        _animation.StartAnimation(MenuMonkey, RiskMonkeySprites.GetRange(6, 3), 7, false, false, false);
        SureExit.SetActive(true);
    }

    /// <summary>
    /// Copies the chosen sprite set, rebuilds the monkey clips from it and restarts the idle
    /// animation; each set must follow the frame layout that Start and CheckWin slice.
    /// </summary>
    private void ChangeHelm()
    {
        print("ChangeHelm");
        if (helmet)
        {
            _mainMonkeySprites = new List<Sprite>(MainMonkeySpritesHelm);
            _mainMonkeySpinSprites = new List<Sprite>(MainMonkeySpinSpritesHelm);
            _mainMonkeyWinSprites = new List<Sprite>(MainMonkeyWinSpritesHelm);
        }
        else
        {
            _mainMonkeySprites = new List<Sprite>(MainMonkeySpritesNoHelm);
            _mainMonkeySpinSprites = new List<Sprite>(MainMonkeySpinSpritesNoHelm);
            _mainMonkeyWinSprites = new List<Sprite>(MainMonkeyWinSpritesNoHelm);
        }

        _animation.StopAnimation(MainMonkey, true);

        _animation.MonkeyAnim = new List<List<Sprite>>
        {
            _mainMonkeySprites.GetRange(0, 6),
            _mainMonkeySprites.GetRange(7, 5),
            _mainMonkeySprites.GetRange(12, 5),
            _mainMonkeySprites.GetRange(17, 8)
        };
        _animation.StartAnimation(MainMonkey, _mainMonkeySprites.GetRange(0, 6), 6, false, true, false);
    }

    /// <summary>
    /// Shrinks the stake until it fits the balance: first the largest bet that fits the current
    /// lines, otherwise bet 1 with the most lines that fit.
    /// </summary>
    private void NoMoney()
    {
        if (_currentBet > 1)
            for (var i = betList.Count - 1; i >= 0; i--)
                if ((_currentLine * 2 + 1) * betList[i] <= _currentBalance)
                {
                    SetBet(betList[i]);
                    return;
                }

        SetBet(betList[0]);

        // Balance 4 at bet 1: 9, 7 and 5 lines cost too much, 3 lines cost 3, so j = 1 is chosen.
        for (var j = 4; j >= 0; j--)
            if ((j * 2 + 1) * _currentBet <= _currentBalance)
            {
                // j - 1 because ChangeLine increments before applying; j = 0 gives -1, mapped to 4
                // so ChangeLine wraps round to one line. If no j fits, as with a balance of 0, the
                // lines stay as they are.
                _currentLine = j - 1;
                if (_currentLine < 0)
                    _currentLine = 4;
                ChangeLine();
                return;
            }
    }

    void SetBestResult(int best)
    {
        _currentBestResult = best;
        BestResultText.text = best.ToString();
    }

    /// <summary>
    /// Updates both bet labels and the total stake, which can switch the monkey sprite set.
    /// </summary>
    private void SetBet(int betNum)
    {
        _currentBet = betNum;
        BetTxt[0].text = betNum.ToString();
        BetTxt[1].text = betNum.ToString();
        SetTotalBet();
    }

    /// <summary>
    /// Shows the line count and plays the clip tied to 1, 3, 5, 7 or 9 lines; withoutSound skips
    /// the clip when RiskEnd restores the display.
    /// </summary>
    private void SetLine(int lineNum, bool withoutSound = false)
    {
        print("set Line");
        if (!withoutSound)
            switch (lineNum)
            {
                case 1:
                    _audio[0].clip = Sounds[16];
                    _audio[0].Play();
                    break;
                case 3:
                    _audio[0].clip = Sounds[21];
                    _audio[0].Play();
                    break;
                case 5:
                    _audio[0].clip = Sounds[12];
                    _audio[0].Play();
                    break;
                case 7:
                    _audio[0].clip = Sounds[11];
                    _audio[0].Play();
                    break;
                case 9:
                    _audio[0].clip = Sounds[23];
                    _audio[0].Play();
                    break;
            }

        LineTxt.text = lineNum.ToString();
        SetTotalBet();
    }

    /// <summary>
    /// Only sets the value and its label; callers decide when the win moves into the balance.
    /// </summary>
    public void SetWin(int win)
    {
        _currentWin = win;
        WinTxt.text = win.ToString();
    }

    private void SetBalance(int balance)
    {
        _currentBalance = balance;
        BalanceText.text = balance.ToString();
    }

    /// <summary>
    /// Total stake is lines × bet, and crossing 45 reloads the monkey sprites: 9 lines at bet 5 is
    /// 45 and turns the helmet on, 7 lines at bet 6 is 42 and turns it off. ChangeHelm runs only on
    /// a crossing, not on every call.
    /// </summary>
    private void SetTotalBet()
    {
        TotalBetTxt.text = ((_currentLine * 2 + 1) * _currentBet).ToString();
        if (helmet)
        {
            if ((_currentLine * 2 + 1) * _currentBet < 45)
            {
                helmet = false;
                ChangeHelm();
            }
        }
        else
        {
            if ((_currentLine * 2 + 1) * _currentBet >= 45)
            {
                helmet = true;
                ChangeHelm();
            }
        }
    }

    /// <summary>
    /// Starts one doubling round: turns every card face down, makes fresh decks and lets
    /// FixedUpdate reveal the dealer card before a pick is accepted.
    /// </summary>
    public void RiskRound()
    {
        // First round of a sequence only: auto play stops, the take/double blink is switched off,
        // and the line and total fields show the win at stake.
        if (firstStartRisk)
        {
            _isAutoPlay = false;
            AutoButton.GetComponent<Image>().sprite = AutoBtnSprites[0];
            AutoButton.interactable = false;
            _delay = 0;
            SpinBtn.GetComponent<Image>().sprite = SpinBtnSprites[0];
            X2Btn.GetComponent<Image>().sprite = x3BtnSprites[0];
            decideWin = false;
            TotalBetInputWinImage.sprite = TotalBetInputWinSprites[1];
            LineWinImage.sprite = LineWinPrizeSprites[2];
            TotalBetTxt.text = _currentWin.ToString();
            LineTxt.text = _currentWin.ToString();
            firstStartRisk = false;
        }


        RiskText.gameObject.SetActive(true);
        _isRisk = true;

        for (var i = 0; i < RiskRoundCards.Count; i++)
            RiskRoundCards[i].GetComponent<Image>().sprite = RiskCardBack;

        _looseRisk = false;

        Pick.SetActive(false);
        RiskRoundTxt.text = _riskRound.ToString();
        // All slots count as face down; the dealer card in slot 0 is drawn by FixedUpdate once its
        // flip has shrunk it to zero width.
        _riskCardId = new List<int> { -1, -1, -1, -1, -1 };
        X2Btn.interactable = false;
        SpinBtn.interactable = false;
        RiskRoundGO.SetActive(true);
        // Fresh copies every round, so drawn cards leave only this round's deck and the RiskCard
        // lists themselves keep their full order.
        _riskRoundList = new List<List<Sprite>>
        {
            new List<Sprite>(RiskCard0),
            new List<Sprite>(RiskCard1),
            new List<Sprite>(RiskCard2),
            new List<Sprite>(RiskCard3)
        };
        _showDealerCard = true;

        _animation.StartAnimation(RiskMonkey, RiskMonkeySprites.GetRange(0, 6), 5, true, false, false);
    }

    /// <summary>
    /// Handles a pick of card slot id, compares its rank with the dealer's and applies the result
    /// to the win and the round counter.
    /// </summary>
    public void ClickCard(int id)
    {
        // Clicks are ignored while the dealer card is turning and after a pick, so each round
        // takes exactly one pick.
        if (_showDealerCard || Pick.activeSelf) return;
        RiskText.gameObject.SetActive(false);
        Pick.SetActive(true);
        Pick.transform.position = new Vector2(RiskRoundCards[id].transform.position.x,
            Pick.transform.position.y);
        // Random suit, then a random card still in it; the rank is the card's index in the full
        // suit list, found again with IndexOf because earlier draws have shrunk this round's copy.
        var cardsType = Random.Range(0, _riskRoundList.Count);
        var cardID = Random.Range(0, _riskRoundList[cardsType].Count);
        _riskCardId[id] = new List<List<Sprite>>
        {
            new List<Sprite>(RiskCard0),
            new List<Sprite>(RiskCard1),
            new List<Sprite>(RiskCard2),
            new List<Sprite>(RiskCard3)
        }[cardsType].IndexOf(_riskRoundList[cardsType][cardID]);
        RiskRoundCards[id].GetComponent<Image>().sprite = _riskRoundList[cardsType][cardID];
        _riskRoundList[cardsType].RemoveAt(cardID);

        _wait = true;
        _waitDelay = 45;
        _action = 1;
        _animation.StopAnimation(RiskMonkey, false);

        SpinBtn.interactable = false;
        Think.SetActive(true);
        // Dealer rank 3 and pick 5 doubles the win, for example 10 to 20, and advances the round;
        // pick 3 is a tie that advances with the win unchanged; pick 1 sets the win to 0 and
        // loses. Every outcome waits 45 ticks and then runs ShowAllCards.
        if (_riskCardId[id] > _riskCardId[0])
        {
            _audio[0].clip = Sounds[0];
            _audio[0].Play();
            SetWin(_currentWin * 2);
            _animation.StartAnimation(RiskMonkey, RiskMonkeySprites.GetRange(9, 3), 7, false, false, false);
            _riskRound++;
            _animation.StartAnimation(Think, new List<Sprite>
            {
                ThinkSprites[0],
                ThinkSprites[1],
                ThinkSprites[3]
            }, 7, false, false, false);
        }

        if (_riskCardId[id] == _riskCardId[0])
        {
            _audio[0].clip = Sounds[28];
            _audio[0].Play();
            _riskRound++;
        }

        if (_riskCardId[id] < _riskCardId[0])
        {
            _audio[0].clip = Sounds[14];
            _audio[0].Play();
            SetWin(0);
            _looseRisk = true;

            _animation.StartAnimation(RiskMonkey, RiskMonkeySprites.GetRange(6, 3), 7, false, false, false);
            _animation.StartAnimation(Think, new List<Sprite>
            {
                ThinkSprites[0],
                ThinkSprites[1],
                ThinkSprites[2]
            }, 7, false, false, false);
        }
    }

    /// <summary>
    /// Runs 80 ticks after ShowAllCards: a loss ends the game with RiskEnd(false), passing round 5
    /// ends it with RiskEnd(true), and otherwise the next round starts. Five wins or ties in a row
    /// raise _riskRound to 6 and pay out.
    /// </summary>
    private void NewRiskRound()
    {
        Think.GetComponent<Image>().sprite = ThinkSprites[0];
        Think.SetActive(false);
        SpinBtn.interactable = true;
        if (_looseRisk)
        {
            _riskRound = 1;
            RiskEnd(false);
            return;
        }

        if (_riskRound > 5)
        {
            _riskRound = 1;
            RiskEnd(true);
            return;
        }

        RiskRoundTxt.text = _riskRound.ToString();
        _animation.StopAnimation(RiskMonkey, false);
        RiskRound();
    }

    /// <summary>
    /// Leaves the risk screen and restores the normal line and total displays from _currentLine and
    /// _currentBet.
    /// </summary>
    private void RiskEnd(bool win)
    {
        AutoButton.interactable = true;
        SpinBtn.GetComponent<Image>().sprite = SpinBtnSprites[0];

        firstStartRisk = true;
        LineWinImage.sprite = LineWinPrizeSprites[0];
        TotalBetInputWinImage.sprite = TotalBetInputWinSprites[0];
        // Rewrites the line count that RiskRound had replaced with the win amount.
        SetLine(_currentLine * 2 + 1, true);
        SetTotalBet();
        _delayEnd = 0;
        _isRisk = false;
        RiskRoundGO.SetActive(false);
        _animation.StopAnimation(RiskMonkey, false);

        // A win enters the decide state with _takeCurrentWin already set, so FixedUpdate starts
        // counting the win into the balance at once; a loss zeroes the win and finishes the spin
        // through TakeWin.
        if (win)
        {
            decideWin = true;
            _takeCurrentWin = true;
        }
        else
        {
            SetWin(0);
            TakeWin();
        }
    }

    /// <summary>
    /// Releasing F1 runs EndSpin at once, in any state.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.F1))
            EndSpin();
    }

    /// <summary>
    /// Leaves the collect state, stops the loop sound, switches the win field back to the line
    /// count and resets the spin through EndSpin.
    /// </summary>
    private void TakeWin()
    {
        print("><");
        _audio[1].loop = false;
        _audio[1].Stop();
        decideWin = false;
        SpinBtn.interactable = true;
        WinTxt.enabled = false;
        LineTxt.enabled = true;
        LineWinImage.sprite = LineWinPrizeSprites[0];
        EndSpin();
    }

    /// <summary>
    /// Spin button, also called by auto play; the state is checked in this order: info open, risk
    /// round, deciding, reels spinning, idle.
    /// </summary>
    public void StartSpin()
    {
        if (info)
        {
            HideInfo();
            return;
        }

        // During a risk round Spin means take: RiskEnd(true) starts collection, with the loop
        // sound while it counts.
        if (_isRisk)
        {
            print("_isRisk");
            RiskEnd(true);
            _audio[1].clip = Sounds[2];
            _audio[1].loop = true;
            _audio[1].Play();
        }
        else if (decideWin)
        {
            print("decideWin");
            // A second press while the win is still counting moves the rest into the balance at
            // once.
            if (_takeCurrentWin)
            {
                print("_takeCurrentWin");
                _takeCurrentWin = false;
                SetBalance(_currentBalance + _currentWin);
                SetWin(0);
                TakeWin();
            }
            else
            {
                // First press after a win: starts the per-tick collection and disables doubling.
                _audio[1].clip = Sounds[2];
                _audio[1].loop = true;
                _audio[1].Play();
                print("_takeCurrentWinELSE");
                _delay = 0;
                SpinBtn.GetComponent<Image>().sprite = SpinBtnSprites[0];
                X2Btn.GetComponent<Image>().sprite = x3BtnSprites[0];
                X2Btn.interactable = false;
                _takeCurrentWin = true;
            }
        }
        else if (_endSpin)
        {
            // Reels already spinning: every reel is asked to stop at its next wrap, and clearing
            // _waitEnd keeps the timed first stop from firing later.
            SpinBtn.interactable = false;
            _delayEnd = 0;
            _waitEnd = false;
            for (var i = 0; i < Stop.Count; i++)
                if (Stop[i] == false)
                    Stop[i] = true;
            _audio[1].loop = false;
            _audio[1].Stop();
        }
        else
        {
            // When the stake exceeds the balance the stake is reduced instead, and the player must
            // press again to spin.
            if ((_currentLine * 2 + 1) * _currentBet > _currentBalance)
            {
                NoMoney();
                return;
            }

            // Stake is taken before the reels move; 5 lines at bet 3 takes 15.
            SetBalance(_currentBalance - (_currentLine * 2 + 1) * _currentBet);
            _animation.StopAnimation(MainMonkey, true);
            _animation.StartAnimation(MainMonkey, _mainMonkeySpinSprites, 5, true, false, false);
            LineBtn.interactable = false;
            Help.interactable = false;
            BetBtn.interactable = false;

            // Active lines switch to their LineSprite image and stay hidden until EndSpin shows
            // them again.
            for (var i = 0; i < Lines.Count; i++)
            {
                if (!Lines[i].Active) continue;
                Lines[i].Line.GetComponent<Image>().sprite = LineSprite[i];
                Lines[i].Line.SetActive(false);
            }

            // _waitEnd starts the 41-tick wait before reel 0 is told to stop; the other reels then
            // follow through the cascade in FixedUpdate.
            _waitEnd = true;
            _endSpin = true;
            for (var i = 0; i < move.Count; i++)
                move[i] = true;

            _audio[1].clip = Sounds[3];
            _audio[1].loop = true;
            _audio[1].Play();
        }
    }

    /// <summary>
    /// Returns the game to idle after any spin, taken win or lost risk round, then updates the best
    /// result and saves.
    /// </summary>
    void EndSpin()
    {
        if (_playingAnim.Count != 0)
        {
            for (int i = 0; i < _playingAnim.Count; i++)
            {
                _animation.StopAnimation(_playingAnim[i], false);
                // Bonus tiles get AllSprites[8] back once their animation is stopped.
                _playingAnim[i].GetComponent<Image>().sprite = AllSprites[8];
            }

            _playingAnim.Clear();
        }

        _animation.StopAnimation(MainMonkey, true);
        _animation.StartAnimation(MainMonkey, _mainMonkeySprites.GetRange(0, 6), 6, false, true, false);
        for (var i = 0; i < _winNums.Count; i++)
            _winNums[i].color = new Color(1f, 1f, 1f);
        _winBool = false;
        _winNums.Clear();
        // Only the value is cleared; WinTxt keeps its text.
        _currentWin = 0;
        SpinBtn.interactable = true;
        X2Btn.interactable = false;
        for (var i = 0; i < Lines.Count; i++)
            Lines[i].Line.SetActive(false);
        _winList.Clear();
        _endSpin = false;
        for (var i = 0; i < Stop.Count; i++)
            Stop[i] = false;

        for (var i = 0; i < Lines.Count; i++)
        {
            if (!Lines[i].Active) continue;

            Lines[i].Line.GetComponent<Image>().sprite = LineShowSprites[i];
            Lines[i].Line.SetActive(true);
        }

        LineBtn.interactable = true;
        Help.interactable = true;
        BetBtn.interactable = true;

        // Best result only ever rises, and it follows the balance after each finished spin.
        if (_currentBalance > _currentBestResult)
            SetBestResult(_currentBalance);

        // Saving after every finished spin keeps the stored balance at most one spin behind the
        // game.
        Save();
    }

    /// <summary>
    /// Enters the choose state; FixedUpdate blinks Spin and X2 until the player presses one of
    /// them.
    /// </summary>
    private void Decide()
    {
        decideWin = true;
        SpinBtn.interactable = true;
        X2Btn.interactable = true;
    }

    /// <summary>
    /// Starting at 100 makes the first automatic spin come two ticks later, and later spins come
    /// every 102 ticks; each call goes through StartSpin, so the same call also stops reels or
    /// collects wins.
    /// </summary>
    public void AutoPlay()
    {
        _isAutoPlay = !_isAutoPlay;
        if (_isAutoPlay)
        {
            AutoButton.GetComponent<Image>().sprite = AutoBtnSprites[1];
            _autoPlayDelay = 100;
        }
        else
            AutoButton.GetComponent<Image>().sprite = AutoBtnSprites[0];
    }

    /// <summary>
    /// One tick of every timed phase; blocks share _delay and _delayEnd, so their order in this
    /// method decides which phase sees a counter first on a given tick.
    /// </summary>
    private void FixedUpdate()
    {
        if (_isAutoPlay)
        {
            if (_autoPlayDelay > 100)
            {
                _autoPlayDelay = 0;
                StartSpin();
            }
            else
                _autoPlayDelay++;
        }

        // Risk text and Spin image alternate every 31 ticks between the doubled amount and the
        // take-or-risk prompt.
        if (_isRisk && RiskText.gameObject.activeSelf)
        {
            if (_delayEnd > 30)
            {
                _delayEnd = 0;
                if (showDoubleTxt)
                {
                    RiskText.text = "Double to " + _currentWin * 2;
                    SpinBtn.GetComponent<Image>().sprite = SpinBtnSprites[0];
                }
                else
                {
                    SpinBtn.GetComponent<Image>().sprite = SpinBtnSprites[1];
                    RiskText.text = "TAKE OR RISK...";
                }

                showDoubleTxt = !showDoubleTxt;
            }
            else
                _delayEnd++;
        }

        // Generic countdown: _waitDelay counts down, and then the action stored in _action runs
        // once.
        if (_wait)
        {
            if (_waitDelay <= 0)
            {
                _wait = false;
                switch (_action)
                {
                    case 1:
                        ShowAllCards();
                        break;
                    case 2:
                        NewRiskRound();
                        break;
                    case 3:
                        Bonus();
                        break;
                    case 4:
                        MainMenu.SetActive(false);
                        break;
                }
            }
            else
                _waitDelay--;
        }

        // Line preview: 16 ticks after ChangeLine, active lines switch from their LineSprite image
        // to their LineShowSprites image.
        if (_changeLine)
        {
            if (_delay > 15)
            {
                _delay = 0;
                _changeLine = false;
                for (var i = 0; i < Lines.Count; i++)
                    if (Lines[i].Active)
                        Lines[i].Line.GetComponent<Image>().sprite = LineShowSprites[i];
            }
            else
                _delay++;
        }

        // After 41 ticks reel 0 is told to stop, which starts the stop cascade below.
        if (_waitEnd)
        {
            if (_delayEnd > 40)
            {
                print("END");
                _delayEnd = 0;
                _waitEnd = false;
                Stop[0] = true;
            }
            else
                _delayEnd++;
        }

        // Info panel slides 20 units per tick until its local y is at most 20, then turns the
        // buttons into info controls.
        if (_showInfo)
        {
            if (InfoScreenGO.transform.localPosition.y <= 20)
            {
                _showInfo = false;
                info = true;
                Help.interactable = true;
                LineBtn.interactable = true;
                SpinBtn.interactable = true;
                BetBtn.interactable = true;
                LineBtn.gameObject.GetComponent<Image>().sprite = LineINfo[1];
                SpinBtn.gameObject.GetComponent<Image>().sprite = SpinBtnSprites[1];
                BetBtn.gameObject.GetComponent<Image>().sprite = BetINfo[1];
            }
            else
                InfoScreenGO.transform.localPosition = new Vector2(InfoScreenGO.transform.localPosition.x,
                    InfoScreenGO.transform.localPosition.y - 20);
        }

        // Move runs before StopAnimation, so a reel that stops this tick gets its first bounce
        // step in the same tick.
        Move();
        StopAnimation();
        if (decideWin)
        {
            if (_delay > 15)
            {
                _delay = 0;
                showDoubleTxt = !showDoubleTxt;
                if (showDoubleTxt)
                {
                    SpinBtn.GetComponent<Image>().sprite = SpinBtnSprites[0];
                    X2Btn.GetComponent<Image>().sprite = x3BtnSprites[1];
                }
                else
                {
                    SpinBtn.GetComponent<Image>().sprite = SpinBtnSprites[1];
                    X2Btn.GetComponent<Image>().sprite = x3BtnSprites[0];
                }
            }
            else
                _delay++;
        }

        // While some but not all reels are stopped, the leftmost running reel gets its Stop flag
        // every 16 ticks; with reel 0 stopped first, the remaining four follow at roughly 64 ticks
        // in all.
        if (Stop.Contains(true) && Stop.Contains(false))
        {
            if (_delay > 15)
            {
                _delay = 0;
                for (var i = 0; i < Stop.Count; i++)
                {
                    if (Stop[i]) continue;
                    Stop[i] = true;
                    break;
                }
            }
            else
                _delay++;
        }

        // Reveals one pending win every 26 ticks; CheckWin sets _delay to 15, so the first reveal
        // comes 11 ticks after the reels settle.
        if (_showWin)
        {
            if (_delay > 25)
            {
                _delay = 0;
                if (_winList.Count != 0)
                {
                    if (!_winList[0].bonus)
                    {
                        Lines[_winList[0].line - 1].Line.SetActive(true);
                        _winNums.Add(Lines[_winList[0].line - 1].NumsImg[0]);
                        _winNums.Add(Lines[_winList[0].line - 1].NumsImg[1]);
                        SetWin(_currentWin + _winList[0].win);
                        switch (_winList[0].line)
                        {
                            case 1:
                                _audio[0].clip = Sounds[19];
                                _audio[0].Play();
                                break;
                            case 2:
                                _audio[0].clip = Sounds[22];
                                _audio[0].Play();
                                break;
                            case 3:
                                _audio[0].clip = Sounds[18];
                                _audio[0].Play();
                                break;
                            case 4:
                                _audio[0].clip = Sounds[15];
                                _audio[0].Play();
                                break;
                            case 5:
                                _audio[0].clip = Sounds[29];
                                _audio[0].Play();
                                break;
                            case 6:
                                _audio[0].clip = Sounds[10];
                                _audio[0].Play();
                                break;
                            case 7:
                                _audio[0].clip = Sounds[25];
                                _audio[0].Play();
                                break;
                            case 8:
                                _audio[0].clip = Sounds[26];
                                _audio[0].Play();
                                break;
                            case 9:
                                _audio[0].clip = Sounds[13];
                                _audio[0].Play();
                                break;
                        }

                        _winList.RemoveAt(0);
                    }
                    else
                    {
                        _isBonus = true;
                        _audio[2].clip = Sounds[27];
                        _audio[2].loop = false;
                        _audio[2].Play();
                        _winList.RemoveAt(0);
                    }
                }
                else if (!_littleWait)
                {
                    // Once the list is empty, one extra 26-tick pause passes before the next step.
                    _littleWait = true;
                    return;
                }
                else
                {
                    _littleWait = false;
                    _showWin = false;
                    // A bonus turns off auto play and runs Bonus after a 300-tick wait; without
                    // one, the player is asked to take or double.
                    if (_isBonus)
                    {
                        AutoButton.GetComponent<Image>().sprite = AutoBtnSprites[0];
                        _isAutoPlay = false;
                        _isBonus = false;
                        _wait = true;
                        _waitDelay = 300;
                        _action = 3;
                    }
                    else
                        Decide();
                }
            }
            else
                _delay++;
        }
        else if (_winNums.Count != 0)
        {
            // After the reveal, winning line numbers blink every 21 ticks, using the same _delay
            // as the take/double blink that runs at the same time.
            if (_delay > 20)
            {
                _delay = 0;
                for (var i = 0; i < _winNums.Count; i++)
                    _winNums[i].color = _winBool ? new Color(1f, 1f, 1f) : new Color(.5f, .5f, .5f);
                _winBool = !_winBool;
            }
            else
                _delay++;
        }


        // Collecting moves one unit per tick, so a win of 40 takes 40 ticks before TakeWin runs.
        if (_takeCurrentWin)
        {
            if (_currentWin > 0)
            {
                SetWin(_currentWin - 1);
                SetBalance(_currentBalance + 1);
            }
            else
            {
                _takeCurrentWin = false;
                TakeWin();
            }
        }

        // Dealer card flip: width shrinks by 10 per tick, a card is drawn at zero, then it grows
        // back to 176 and Spin becomes usable for taking.
        if (_showDealerCard)
        {
            var size = RiskRoundCards[0].GetComponent<RectTransform>();
            if (_riskCardId[0] == -1)
            {
                size.sizeDelta = new Vector2(size.sizeDelta.x - 10f, size.sizeDelta.y);
                if (size.sizeDelta.x <= 0)
                {
                    size.sizeDelta = new Vector2(0f, size.sizeDelta.y);
                    var cardsType = Random.Range(0, _riskRoundList.Count);
                    var cardID = Random.Range(0, _riskRoundList[cardsType].Count);
                    // The position can serve as the rank here because no card has been drawn from
                    // this round's fresh copies yet, so it equals the index in the full suit list.
                    _riskCardId[0] = cardID;
                    RiskRoundCards[0].GetComponent<Image>().sprite = _riskRoundList[cardsType][cardID];
                    _riskRoundList[cardsType].RemoveAt(cardID);
                }
            }
            else
            {
                size.sizeDelta = new Vector2(size.sizeDelta.x + 10f, size.sizeDelta.y);
                if (size.sizeDelta.x >= 176)
                {
                    size.sizeDelta = new Vector2(176f, size.sizeDelta.y);
                    _showDealerCard = false;
                    SpinBtn.interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// Fills every face-down slot after the dealer's with a random card from the round deck, then
    /// waits 80 ticks and runs NewRiskRound.
    /// </summary>
    private void ShowAllCards()
    {
        for (var i = 1; i < RiskRoundCards.Count; i++)
        {
            if (_riskCardId[i] != -1) continue;

            var cardsType = Random.Range(0, _riskRoundList.Count);
            var cardID = Random.Range(0, _riskRoundList[cardsType].Count);
            _riskCardId[i] = new List<List<Sprite>>
            {
                new List<Sprite>(RiskCard0),
                new List<Sprite>(RiskCard1),
                new List<Sprite>(RiskCard2),
                new List<Sprite>(RiskCard3)
            }[cardsType].IndexOf(_riskRoundList[cardsType][cardID]);
            RiskRoundCards[i].GetComponent<Image>().sprite = _riskRoundList[cardsType][cardID];
            _riskRoundList[cardsType].RemoveAt(cardID);
        }

        _wait = true;
        _waitDelay = 80;
        _action = 2;
    }

    /// <summary>
    /// Puts the game into the choose state before handing control to the bonus game.
    /// </summary>
    private void Bonus()
    {
        Decide();
        _bonus.StartBonus();
    }

    /// <summary>
    /// Bounces each stopped drum in three stages: down past the rest point, up past it, and back to
    /// rest.
    /// </summary>
    private void StopAnimation()
    {
        for (var i = 0; i < stopAnim.Count; i++)
        {
            switch (stopAnimStage[i])
            {
                case 0:
                    // With a 1000-pixel-tall screen the speed is 100: the drum drops 50 per tick
                    // until below -80 and plays the stop sound, rises 25 per tick to 40, then
                    // falls 12.5 per tick and snaps to 0.
                    if (stopAnim[i].transform.localPosition.y - _speed / 2 > 0 - Screen.height / 12.5f)
                    {
                        stopAnim[i].transform.localPosition = new Vector2(stopAnim[i].transform.localPosition.x,
                            stopAnim[i].transform.localPosition.y - _speed / 2);
                    }
                    else
                    {
                        stopAnimStage[i] = 1;
                        _audio[0].clip = Sounds[4];
                        _audio[0].Play();
                    }

                    break;
                case 1:
                    if (stopAnim[i].transform.localPosition.y + _speed / 4 < Screen.height / 25f)
                    {
                        stopAnim[i].transform.localPosition = new Vector2(stopAnim[i].transform.localPosition.x,
                            stopAnim[i].transform.localPosition.y + _speed / 4);
                    }
                    else
                        stopAnimStage[i] = 2;

                    break;
                case 2:
                    if (stopAnim[i].transform.localPosition.y - _speed / 8 > 0)
                    {
                        stopAnim[i].transform.localPosition = new Vector2(stopAnim[i].transform.localPosition.x,
                            stopAnim[i].transform.localPosition.y - _speed / 8);
                    }
                    else
                    {
                        stopAnim[i].transform.localPosition =
                            new Vector2(stopAnim[i].transform.localPosition.x, 0);
                        // Returning after the removal keeps the loop from running on with shifted
                        // indices; other bouncing drums continue on the next tick.
                        stopAnim.RemoveAt(i);
                        stopAnimStage.RemoveAt(i);
                        // CheckWin runs only when the last reel has both stopped scrolling and
                        // finished bouncing.
                        if (stopAnim.Count == 0 && !move.Contains(true)) CheckWin();
                        return;
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Scrolls every moving reel by _speed, recycles tiles that pass the wrap point and stops a
    /// reel at a wrap once its Stop flag is set.
    /// </summary>
    private void Move()
    {
        for (var i = 0; i < move.Count; i++)
            if (move[i])
                for (var j = 0; j < ElementList[i].Count; j++)
                {
                    // A tile whose next step would still be above _endPlace just moves down;
                    // otherwise it wraps to the top or the reel stops.
                    if (ElementList[i][j].transform.position.y - _speed >
                        _endPlace)
                        ElementList[i][j].transform.position = new Vector2(ElementList[i][j].transform.position.x,
                            ElementList[i][j].transform.position.y - _speed);
                    else
                    {
                        // A reel only stops at a wrap point, and then all of its tiles snap to
                        // their rest positions, so the result grid always has the starting layout.
                        if (Stop[i])
                        {
                            for (var k = 0; k < ElementList[i].Count; k++)
                                ElementList[i][k].transform.position = _allCoords[i][k];
                            stopAnim.Add(Drums[i]);
                            stopAnimStage.Add(0);
                            move[i] = false;
                            if (!move.Contains(true))
                            {
                                _audio[1].loop = false;
                                _audio[1].Stop();
                            }

                            break;
                        }

                        // The recycled tile goes above the current top tile at the spacing between
                        // the top two tiles and becomes index 0.
                        ElementList[i][j].transform.SetAsFirstSibling();
                        ElementList[i][j].transform.position = new Vector2(ElementList[i][j].transform.position.x,
                            ElementList[i][0].transform.position.y + (ElementList[i][0].transform.position.y -
                                                                      ElementList[i][1].transform.position.y));
                        var currentImg = ElementList[i][j].GetComponent<Image>();
                        // The old sprite goes back into the pool first, so it can be drawn again
                        // for this very tile.
                        AvailableSprites[i].Add(currentImg.sprite);
                        var newSprite = Random.Range(0, AvailableSprites[i].Count);
                        // Names "5", "8", "6" and "7" each trigger one redraw, which makes them
                        // rarer; each check looks only at the current pick, so a redraw can still
                        // land on a name checked before it.
                        if (AvailableSprites[i][newSprite].name.Equals("5"))
                            newSprite = Random.Range(0, AvailableSprites[i].Count);
                        if (AvailableSprites[i][newSprite].name.Equals("8"))
                            newSprite = Random.Range(0, AvailableSprites[i].Count);
                        if (AvailableSprites[i][newSprite].name.Equals("6"))
                            newSprite = Random.Range(0, AvailableSprites[i].Count);
                        if (AvailableSprites[i][newSprite].name.Equals("7"))
                            newSprite = Random.Range(0, AvailableSprites[i].Count);
                        currentImg.sprite = AvailableSprites[i][newSprite];
                        AvailableSprites[i].RemoveAt(newSprite);
                        var currentGO = ElementList[i][j];
                        ElementList[i].RemoveAt(j);
                        ElementList[i].Insert(0, currentGO);
                    }
                }
    }

    /// <summary>
    /// Reads the settled grid, scores every active line with "6" as a wild symbol, counts bonus
    /// symbols and starts either the win reveal or EndSpin.
    /// </summary>
    private void CheckWin()
    {
        var listOfSumbols = new List<List<string>>();
        for (var i = 0; i < ElementList.Count; i++)
        {
            listOfSumbols.Add(new List<string>());
            // Skips the first and last tile of each reel, keeping the three middle tiles as the
            // rows that are scored.
            for (var j = 1; j < ElementList[i].Count - 1; j++)
                listOfSumbols.Last().Add(ElementList[i][j].GetComponent<Image>().sprite.name);
        }

        // Transposes reels into rows: row 0 is the upper row, row 1 the middle and row 2 the
        // lower, each read from reel 1 to reel 5.
        var rows = new List<List<string>>
        {
            new List<string>
                { listOfSumbols[0][0], listOfSumbols[1][0], listOfSumbols[2][0], listOfSumbols[3][0], listOfSumbols[4][0] },
            new List<string>
                { listOfSumbols[0][1], listOfSumbols[1][1], listOfSumbols[2][1], listOfSumbols[3][1], listOfSumbols[4][1] },
            new List<string>
                { listOfSumbols[0][2], listOfSumbols[1][2], listOfSumbols[2][2], listOfSumbols[3][2], listOfSumbols[4][2] }
        };
        listOfSumbols = rows;

        // Wild handling: in each of eight passes every "6" becomes one of the first eight
        // AllSprites names, list keeps the unreplaced grid and is put back after the pass, and
        // WinSome keeps the best win per line.
        for (var f = 0; f < 8; f++)
        {
            var list = new List<List<string>>();
            for (var l = 0; l < listOfSumbols.Count; l++)
            {
                list.Add(new List<string>(listOfSumbols[l]));
                for (var k = 0; k < listOfSumbols[l].Count; k++)
                    if (listOfSumbols[l][k].Equals("6"))
                        listOfSumbols[l][k] = AllSprites[f].name;
            }


            for (var i = 1; i < _currentLine * 2 + 2; i++)
                switch (i)
                {
                    case 1:
                        if (listOfSumbols[1][0].Equals(listOfSumbols[1][1]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[1][2]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[1][3]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[1][4]))
                            WinSome(1, listOfSumbols[1][0], 5);
                        else if (listOfSumbols[1][0].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[1][2]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[1][3]))
                            WinSome(1, listOfSumbols[1][0], 4);
                        else if (listOfSumbols[1][4].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[1][2]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[1][3]))
                            WinSome(1, listOfSumbols[1][4], 3);
                        else if (listOfSumbols[1][0].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[1][2]))
                            WinSome(1, listOfSumbols[1][0], 2);
                        else if (listOfSumbols[1][4].Equals(listOfSumbols[1][3]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[1][2]))
                            WinSome(1, listOfSumbols[1][4], 1);
                        break;
                    case 2:
                        if (listOfSumbols[0][0].Equals(listOfSumbols[0][1]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[0][2]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[0][3]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[0][4]))
                            WinSome(2, listOfSumbols[0][0], 5);
                        else if (listOfSumbols[0][0].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[0][2]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[0][3]))
                            WinSome(2, listOfSumbols[0][0], 4);
                        else if (listOfSumbols[0][4].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[0][2]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[0][3]))
                            WinSome(2, listOfSumbols[0][4], 3);
                        else if (listOfSumbols[0][0].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[0][2]))
                            WinSome(2, listOfSumbols[0][0], 2);
                        else if (listOfSumbols[0][4].Equals(listOfSumbols[0][3]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[0][2]))
                            WinSome(2, listOfSumbols[0][4], 1);
                        break;
                    case 3:
                        if (listOfSumbols[2][0].Equals(listOfSumbols[2][1]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[2][2]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[2][3]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[2][4]))
                            WinSome(3, listOfSumbols[2][0], 5);
                        else if (listOfSumbols[2][0].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[2][2]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[2][3]))
                            WinSome(3, listOfSumbols[2][0], 4);
                        else if (listOfSumbols[2][4].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[2][2]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[2][3]))
                            WinSome(3, listOfSumbols[2][4], 3);
                        else if (listOfSumbols[2][0].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[2][2]))
                            WinSome(3, listOfSumbols[2][0], 2);
                        else if (listOfSumbols[2][4].Equals(listOfSumbols[2][3]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[2][2]))
                            WinSome(3, listOfSumbols[2][4], 1);
                        break;
                    case 4:
                        if (listOfSumbols[0][0].Equals(listOfSumbols[1][1]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[2][2]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[1][3]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[0][4]))
                            WinSome(4, listOfSumbols[0][0], 5);
                        else if (listOfSumbols[0][0].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[2][2]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[1][3]))
                            WinSome(4, listOfSumbols[0][0], 4);
                        else if (listOfSumbols[0][4].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[2][2]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[1][3]))
                            WinSome(4, listOfSumbols[0][4], 3);
                        else if (listOfSumbols[0][0].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[2][2]))
                            WinSome(4, listOfSumbols[0][0], 2);
                        else if (listOfSumbols[0][4].Equals(listOfSumbols[1][3]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[2][2]))
                            WinSome(4, listOfSumbols[0][4], 1);
                        break;
                    case 5:
                        if (listOfSumbols[2][0].Equals(listOfSumbols[1][1]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[0][2]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[1][3]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[2][4]))
                            WinSome(5, listOfSumbols[2][0], 5);
                        else if (listOfSumbols[2][0].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[0][2]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[1][3]))
                            WinSome(5, listOfSumbols[2][0], 4);
                        else if (listOfSumbols[2][4].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[0][2]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[1][3]))
                            WinSome(5, listOfSumbols[2][4], 3);
                        else if (listOfSumbols[2][0].Equals(listOfSumbols[1][1]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[0][2]))
                            WinSome(5, listOfSumbols[2][0], 2);
                        else if (listOfSumbols[2][4].Equals(listOfSumbols[1][3]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[0][2]))
                            WinSome(5, listOfSumbols[2][4], 1);
                        break;
                    case 6:
                        if (listOfSumbols[0][0].Equals(listOfSumbols[0][1]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[1][2]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[0][3]) &&
                            listOfSumbols[0][0].Equals(listOfSumbols[0][4]))
                            WinSome(6, listOfSumbols[0][0], 5);
                        else if (listOfSumbols[0][0].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[1][2]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[0][3]))
                            WinSome(6, listOfSumbols[0][0], 4);
                        else if (listOfSumbols[0][4].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[1][2]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[0][3]))
                            WinSome(6, listOfSumbols[0][4], 3);
                        else if (listOfSumbols[0][0].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[0][0].Equals(listOfSumbols[1][2]))
                            WinSome(6, listOfSumbols[0][0], 2);
                        else if (listOfSumbols[0][4].Equals(listOfSumbols[0][3]) &&
                                 listOfSumbols[0][4].Equals(listOfSumbols[1][2]))
                            WinSome(6, listOfSumbols[0][4], 1);
                        break;
                    case 7:
                        if (listOfSumbols[2][0].Equals(listOfSumbols[2][1]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[1][2]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[2][3]) &&
                            listOfSumbols[2][0].Equals(listOfSumbols[2][4]))
                            WinSome(7, listOfSumbols[2][0], 5);
                        else if (listOfSumbols[2][0].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[1][2]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[2][3]))
                            WinSome(7, listOfSumbols[2][0], 4);
                        else if (listOfSumbols[2][4].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[1][2]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[2][3]))
                            WinSome(7, listOfSumbols[2][4], 3);
                        else if (listOfSumbols[2][0].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[2][0].Equals(listOfSumbols[1][2]))
                            WinSome(7, listOfSumbols[2][0], 2);
                        else if (listOfSumbols[2][4].Equals(listOfSumbols[2][3]) &&
                                 listOfSumbols[2][4].Equals(listOfSumbols[1][2]))
                            WinSome(7, listOfSumbols[2][4], 1);
                        break;
                    case 8:
                        if (listOfSumbols[1][0].Equals(listOfSumbols[2][1]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[2][2]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[2][3]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[1][4]))
                            WinSome(8, listOfSumbols[1][0], 5);
                        else if (listOfSumbols[1][0].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[2][2]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[2][3]))
                            WinSome(8, listOfSumbols[1][0], 4);
                        else if (listOfSumbols[1][4].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[2][2]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[2][3]))
                            WinSome(8, listOfSumbols[1][4], 3);
                        else if (listOfSumbols[1][0].Equals(listOfSumbols[2][1]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[2][2]))
                            WinSome(8, listOfSumbols[1][0], 2);
                        else if (listOfSumbols[1][4].Equals(listOfSumbols[2][3]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[2][2]))
                            WinSome(8, listOfSumbols[1][4], 1);
                        break;
                    case 9:
                        if (listOfSumbols[1][0].Equals(listOfSumbols[0][1]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[0][2]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[0][3]) &&
                            listOfSumbols[1][0].Equals(listOfSumbols[0][4]))
                            WinSome(9, listOfSumbols[1][0], 5);
                        else if (listOfSumbols[1][0].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[0][2]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[0][3]))
                            WinSome(9, listOfSumbols[1][0], 4);
                        else if (listOfSumbols[1][4].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[0][2]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[0][3]))
                            WinSome(9, listOfSumbols[1][4], 3);
                        else if (listOfSumbols[1][0].Equals(listOfSumbols[0][1]) &&
                                 listOfSumbols[1][0].Equals(listOfSumbols[0][2]))
                            WinSome(9, listOfSumbols[1][0], 2);
                        else if (listOfSumbols[1][4].Equals(listOfSumbols[0][3]) &&
                                 listOfSumbols[1][4].Equals(listOfSumbols[0][2]))
                            WinSome(9, listOfSumbols[1][4], 1);

                        break;
                }

            listOfSumbols = list;
        }

        // Counts "8" on the unreplaced grid in all three rows, whatever lines are active.
        var bonusNum = 0;
        for (var i = 0; i < listOfSumbols.Count; i++)
        for (var j = 0; j < listOfSumbols[i].Count; j++)
            if (listOfSumbols[i][j].Equals("8"))
                bonusNum++;

        if (bonusNum >= 3)
        {
            WinSome(0, string.Empty, 0, true);
            SpinBtn.interactable = false;
            _isBonus = true;
            for (var i = 0; i < ElementList.Count; i++)
            for (var j = 1; j < ElementList[i].Count - 1; j++)
                if (ElementList[i][j].GetComponent<Image>().sprite.name.Equals("8"))
                {
                    _animation.StartAnimation(ElementList[i][j], BonusAnimMOnkey, 5, true, false, false);
                    _playingAnim.Add(ElementList[i][j]);
                }
        }

        // Without any win the spin ends at once; otherwise the reveal phase in FixedUpdate takes
        // over.
        if (_winList.Count == 0)
            EndSpin();
        else
        {
            // Sorted by line number so the reveal runs upward, with a bonus entry first.
            _winList = new List<Wins>(from i in _winList orderby i.line select i);
            for (int i = 0; i < _winList.Count; i++)
                print(_winList[i].line);

            _animation.StopAnimation(MainMonkey, true);
            if (_isBonus)
            {
                AutoButton.interactable = false;
                _animation.StartAnimation(MainMonkey, _mainMonkeyWinSprites.GetRange(2, 3), 8, true, false, false);
            }
            else
                _animation.StartAnimation(MainMonkey, _mainMonkeyWinSprites.GetRange(0, 2), 12, true, false, false);

            SpinBtn.interactable = false;
            LineTxt.enabled = false;
            LineWinImage.sprite = LineWinPrizeSprites[1];
            WinTxt.enabled = true;
            // Starting _delay at 15 brings the first reveal 11 ticks after this call.
            _delay = 15;
            _showWin = true;
        }
    }

    /// <summary>
    /// Turns a line match into a prize of multiplier × bet and records it, keeping only the best
    /// win for each line.
    /// </summary>
    private void WinSome(int line, string symbol, int num, bool bonus = false)
    {
        print("Line " + line + " Sumb " + symbol + " num: " + num);
        // "8" never pays on a line; it only counts towards the bonus.
        if (symbol.Equals("8")) return;
        //* bet
        var prizeMultiplicator = 0;
        // num 1 and 2 (three in a row from either end) pay the same, as do num 3 and 4 (four);
        // five "3"s at bet 2 pay 100 × 2 = 200, and a name that is not listed pays 0.
        switch (symbol)
        {
            case "0":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 2;
                        break;
                    case 2: //2
                        prizeMultiplicator = 2;
                        break;
                    case 3: //3
                        prizeMultiplicator = 3;
                        break;
                    case 4: //4
                        prizeMultiplicator = 3;
                        break;
                    case 5: //5
                        prizeMultiplicator = 10;
                        break;
                }

                break;
            case "1":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 3;
                        break;
                    case 2: //2
                        prizeMultiplicator = 3;
                        break;
                    case 3: //3
                        prizeMultiplicator = 5;
                        break;
                    case 4: //4
                        prizeMultiplicator = 5;
                        break;
                    case 5: //5
                        prizeMultiplicator = 20;
                        break;
                }

                break;
            case "2":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 5;
                        break;
                    case 2: //2
                        prizeMultiplicator = 5;
                        break;
                    case 3: //3
                        prizeMultiplicator = 10;
                        break;
                    case 4: //4
                        prizeMultiplicator = 10;
                        break;
                    case 5: //5
                        prizeMultiplicator = 50;
                        break;
                }

                break;
            case "3":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 10;
                        break;
                    case 2: //2
                        prizeMultiplicator = 10;
                        break;
                    case 3: //3
                        prizeMultiplicator = 30;
                        break;
                    case 4: //4
                        prizeMultiplicator = 30;
                        break;
                    case 5: //5
                        prizeMultiplicator = 100;
                        break;
                }

                break;
            case "4":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 20;
                        break;
                    case 2: //2
                        prizeMultiplicator = 20;
                        break;
                    case 3: //3
                        prizeMultiplicator = 50;
                        break;
                    case 4: //4
                        prizeMultiplicator = 50;
                        break;
                    case 5: //5
                        prizeMultiplicator = 200;
                        break;
                }

                break;
            case "5":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 30;
                        break;
                    case 2: //2
                        prizeMultiplicator = 30;
                        break;
                    case 3: //3
                        prizeMultiplicator = 100;
                        break;
                    case 4: //4
                        prizeMultiplicator = 100;
                        break;
                    case 5: //5
                        prizeMultiplicator = 500;
                        break;
                }

                break;
            case "6":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 100;
                        break;
                    case 2: //2
                        prizeMultiplicator = 100;
                        break;
                    case 3: //3
                        prizeMultiplicator = 500;
                        break;
                    case 4: //4
                        prizeMultiplicator = 500;
                        break;
                    case 5: //5
                        prizeMultiplicator = 2000;
                        break;
                }

                break;
            case "7":
                switch (num)
                {
                    case 1: //1
                        prizeMultiplicator = 200;
                        break;
                    case 2: //2
                        prizeMultiplicator = 200;
                        break;
                    case 3: //3
                        prizeMultiplicator = 1000;
                        break;
                    case 4: //4
                        prizeMultiplicator = 1000;
                        break;
                    case 5: //5
                        prizeMultiplicator = 5000;
                        break;
                }

                break;
        }

        // A larger existing win on the same line is kept and this one dropped, otherwise the old
        // entry is replaced; a pass giving 20 and a later one giving 60 leave only 60.
        for (var i = 0; i < _winList.Count; i++)
            if (_winList[i].line == line)
            {
                if (_winList[i].win > prizeMultiplicator * _currentBet)
                    return;
                _winList.RemoveAt(i);
                break;
            }

        _winList.Add(new Wins
        {
            line = line,
            win = prizeMultiplicator * _currentBet,
            bonus = bonus
        });
    }

    /// <summary>
    /// Adds two lines per press, wrapping from nine lines back to one; with the info panel open it
    /// pages the panel back instead.
    /// </summary>
    public void ChangeLine()
    {
        if (info)
        {
            _audio[0].clip = Sounds[6];
            _audio[0].Play();
            ChangeInfo(false);
            return;
        }

        AutoButton.GetComponent<Image>().sprite = AutoBtnSprites[0];
        _isAutoPlay = false;
        _delay = 0;
        _changeLine = true;
        _currentLine++;
        // Wrapping back to one line: only Lines[0] stays active, and every other line is hidden
        // and its numbers dimmed.
        if (_currentLine > 4)
        {
            _currentLine = 0;
            SetLine(1);
            for (var i = 0; i < Lines.Count; i++)
                if (i == 0)
                {
                    Lines[i].Line.GetComponent<Image>().sprite = LineSprite[i];
                    Lines[i].Active = true;
                    Lines[i].Line.SetActive(true);
                    for (var j = 0; j < Lines[i].NumsImg.Count; j++)
                        Lines[i].NumsImg[j].color = new Color(1f, 1f, 1f);
                }
                else
                {
                    Lines[i].Active = false;
                    Lines[i].Line.SetActive(false);
                    for (var j = 0; j < Lines[i].NumsImg.Count; j++)
                        Lines[i].NumsImg[j].color = new Color(.5f, .5f, .5f);
                }
        }
        else
        {
            SetLine(_currentLine * 2 + 1);
            // Each step activates two more lines: _currentLine 2 activates Lines[3] and Lines[4],
            // which are line numbers 4 and 5, making five lines in all.
            for (var i = _currentLine * 2 - 1; i < _currentLine * 2 + 1; i++)
            {
                for (var j = 0; j < Lines[i].NumsImg.Count; j++)
                    Lines[i].NumsImg[j].color = new Color(1f, 1f, 1f);
                Lines[i].Active = true;
                Lines[i].Line.GetComponent<Image>().sprite = LineSprite[i];
                Lines[i].Line.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Steps through betList and wraps from 200 back to 1; Sounds[24] plays on the step from 100 to
    /// 200. A bet not in the list gives IndexOf -1, so the next bet is the first.
    /// </summary>
    public void ChangeBet()
    {
        if (info)
        {
            _audio[0].clip = Sounds[6];
            _audio[0].Play();
            ChangeInfo(true);
            return;
        }

        AutoButton.GetComponent<Image>().sprite = AutoBtnSprites[0];
        _isAutoPlay = false;

        _audio[0].clip =
            _currentBet == betList[betList.Count - 2] ? Sounds[24] : Sounds[6];
        _audio[0].Play();
        SetBet(_currentBet == betList.Last() ? betList.First() : betList[betList.IndexOf(_currentBet) + 1]);
    }

    /// <summary>
    /// Opens or closes the info panel; while it slides in, every button is disabled and all lines
    /// are hidden.
    /// </summary>
    public void ShowInfo()
    {
        if (info)
        {
            HideInfo();
        }
        else
        {
            AutoButton.interactable = false;
            _isAutoPlay = false;
            _audio[0].clip = Sounds[6];
            _audio[0].Play();
            LineBtn.interactable = false;
            SpinBtn.interactable = false;
            BetBtn.interactable = false;
            Help.interactable = false;
            for (var i = 0; i < Lines.Count; i++)
                Lines[i].Line.SetActive(false);
            _showInfo = true;
        }
    }

    /// <summary>
    /// Pages through InfoSprites with wrap-around; right moves forward and otherwise it moves back.
    /// </summary>
    private void ChangeInfo(bool right)
    {
        var im = InfoScreenGO.GetComponent<Image>();
        if (right)
            im.sprite = InfoSprites.Last() == im.sprite
                ? InfoSprites[0]
                : InfoSprites[InfoSprites.IndexOf(im.sprite) + 1];
        else
            im.sprite = InfoSprites.First() == im.sprite
                ? InfoSprites.Last()
                : InfoSprites[InfoSprites.IndexOf(im.sprite) - 1];
    }

    /// <summary>
    /// Moves the panel straight back to its start height, restores the normal button images and
    /// shows only the active lines.
    /// </summary>
    private void HideInfo()
    {
        _audio[0].clip = Sounds[6];
        _audio[0].Play();
        InfoScreenGO.transform.localPosition =
            new Vector2(InfoScreenGO.transform.localPosition.x, _yPosInfo);
        info = false;
        AutoButton.interactable = true;
        LineBtn.gameObject.GetComponent<Image>().sprite =
            LineINfo[0];
        SpinBtn.gameObject.GetComponent<Image>().sprite =
            SpinBtnSprites[0];
        BetBtn.gameObject.GetComponent<Image>().sprite =
            BetINfo[0];
        for (var i = 0; i < Lines.Count; i++)
            Lines[i].Line.SetActive(Lines[i].Active);
    }
}
