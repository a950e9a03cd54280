/*
 * Plays frame-by-frame sprite animations on UI Images, keeping one entry per target in parallel
 * lists indexed alike, so every list must grow and shrink together. StartAnimation appends an
 * entry, FixedUpdate advances every entry each step, and StopAnimation removes it. Plain entries
 * count fixed steps between frames, while special entries fade out, swap sprite and fade back in
 * over the delay in seconds. A non-looping entry stops itself after its last frame. A target named
 * MainMonkey then restarts with a random MonkeyAnim clip, so it keeps cycling idle variations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour
{
    /// <summary>
    /// For plain entries this is a count of FixedUpdate steps; for special entries it is the
    /// seconds of one full fade-out plus fade-in.
    /// </summary>
    private List<int> _delayList = new List<int>();
    private List<int> _playing = new List<int>();
    private List<List<Sprite>> _animationList = new List<List<Sprite>>();
    public List<GameObject> _animationTarget = new List<GameObject>();
    /// <summary>
    /// Plain entries count elapsed steps here. Special entries store a phase: 0 means start fading
    /// out, positive is the Time.time the fade-out began, and negative is minus the Time.time the
    /// fade-in began.
    /// </summary>
    private List<float> _elapsed = new List<float>();

    private List<Image> _animationComponentTarget = new List<Image>();

    private List<bool> _loop = new List<bool>();

    private List<bool> _specialAnim = new List<bool>();

    private List<bool> _destroy = new List<bool>();

    /// <summary>
    /// StopAnimation picks an index with Random.Range(0, 4), which gives 0 to 3, so this needs at
    /// least four clips.
    /// </summary>
    public List<List<Sprite>> MonkeyAnim;

    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        PlayAnimation();
    }

    private void PlayAnimation()
    {
        try
        {
            for (int i = 0; i < _animationComponentTarget.Count; i++)
            {
                if (_specialAnim[i])
                {
                    if (_elapsed[i] == 0)
                    {
                        // Example: with delay 6 the image fades to alpha 0 over 3 seconds.
                        _animationComponentTarget[i].CrossFadeAlpha(0, _delayList[i] / 2f, false);
                        _elapsed[i] = Time.time;
                    }
                    else if (_elapsed[i] > 0)
                    {
                        if (_elapsed[i] + _delayList[i] / 2f < Time.time)
                        {
                            // The sprite is swapped only after the fade-out has had its half of
                            // the delay, so the change happens while the image is invisible.
                            _animationComponentTarget[i].sprite = _animationList[i][_playing[i]];
                            _animationComponentTarget[i].CrossFadeAlpha(1, _delayList[i] / 2f, false);
                            _elapsed[i] = Time.time * -1;
                        }
                    }
                    else
                    {
                        // Negating recovers the fade-in start plus half the delay. For a fade-in
                        // begun at time 10 with delay 6, the stored value is -10 and the frame
                        // ends at (-10 - 3) * -1 = 13.
                        if (((_elapsed[i] - _delayList[i] / 2f) * -1 <= Time.time))
                        {
                            _elapsed[i] = 0;
                            if ((_playing[i] + 1) != _animationList[i].Count)
                            {
                                _playing[i]++;
                            }
                            else
                            {
                                if (_loop[i])
                                {
                                    _playing[i] = 0;
                                }
                                else
                                {
                                    StopAnimation(_animationTarget[i]);
                                    i--;
                                } 
                            }
                        }
                    }
                }
                else
                {
                    // The counter starts at 0 and counts up to the delay, so with delay 6 a new
                    // sprite is shown on every seventh step, including the first. With delay 0, a
                    // new sprite is shown on every step.
                    if (_elapsed[i] >= _delayList[i])
                    {
                        _elapsed[i] = 0;
                        _animationComponentTarget[i].sprite = _animationList[i][_playing[i]];
                        if ((_playing[i] + 1) != _animationList[i].Count)
                        {
                            _playing[i]++;
                        }
                        else
                        {
                            if (_loop[i])
                            {
                                _playing[i] = 0;
                            }
                            else
                            {
                                StopAnimation(_animationTarget[i]);
                                i--;
                            }
                        }
                    }
                    else
                    {
                        _elapsed[i]++;
                    }
                }
            }
        }
        catch (Exception exx)
        {
            // An exception ends the whole pass, so entries after the failing one do not advance
            // this step.
            print("Error anim " + exx);
        }
    }

    /// <summary>
    /// Clones the target under the same parent at its position with unit scale and adds an Outline.
    /// It gives the clone the outline sprite and color, then returns it for the caller to place and
    /// remove.
    /// </summary>
    public GameObject AddOutline(GameObject target, Color clr, Sprite outline)
    {
        GameObject copy = Instantiate(target, target.transform.position, Quaternion.identity);
        copy.transform.parent = target.transform.parent;
        copy.transform.localScale = new Vector3(1f, 1f, 1f);
        copy.AddComponent<Outline>();
        Image image = copy.GetComponent<Image>();
        image.sprite = outline;
        image.color = clr;
        return copy;
    }



    public void StartAnimation(GameObject animTarget, List<Sprite> animList, int delay, Boolean loop, Boolean destroy, Boolean niceAnim = false)
    {
        // A target that is already animating keeps its current clip; calling StopAnimation first
        // is needed before switching clips.
        if (_animationTarget.Contains(animTarget))
        {
            return;
        }
        // The target needs an Image component. One value is appended to each list so the shared
        // index stays aligned.
        _animationComponentTarget.Add(animTarget.GetComponent<Image>());
        _loop.Add(loop);
        _specialAnim.Add(niceAnim);
        _animationTarget.Add(animTarget);
        _animationList.Add(animList);
        _delayList.Add(delay);
        _elapsed.Add(0);
        _playing.Add(0);
        _destroy.Add(destroy);
    }

    /// <summary>
    /// Looping entries are reset to their first sprite, while non-looping ones keep the last frame
    /// shown. Passing destroy as true only prevents MainMonkey from restarting.
    /// </summary>
    public void StopAnimation(GameObject animTarget, Boolean destroy = false)
    {
        for (int i = 0; i < _animationTarget.Count; i++)
        {
            if (_animationTarget[i] == animTarget)
            {
                if (_loop[i])
                {
                    _animationComponentTarget[i].sprite = _animationList[i][0];
                }

                _loop.RemoveAt(i);
                _specialAnim.RemoveAt(i);
                _animationComponentTarget.RemoveAt(i);

                // The target is captured before removal so the name checks below still work.
                GameObject target = _animationTarget[i];


                _destroy.RemoveAt(i);
                _animationTarget.RemoveAt(i);
                _animationList.RemoveAt(i);
                _delayList.RemoveAt(i);
                _elapsed.RemoveAt(i);
                _playing.RemoveAt(i);
                if (target.name.Equals("BonusMOnkey"))
                {
                    FindObjectOfType<Bonus>().EndAnim();
                }
                if(target.name.Equals("MainMonkey") && !destroy)
                {
                    // The restarted idle clip is non-looping with delay 6, so it chains another
                    // random clip each time it ends.
                    StartAnimation(target, MonkeyAnim[UnityEngine.Random.Range(0, 4)], 6, false, true, false);
                }
            }
        }
    }

    /// <summary>
    /// Turning looping off lets a running animation finish at its last frame and stop. For
    /// MainMonkey, that hands over to the idle clips.
    /// </summary>
    public void ChangeLoop(GameObject animTarget)
    {
        for (int i = 0; i < _animationTarget.Count; i++)
        {
            if (_animationTarget[i] == animTarget)
            {
                _loop[i] = !_loop[i];
            }
        }

    }
}
