/*
 * Checks SpriteAnimation on the controller's object, which steps the sprites of a clip onto a
 * target Image over frames and can clone a target with an outline.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpriteAnimationTests : GameTest
{
    private SpriteAnimation Animation => Main.GetComponent<SpriteAnimation>();

    [Fact]
    public void FramesAdvanceEveryDelayPlusOneStepsAndAClipStopsOnItsLastFrameOrLoops()
    {
        var clip = Enumerable.Range(0, 3).Select(i => UnityEngine.Sprite.Create("clip" + i)).ToList();
        var target = new GameObject("Target");
        var image = target.AddComponent<Image>();
        // With delay 2 the sprite changes every third step: none after 2 steps, clip0 after 3 and
        // clip1 after 6. Without loop the clip holds clip2 by step 15, and the target is dropped
        // from _animationTarget.
        Animation.StartAnimation(target, clip, 2, false, false);
        Frames(2);
        Assert.Null(image.sprite);
        Frames(1);
        Assert.Equal("clip0", image.sprite.name);
        Frames(3);
        Assert.Equal("clip1", image.sprite.name);
        Frames(9);
        Assert.Equal("clip2", image.sprite.name);
        Assert.DoesNotContain(target, Animation._animationTarget);

        // With delay 0 and loop on, the sprite changes each step, so step 4 wraps back to clip0;
        // ChangeLoop turns looping off, so the clip ends on clip2 and the target is dropped.
        Animation.StartAnimation(target, clip, 0, true, false);
        Frames(4);
        Assert.Equal("clip0", image.sprite.name);
        Animation.ChangeLoop(target);
        Frames(5);
        Assert.Equal("clip2", image.sprite.name);
        Assert.DoesNotContain(target, Animation._animationTarget);
    }

    [Fact]
    public void AddOutlineReturnsAnOutlinedCloneUnderTheSameParent()
    {
        // The clone gets the red color, the given sprite and an Outline, while the original keeps
        // its sprite and gets no Outline.
        var target = Main.MainMonkey;
        var sprite = Sprite(target);
        var outline = Animation.AddOutline(target, new Color(1f, 0f, 0f), UnityEngine.Sprite.Create("outline"));
        Assert.NotSame(target, outline);
        Assert.Same(target.transform.parent, outline.transform.parent);
        Assert.NotNull(outline.GetComponent<Outline>());
        Assert.Equal("outline", Sprite(outline));
        Assert.Equal(new Color(1f, 0f, 0f), outline.GetComponent<Image>().color);
        Assert.Null(target.GetComponent<Outline>());
        Assert.Equal(sprite, Sprite(target));
    }
}
