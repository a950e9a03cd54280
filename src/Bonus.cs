/*
 * Runs a picking bonus round on a UI canvas, advancing it one FixedUpdate tick at a time through
 * flags. ClickRope starts a climb; EndAnim, dispatched on _waitEndAnim, spawns a falling prize
 * that FixedUpdate lowers until it lands and starts a win or lose animation, which sets the next
 * EndAnim stage. Wins leave rising numbers in _winTexts; losses go through the _wait timer, which
 * drops the helmet for another turn or ends the round. After five picks the numbers are paid into
 * MainController and a super-bonus pick follows, and every path finishes in ExitBonus, which hides
 * the round after a delay.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour
{


    [Header("BonusMonkeyChose")]
    public List<Sprite> MonkeyLoose2; // Спрайты монки на аппарате
    public GameObject BonusMOnkey; // Монка
    public GameObject SuperBonusMOnkey; // Монка 2
    public List<GameObject> SuperChooseGO; // Кораблики 

    public Text SuperText; // Выйгрышь
    public List<GameObject> RopeList; // Список верёвок
    public GameObject BonusGO; // Обертка для бонуса
    public GameObject SuperBonusGO; // Обертка для суперБонуса


    public List<Sprite> SuperChooseLoose;
    public List<Sprite> SuperChooseWin;
    public List<Sprite> MonkeyRopeHelm; // Монка заберается по верёвке в шлеме
    public List<Sprite> MonkeyWinHelm; // Монка смеется с призом в шлеме
    public List<Sprite> MonkeyLooseHelm; // Монка грутит с призом в шлеме
    public List<Sprite> MonkeyAfkHelm; // Монка ждет в шлеме
    public List<Sprite> MonkeyRopeNoHelm; // Монка заберается по верёвке без шлема
    public List<Sprite> MonkeyWinNoHelm; // Монка смеется с призом без шлема
    public List<Sprite> MonkeyLooseNoHelm; // Монка грутит с призом без шлема
    public List<Sprite> MonkeyAfkNoHelm; // Монка ждет без шлема
    public List<Sprite> BoxAnim; // Анимации бокса

    public List<Sprite> SuperMonkeyChooseNoHelm;
    public List<Sprite> SuperMonkeyWinNoHelm;
    public List<Sprite> SuperMonkeyLoseNoHelm;
    public List<Sprite> SuperMonkeyChooseHelm;
    public List<Sprite> SuperMonkeyWinHelm;
    public List<Sprite> SuperMonkeyLoseHelm;
    /// <summary>
    /// Working copies that SaveHelmChange fills from either the helmet or the no-helmet lists;
    /// every animation call reads these, not the public lists.
    /// </summary>
    private List<Sprite> _superMonkeyChoose; // Анимации выбора главной обезьяны из (с шлемом или без)
    private List<Sprite> _superMonkeyWin;
    private List<Sprite> _superMonkeyLose;
    private List<Sprite> _monkeyRope; // Анимация верёвки из (с шлемом или без)
    private List<Sprite> _monkeyWin;
    private List<Sprite> _monkeyLoose;
    private List<Sprite> _monkeyAfk;

    public GameObject WinNumsPrefab; // Префаб цифр выйгрыша
    public List<Sprite> PrizeList; // Призы

    public bool SaveHelm; // Не снимать ли шлем. Если ставка выше определённого значения то true

    private SpriteAnimation _animation; // Код Монки
    /// <summary>
    /// Stage that EndAnim runs next: 1 after the climb, 2 after the win animation, 3 after the lose
    /// animation, 0 for nothing.
    /// </summary>
    private int _waitEndAnim; // Ожидание окончания анимации
    private GameObject _currentRope; // Кто сейчас верёвка
    private GameObject _currentPrize; // Какой сейчас приз

    private bool _win; // Выйграл ли игрок
    private bool _waitPrize; // Падает ли сейчас приз
    private bool _textUp; // Поднимаются ли цифры выйгрыша
    private int _delay; // Задержка белой цифры что бы на экране одновременно был только приз и цифра

    private Vector2 _startCoord; // Координаты обезьяны в начале бонуса
    private bool moneyWin; // Показывать ли выйгрыш
    private int _currentTurn; // Текущий заход

    /// <summary>
    /// Win numbers collected over all turns of one round; they are paid out and destroyed only once
    /// the round ends.
    /// </summary>
    private List<Text> _winTexts = new List<Text>(); // Выйгрышные цифры
    private bool SupBonusOn; // Запущен ли супербонус

    private MainController _controller; // Код класса тайфона с самой игрой

    private bool _canPlay; // Может ли игрок двигать

    /// <summary>
    /// Countdown handled at the end of FixedUpdate: _waitDelay drops by one per tick and, once at
    /// zero, _waitAction picks the next stage; a delay of 45 runs its action on the 46th tick.
    /// </summary>
    private bool _wait;// Ожидание события
    private int _waitDelay; // Задержка для ожидания
    private int _waitAction; // Действия после ожидания
    private bool SuperBonusWin;

    void Start()
    {
        _animation = FindObjectOfType<SpriteAnimation>();// Код Монки
        _controller = FindObjectOfType<MainController>();
        // World position captured once, to which the monkey returns at the start of the round and
        // of every turn.
        _startCoord = BonusMOnkey.transform.position;
        
    }

    public void StartBonus()
    {

        SaveHelm = (_controller._currentLine * 2 + 1) * _controller._currentBet >= 45; // Смотрим на ставку

        BonusMOnkey.transform.position = _startCoord; // Монку на старт

        BonusGO.SetActive(true); // Показываем

        // Must run before the animations below, because it fills _monkeyAfk and the other working
        // lists for the current helmet state.
        SaveHelmChange();// Перезаполняем состояния


        // Reactivates every rope, since EndAnim hides each climbed rope for the rest of the round.
        for (int i = 0; i < RopeList.Count; i++) RopeList[i].SetActive(true); // Включаем верёвки

        BonusMOnkey.transform.SetSiblingIndex(1); // На задний слой

        _currentTurn = 0; // Начинаем бонус
        _waitEndAnim = 0;
        _delay = 0;
        _winTexts.Clear();
        SupBonusOn = false;

        BonusMOnkey.GetComponent<Image>().sprite = _monkeyAfk[0];
        // The first frame is set as the still sprite and the rest loops, so each idle list needs
        // at least one sprite.
        _animation.StartAnimation(BonusMOnkey, _monkeyAfk.GetRange(1, _monkeyAfk.Count-1), 8, true, false,false);
        _canPlay = true;

    }

    /// <summary>
    /// Stages are checked in a fixed order each tick: falling prize, rising number, payout,
    /// super-bonus payout, then the timer.
    /// </summary>
    private void FixedUpdate()
    {
        // Анимации призов и цифр


            if (_waitPrize) // Если приз падает
            {
                // A winning prize stops higher (local y 140) than a losing one (60); both heights
                // are relative to the monkey the prize is parented to.
                if (_win)
                {
                    // Tests the position after the next 15-unit step, so the prize never passes
                    // the landing height.
                    if (_currentPrize.transform.localPosition.y - 15f < 140f)// И если в призе приз
                    {
                        _waitPrize = false;

                        _controller._audio[0].clip = _controller.Sounds[7]; // Звук 
                        _controller._audio[0].Play();

                        Destroy(_currentPrize);


                        // Обезьяна работает
                        BonusMOnkey.GetComponent<Image>().sprite = _monkeyWin[0];
                        _animation.StartAnimation(BonusMOnkey, _monkeyWin.GetRange(1, _monkeyWin.Count - 1), 2, false, false, false);

                        _waitEndAnim = 2;


                    }
                    else
                    {
                        _currentPrize.transform.localPosition = new Vector2(_currentPrize.transform.localPosition.x, _currentPrize.transform.localPosition.y - 15); // Падает

                    }
                }
                else
                {
                    // Losing prize has landed: the lose animation plays, after which EndAnim stage
                    // 3 follows.
                    if (_currentPrize.transform.localPosition.y - 15f < 60f) // И если в призе говно
                    {
                        _controller._audio[0].clip = _controller.Sounds[5]; // Звук 
                        _controller._audio[0].Play();


                        _waitPrize = false;
                        Destroy(_currentPrize);
                        _animation.StartAnimation(BonusMOnkey, _monkeyLoose, 5, false, false, false);
                        _waitEndAnim = 3;
                    }
                    else
                    {

                        _currentPrize.transform.localPosition = new Vector2(_currentPrize.transform.localPosition.x, _currentPrize.transform.localPosition.y - 15); // Падает

                    }
                }

            }

            if (_textUp) // Если цифры выьирыша поднимаются
            {
                // Ends the rise once the newest number passes two thirds of the screen height,
                // then hands over to NextTurn; only the last number moves, earlier ones stay where
                // they stopped.
                if (_winTexts.Last().gameObject.transform.position.y > Screen.height / 1.5f) // Если достигли максимума
                {
                    _textUp = false; 

                    NextTurn(); // Следующий бонус


    }
                else
                {
                    // Raises the newest number by 10 units per tick.
                    _winTexts.Last().gameObject.transform.position = new Vector2(_winTexts.Last().gameObject.transform.position.x, _winTexts.Last().gameObject.transform.position.y + 10f);

                }
            }

            // Pays the win numbers into MainController a step at a time, so they count down on
            // screen while the total counts up.
            if (moneyWin)
            {

                // Counts numbers already at "0"; when every one is, the payout is finished.
                int paid = 0;

                for (int i = 0; i < _winTexts.Count; i++)
                {
                    if (!_winTexts[i].text.Equals("0"))
                    {
                        int step = 1;

                        // Step size by total bet: up to 10 pays 1 per tick, 11 to 100 pays 10,
                        // over 100 pays 100. E.g. total 25 gives 10, so "37" goes 27, 17, 7, then
                        // the 7 is paid whole and the text becomes "0".
                        if ((_controller._currentLine * 2 + 1) * _controller._currentBet <= 10)
                        { step = 1; print("1+"); }
                        else
                        if ((_controller._currentLine * 2 + 1) * _controller._currentBet > 10 && (_controller._currentLine * 2 + 1) * _controller._currentBet <= 100)
                        { step = 10; print("10+"); }
                        else
                        if((_controller._currentLine * 2 + 1) * _controller._currentBet >100)
                        { step = 100; print("100+"); }
                        print(step);
                        if (int.Parse(_winTexts[i].text) >= step)
                        {
                            _controller.SetWin(_controller._currentWin + step);
                            _winTexts[i].text = (int.Parse(_winTexts[i].text) - step).ToString();


                        }
                        else
                        {
                            _controller.SetWin(_controller._currentWin + int.Parse(_winTexts[i].text));
                            _winTexts[i].text = "0";


                        }
                    }
                    else
                    {
                        paid++;
                    }
                }
                // Also true at once when the list is empty, with Count and paid both 0.
                if (_winTexts.Count == paid)
                {
                    for (int i = 0; i < _winTexts.Count; i++)
                    {
                        Destroy(_winTexts[i].gameObject);
                    }
                    _winTexts.Clear();
                    print("end");
                    moneyWin = false;

                    _controller._audio[1].loop = false;
                    _controller._audio[1].Stop();
                    // After five picks the super bonus follows the payout; after a round ended by
                    // a loss, the round exits.
                    if (SupBonusOn) // Если был супербонус
                    {
                        SuperBonus();
                    }
                    else
                    {
                        ExitBonus(); // Если нет
                    }
                }

            }



        // Super-bonus payout: each tick takes one from SuperText and adds one whole total bet to
        // the win, so a shown 20 with total bet 9 pays 180 over 20 ticks.
        if (SuperBonusWin)
        {
            if (int.Parse(SuperText.text) > 0)
            {
                SuperText.text = (int.Parse(SuperText.text) - 1).ToString();
                _controller.SetWin(_controller._currentWin + (_controller._currentLine * 2 + 1) * _controller._currentBet);
            }
            else
            {
                _controller._audio[1].loop = false;
                _controller._audio[1].Stop();
                SuperBonusWin = false;

                ExitBonus();
            }
        }

        // Ожидание


        if (_wait)
        {
            // Runs the pending action once the delay reaches zero; cases 3 and 4 re-arm the timer
            // themselves, chaining a second delayed stage.
            if (_waitDelay <= 0)
            {
                _waitDelay = 0;
                _wait = false;

                switch (_waitAction)
                {
                    case 1: // Если ожидали проигрыш
                        _waitAction = 0;

                        // With the helmet, the loss only removes it: the round switches to
                        // no-helmet sprites and continues with the next turn; without it, the
                        // round ends and pays what was won.
                        if (SaveHelm) // Следующий заход
                        {

                            SaveHelm = false;
                            SaveHelmChange();
                            NextTurn();
                        }
                        else
                        {
                            EndBonus();
                        }
                        break;
                    // Final stage of every exit path: hides both panels and stops both monkeys'
                    // animations.
                    case 2: // Если ожидали выход из бонуса
                        print("ExitBonus");
                        _waitAction = 0;
                        SuperText.gameObject.SetActive(false);


                        _animation.StopAnimation(BonusMOnkey, false);
                        _animation.StopAnimation(SuperBonusMOnkey, false);
                        BonusGO.SetActive(false);
                        SuperBonusGO.SetActive(false);
                        break;
                    // Reached 45 ticks after a losing super pick: plays the lose animation and
                    // exits 40 ticks later through case 5.
                    case 3: // Если ожидали выбора между грушей и кораблем
                        _animation.StartAnimation(SuperBonusMOnkey, _superMonkeyLose, 5, true, false, false);
                        _wait = true;
                        _waitDelay = 40;
                        _waitAction = 5;


                        break;
                    // Reached 35 ticks after a winning super pick: shows a random multiplier and
                    // starts its payout 40 ticks later through case 6.
                    case 4:

                        _animation.StartAnimation(SuperBonusMOnkey, _superMonkeyWin, 10, true, false, false);
                        SuperText.gameObject.SetActive(true);
                        // Random.Range with ints excludes the upper bound, so the value is 9 to
                        // 99.
                        SuperText.text = Random.Range(9, 100).ToString();

                        _wait = true;
                        _waitDelay = 40;
                        _waitAction = 6;

                        break;
                    case 5:
                        _waitAction = 0;
                        ExitBonus();
                        break;
                    case 6:
                        _waitAction = 0;
                        // Hands the counting to the SuperBonusWin block above, which runs from the
                        // next tick on.
                        SuperBonusWin = true;
                        _controller._audio[1].clip = _controller.Sounds[17];
                        _controller._audio[1].loop = true;
                        _controller._audio[1].Play();
                        break;
                }
            }
            else
            {
                _waitDelay--;

            }
        }
    }

    /// <summary>
    /// Button handler for a rope; _canPlay blocks further picks until NextTurn or SuperBonus
    /// reopens input.
    /// </summary>
    public void ClickRope(int ropeId)
    {
        if (!_canPlay) // Если не может играть то ничего не делаем
        {
            return;
        }
        _canPlay = false;

        _animation.StopAnimation(BonusMOnkey, false);
        // Places the monkey 36 units left of the rope in local coordinates, keeping its height.
        BonusMOnkey.transform.localPosition = new Vector2(RopeList[ropeId].transform.localPosition.x - 36, BonusMOnkey.transform.localPosition.y); // Перемещаем монку под верёвку
        _animation.StartAnimation(BonusMOnkey, _monkeyRope, 5, false, false, false);
        // When the climb ends, EndAnim stage 1 drops the prize.
        _waitEndAnim = 1;
        _currentRope = RopeList[ropeId];

        // Draws the climbing monkey above the ropes; StartBonus and NextTurn send it back to
        // sibling index 1.
        BonusMOnkey.transform.SetAsLastSibling(); // На передний слой

        _controller._audio[1].clip = _controller.Sounds[14];
        _controller._audio[1].loop = false;
        _controller._audio[1].Play();

    }

    public void EndAnim()
    {
        switch (_waitEndAnim)
        {
            case 1: // Как обезьяна закончила плдниматься
                _currentRope.SetActive(false);
                // Moves the monkey 87 units right of the climbed rope, below where the prize
                // lands.
                BonusMOnkey.transform.localPosition = new Vector2(_currentRope.transform.localPosition.x + 87, BonusMOnkey.transform.localPosition.y); // Перемещаем монку на приз

                _currentPrize = new GameObject(); // Создаем приз. Наверное можно было запилить одну гамешку и только менять спрайты...

                // The upper bound is exclusive, so every prize is equally likely and only index 0
                // wins: with 4 prizes that is one chance in 4.
                int prizeId = Random.Range(0, PrizeList.Count);
                _win = prizeId == 0;
                BonusMOnkey.GetComponent<Image>().sprite = _monkeyAfk[0];
                _currentPrize.AddComponent<Image>().sprite = PrizeList[prizeId];
                _currentPrize.GetComponent<RectTransform>().sizeDelta = PrizeList[prizeId].rect.size;
                // Parenting to the monkey makes the landing heights checked in FixedUpdate
                // relative to the monkey.
                _currentPrize.transform.SetParent(BonusMOnkey.transform);
                _currentPrize.transform.localScale = BonusMOnkey.transform.localScale;
                // Starts above the screen, at 1.1 times its height and at the rope's x in world
                // coordinates; FixedUpdate then lowers it 15 units per tick.
                _currentPrize.transform.position = new Vector2(_currentRope.transform.position.x, Screen.height * 1.1f);
                _waitPrize = true;

                _waitEndAnim = 0;

                break;
            // Stage 2: after the win animation, spawns a win number that FixedUpdate raises before
            // NextTurn.
            case 2: // Как приз спрыгнул
                GameObject winObject = Instantiate(WinNumsPrefab, new Vector2(_currentRope.transform.position.x, BonusMOnkey.transform.position.y * 1.2f), BonusMOnkey.transform.rotation); // Создаем выйгрышные цифры
                _winTexts.Add(winObject.GetComponent<Text>());
                // Parented beside the monkey, not to it, so the number stays when the monkey moves
                // for the next turn.
                _winTexts.Last().transform.SetParent(BonusMOnkey.transform.parent);
                _winTexts.Last().gameObject.SetActive(true);
                _winTexts.Last().transform.localScale = BonusMOnkey.transform.localScale * 1.5f;


                // Prize between the total bet and ten times it, upper bound excluded: total 9
                // gives 9 to 89.
                _winTexts.Last().text = Random.Range((_controller._currentLine * 2 + 1) * _controller._currentBet, (_controller._currentLine * 2 + 1) * _controller._currentBet * 10).ToString();

                _controller._audio[0].clip = _controller.Sounds[31];
                _controller._audio[0].Play();
                _textUp = true;
                _waitEndAnim = 0;
                break;
            // Stage 3: loops the second lose animation and arms a 45-tick wait whose case 1
            // decides between losing the helmet and ending the round.
            case 3:
                // Если приз упал
                _animation.StopAnimation(BonusMOnkey, false);
                _animation.StartAnimation(BonusMOnkey, MonkeyLoose2, 5, true, false, false);
                _controller._audio[0].clip = _controller.Sounds[30];
                _controller._audio[0].Play();

                _wait = true;
                _waitDelay = 45;
                _waitAction = 1;
                _waitEndAnim = 0;
                break;
        }
    }

    /// <summary>
    /// Called when an unprotected pick loses; pays any numbers won so far before exiting, or exits
    /// at once if there are none.
    /// </summary>
    private void EndBonus()
    {
        print("EndBonus");
        if (_winTexts.Count != 0)
        {
            moneyWin = true;
            _controller._audio[1].clip = _controller.Sounds[17];
            _controller._audio[1].loop = true;
            _controller._audio[1].Play();
        }
        else
        {
            ExitBonus();
        }
    }
    /// <summary>
    /// Opens the developer's store page through Application.OpenURL.
    /// </summary>
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=example%20studio");
    }
    /// <summary>
    /// Opens the game's own store page for rating.
    /// </summary>
    public void RateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.CrazyMonkey");
    }
    public void test()
    {


    }
    /// <summary>
    /// Re-enables MainController's auto button and starts a 30-tick wait whose case 2 hides the
    /// round.
    /// </summary>
    private void ExitBonus()
    {
        _controller.AutoButton.interactable = true;
        _controller._audio[2].clip = _controller.Sounds[20];
        _controller._audio[2].loop = false;
        _controller._audio[2].Play();
        _wait = true;
        _waitDelay = 30;
        _waitAction = 2;
    }

    /// <summary>
    /// Copies the helmet or no-helmet sprite lists into the working lists every other method
    /// animates from; it must run again whenever SaveHelm changes.
    /// </summary>
    private void SaveHelmChange()
    {
        print("SaveHelmOut");
        if (SaveHelm) // Заполняем нужные ссылки
        {
            _monkeyRope = new List<Sprite>(MonkeyRopeHelm);
            _monkeyWin = new List<Sprite>(MonkeyWinHelm);
            _monkeyLoose = new List<Sprite>(MonkeyLooseHelm);
            _monkeyAfk = new List<Sprite>(MonkeyAfkHelm);

            _superMonkeyChoose = new List<Sprite>(SuperMonkeyChooseHelm);
            _superMonkeyWin = new List<Sprite>(SuperMonkeyWinHelm);
            _superMonkeyLose = new List<Sprite>(SuperMonkeyLoseHelm);
        }
        else
        {
            _monkeyRope = new List<Sprite>(MonkeyRopeNoHelm);
            _monkeyWin = new List<Sprite>(MonkeyWinNoHelm);
            _monkeyLoose = new List<Sprite>(MonkeyLooseNoHelm);
            _monkeyAfk = new List<Sprite>(MonkeyAfkNoHelm);

            _superMonkeyChoose = new List<Sprite>(SuperMonkeyChooseNoHelm);
            _superMonkeyWin = new List<Sprite>(SuperMonkeyWinNoHelm);
            _superMonkeyLose = new List<Sprite>(SuperMonkeyLoseNoHelm);
        }
    }

    /// <summary>
    /// Called after each winning pick and after a helmet-saved loss; the turn counter rises from 0
    /// to 4, so the fifth such call starts the payout and super bonus instead of a new turn.
    /// </summary>
    private void NextTurn()
    {
        if (_currentTurn >= 4) // Если больше 5 заходов то можно выводить выйгрышь и запускать суперБонус
        {
            SupBonusOn = true;
            moneyWin = true;
            _controller._audio[1].clip = _controller.Sounds[17];
            _controller._audio[1].loop = true;
            _controller._audio[1].Play();
        }
        else
        {
            print("NextTurn");
            BonusMOnkey.transform.SetSiblingIndex(1);
            _canPlay = true;
            _currentTurn++;

            BonusMOnkey.transform.position = _startCoord;
            _animation.StopAnimation(BonusMOnkey, false);
            BonusMOnkey.GetComponent<Image>().sprite = _monkeyAfk[0];
            _animation.StartAnimation(BonusMOnkey, _monkeyAfk.GetRange(1, _monkeyAfk.Count - 1), 8, true, false, false);
        }
    }

    /// <summary>
    /// Shows the super panel, resets every choice to the first win frame and reopens input for
    /// SuperChoose.
    /// </summary>
    private void SuperBonus()
    {
        print("SuperBonus");

        SuperBonusGO.SetActive(true);
        SuperBonusMOnkey.GetComponent<Image>().sprite = _superMonkeyChoose[0];
        _animation.StartAnimation(SuperBonusMOnkey, _superMonkeyChoose, 7, true, false, false);
        for (int i = 0; i < SuperChooseGO.Count; i++)
        {
            SuperChooseGO[i].GetComponent<Image>().sprite = SuperChooseWin[0];
        }
        _canPlay = true;
    }

    /// <summary>
    /// Handler for a super-bonus choice; n indexes SuperChooseGO.
    /// </summary>
    public void SuperChoose(int n)
    {
        if (!_canPlay)
        {
            return;
        }


        _canPlay = false;

        _animation.StopAnimation(SuperBonusMOnkey, false);

        // Only 51 to 99 win, 49 of the 100 values, so a win is slightly less likely than a loss.
        if (Random.Range(0, 100) > 50)
        {
            print("Win");

            _animation.StartAnimation(SuperChooseGO[n], SuperChooseWin, 5, false, false, false);
            // Places the multiplier text over the chosen item before case 4 shows it.
            SuperText.gameObject.transform.position = SuperChooseGO[n].transform.position;
            _wait = true;
            _waitDelay = 35;
            _waitAction = 4;


        }
        else
        {
            print("Loose");

            _animation.StartAnimation(SuperChooseGO[n], SuperChooseLoose, 5, false, false, false);
            _wait = true;
            _waitDelay = 45;
            _waitAction = 3;
        }
    }

}
