/*
 * Tests the transition components (move, scale, rotate, colour and alpha), stepping time with
 * Engine.Run. They check that each tween reaches its target and raises completeAction, that the
 * Easing functions return the expected values, and that delay, reverse, presets, loop and
 * ping-pong behave. Completions are tallied in a shared counter, fed by listeners added to each
 * tween's completeAction.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests : Scene
{
    /// <summary>
    /// Counts completeAction calls. xUnit builds a new instance for each test, so it starts at zero
    /// in every test.
    /// </summary>
    int completed;

    /// <summary>A rotation and a colour tween beside move and scale, an alpha tween on a CanvasGroup of its own; every end is counted.</summary>
    (TransitionRotate, TransitionColor, TransitionAlpha) Tweens(GameObject go, TransitionMove move, TransitionScale scale)
    {
        var rotate = go.AddComponent<TransitionRotate>();
        rotate.to = 90;
        var color = go.AddComponent<TransitionColor>();
        color.to = new Color(1, 0, 0, 1);
        // The alpha tween sits on its own object, "Faded", with a CanvasGroup, so its result is
        // read from that group rather than from go.
        var alpha = Add<CanvasGroup>("Faded").gameObject.AddComponent<TransitionAlpha>();
        alpha.to = 0.25f;
        foreach (var action in new[] { move.completeAction, scale.completeAction, rotate.completeAction, color.completeAction, alpha.completeAction })
            action.AddListener(() => completed++);
        return (rotate, color, alpha);
    }

    [Fact]
    public void EachTweenReachesItsEndAndCallsItsCompleteAction()
    {
        var image = Img("Tweened");
        var go = image.gameObject;
        var move = go.AddComponent<TransitionMove>();
        move.to = new Vector2(10, 20);
        var scale = go.AddComponent<TransitionScale>();
        scale.to = new Vector3(2, 2, 1);
        var (rotate, color, alpha) = Tweens(go, move, scale);
        var group = alpha.GetComponent<CanvasGroup>();

        // At 0.5 s the move is expected halfway to x = 10, and nothing has completed yet; after
        // 1.1 s in all, all five tweens have completed.
        Engine.Run(0.5f);
        Assert.InRange(move.GetComponent<RectTransform>().anchoredPosition.x, 4, 6);
        Assert.Equal(0, completed);
        Engine.Run(0.6f);
        Assert.Equal(5, completed);
        Assert.Equal(20, move.GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal(2, go.transform.localScale.x);
        Assert.Equal(90, go.transform.eulerAngles.z);
        Assert.Equal(0, image.color.g);
        Assert.Equal(0.25f, group.alpha);
        // The finished move component is expected to have been removed from the object.
        Assert.Null(go.GetComponent<TransitionMove>());
    }

    [Fact]
    public void EasingCurves()
    {
        Assert.Equal(0.5f, Easing.changeValue(0, 1, 0.5f, 1, EaseType.Linear));
        // EaseInQuad at half time gives 0.5² = 0.25. EaseOutQuad gives 1 − 0.5² = 0.75.
        Assert.Equal(0.25f, Easing.changeValue(0, 1, 0.5f, 1, EaseType.EaseInQuad));
        Assert.Equal(0.75f, Easing.changeValue(0, 1, 0.5f, 1, EaseType.EaseOutQuad));
        // Time 1 of 2 under EaseInQuad: 2 + 0.25 × (6 − 2) = 3. Next, linear at 1 of 4: 1 + 0.25 ×
        // 2 = 1.5.
        Assert.Equal(3, Easing.changeVector2(new Vector2(2, 0), new Vector2(6, 0), 1, 2, EaseType.EaseInQuad).x);
        Assert.Equal(1.5f, Easing.changeVector3(Vector3.one, new Vector3(3, 3, 3), 1, 4, EaseType.Linear).z);
    }

    static float X(TransitionMove move) => move.GetComponent<RectTransform>().anchoredPosition.x;

    [Fact]
    public void TweensDelayReverseLoopPingPongAndTakePresets()
    {
        var move = Move(Obj("Moved"), 10, 0);
        move.delay = 0.5f;
        move.playForward();
        // The 0.5 s delay has not run out at 0.45 s, so the object has not moved.
        Engine.Run(0.45f);
        Assert.Equal(0, X(move));
        Engine.Run(1.2f);
        Assert.Equal(10, X(move));
        move.delay = 0;
        move.playReverse();
        Engine.Run(0.5f);
        Assert.InRange(X(move), 4, 6);
        Engine.Run(0.6f);
        Assert.Equal(0, X(move));

        move.transitionParams = new[] { new TransitionParams { duration = 2, easing = EaseType.EaseInQuad } };
        move.start(true, 0);
        // Preset 0 lasts 2 s with EaseInQuad, so at 1 s x = 0.5² × 10 = 2.5.
        Engine.Run(1);
        Assert.InRange(X(move), 2, 3);
        move.start(true, 1);
        Engine.Run(0.5f);
        Assert.InRange(X(move), 4, 6);

        var loop = Move(Obj("Looped"), 10, 0);
        loop.type = TweenType.Loop;
        loop.completeAction.AddListener(() => completed++);
        loop.playForward();
        var ping = Move(Obj("PingPonged"), 10, 0);
        ping.type = TweenType.PingPong;
        ping.playForward();
        // At 1.2 s the loop has restarted and is 0.2 into its second cycle, so x ≈ 2. The
        // ping-pong is heading back, so x ≈ 8. By 2.5 s the loop has completed twice; only the
        // loop has a counting listener.
        Engine.Run(1.2f);
        Assert.InRange(X(loop), 1, 3);
        Assert.InRange(X(ping), 7, 9);
        Engine.Run(1.3f);
        Assert.Equal(2, completed);
    }

    [Fact]
    public void ReversedLoopsRestartFromTheirEndEachCycle()
    {
        var go = Img("Looped").gameObject;
        var move = Move(go, 10, 0);
        var scale = Scale(go, 2);
        var (rotate, color, alpha) = Tweens(go, move, scale);
        // Clearing runOnStart and oneTime means these tweens run only from the calls below and
        // stay on the object after each cycle.
        rotate.runOnStart = rotate.oneTime = color.runOnStart = color.oneTime = alpha.runOnStart = alpha.oneTime = false;
        move.type = scale.type = rotate.type = color.type = alpha.type = TweenType.Loop;
        move.playReverse();
        scale.playReverse();
        rotate.playReverse();
        color.start(false);
        alpha.playReverse();

        // At 1.5 s each reversed loop has ended once and restarted from its end. The move, going
        // 10 → 0, is back near 5, and the rotation is near 45.
        Engine.Run(1.5f);
        Assert.Equal(5, completed);
        Assert.InRange(X(move), 4, 6);
        Assert.InRange(go.transform.localScale.x, 0.8f, 1.2f);
        Assert.InRange(go.transform.eulerAngles.z, 40, 50);
        Assert.InRange(go.GetComponent<Image>().color.g, 0.4f, 0.6f);
        Assert.InRange(alpha.GetComponent<CanvasGroup>().alpha, 0.55f, 0.7f);
    }
}
