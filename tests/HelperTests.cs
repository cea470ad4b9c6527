/*
 * Attaches each helper component to a new game object, sets its public fields, then advances the
 * engine frame by frame with Run and checks the results. The tests cover audio volume and pitch
 * ramps, event callbacks, random activation counts, teeter angles, button interactability and
 * console output. Created objects are reachable through Engine.scene, which one test reads back by
 * position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs each helper component on an object that holds it, with the stand-in's frames.
/// </summary>
public class HelperTests
{
    /// <summary>
    /// Steps the engine at 1/60 s per frame. The frame count is seconds*60 rounded, so 0.1 gives 6
    /// frames and 1.4 gives 84.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Step(1f / 60);
    }

    [Fact]
    public void AudioRampsRaiseVolumeOverTimeRaisePitchAtOnceAndFadePitchToZero()
    {
        GameObject holder = new GameObject("audio");
        AudioSource source = holder.AddComponent<AudioSource>();
        source.volume = 0.5f;
        IncreaseAudio volume = holder.AddComponent<IncreaseAudio>();
        volume.audioSource = source;
        volume.increaseAmount = 0.3f;
        volume.transitionTime = 1;
        IncreasePitch pitch = holder.AddComponent<IncreasePitch>();
        pitch.audioSource = source;
        pitch.increaseAmount = 0.5f;
        FadeAudioPitch fade = holder.AddComponent<FadeAudioPitch>();
        fade.soundSource = source;
        fade.desolveTime = 1;
        // Six frames run before any helper is called.
        Run(0.1f);
        volume.increaseVolume();
        Run(0.1f);
        // After six frames the volume has gained part of the 0.3 step above 0.5. By 0.4 s in total
        // it sits exactly at 0.8, even though transitionTime is 1.
        Assert.InRange(source.volume, 0.55f, 0.65f);
        Run(0.3f);
        Assert.Equal(0.8f, source.volume);
        pitch.increasePitch();
        // With no frames run, pitch is expected to jump straight from 1 to 1.5.
        Assert.Equal(1.5f, source.pitch);
        fade.FadePitch();
        Run(1.4f);
        // Pitch is still a little above zero after 1.4 s of fading and exactly zero after 1.6 s,
        // although desolveTime is 1.
        Assert.InRange(source.pitch, 0.01f, 0.15f);
        Run(0.2f);
        Assert.Equal(0f, source.pitch);
    }

    [Fact]
    public void EventHelpersFireOnCallOnTheBallsTriggerOnAnyCollisionAndOnDisable()
    {
        GameObject holder = new GameObject("events");
        List<string> fired = new List<string>();
        ActivateEvent call = holder.AddComponent<ActivateEvent>();
        call.Event.AddListener(() => fired.Add("call"));
        holder.AddComponent<EventTrigger2D>().hitTrigger.AddListener(() => fired.Add("trigger"));
        holder.AddComponent<EventHitTrigger2D>().fireEvent.AddListener(() => fired.Add("hit"));
        holder.AddComponent<OnDeactivate>().deactivate.AddListener(() => fired.Add("disabled"));
        Collider2D ball = new GameObject("ball") { tag = "Ball" }.AddComponent<Collider2D>();
        Run(0.1f);
        call.activateEvent();
        // Only one "trigger" entry is expected from the two trigger messages, so the untagged
        // collider must not fire and the "Ball"-tagged one must. The second "trigger" comes from
        // activateButton.
        holder.SendMessage("OnTriggerEnter2D", new GameObject("other").AddComponent<Collider2D>());
        holder.SendMessage("OnTriggerEnter2D", ball);
        holder.GetComponent<EventTrigger2D>().activateButton();
        // The collision carries the ball's game object and is expected to fire "hit".
        holder.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ball.gameObject });
        // Deactivating the holder is expected to add "disabled" last, after every earlier callback
        // in call order.
        holder.SetActive(false);
        Assert.Equal(new[] { "call", "trigger", "trigger", "hit", "disabled" }, fired);
    }

    static int[] RandomActivations(float seconds, params (bool repeats, bool onEnable)[] settings)
    {
        int[] fired = new int[settings.Length];
        for (int i = 0; i < settings.Length; i++)
        {
            // Each listener needs its own copy of the index, so it increments only its own slot.
            int n = i;
            RandomActivation random = new GameObject("random" + i).AddComponent<RandomActivation>();
            (random._repeats, random._onEnable, random.minTime, random.maxTime) = (settings[i].repeats, settings[i].onEnable, 0.1f, 0.2f);
            random.RandomEvent.AddListener(() => fired[n]++);
        }
        Run(seconds);
        return fired;
    }

    [Fact]
    public void RandomActivationFiresAfterRandomDelaysOverAndOver()
    {
        // 0.05 s is 3 frames, shorter than the 0.1 s minimum delay, so nothing fires.
        Assert.Equal(0, RandomActivations(0.05f, (true, true))[0]);
        int[] fired = RandomActivations(1, (true, true));
        // Delays of 0.1 to 0.2 s over one second allow roughly 5 to 10 firings, and the lower
        // bound of 4 leaves slack.
        Assert.InRange(fired[0], 4, 10);
    }

    [Fact]
    public void RandomActivationWithoutRepeatsFiresOnceAndWithoutOnEnableWaitsForActivate()
    {
        int[] fired = RandomActivations(1, (false, true), (false, false));
        Assert.Equal(new[] { 1, 0 }, fired);
        // The last scene object is the second instance, created with onEnable false.
        Engine.scene.Last().GetComponent<RandomActivation>().Activate();
        Run(1);
        Assert.Equal(new[] { 1, 1 }, fired);
    }

    [Fact]
    public void TeeterRocksBetweenItsTwoAnglesAndInverseRotationSwapsTheEnds()
    {
        RotateTeeter teeter = new GameObject("teeter").AddComponent<RotateTeeter>();
        RotateTeeter inverse = new GameObject("inverse").AddComponent<RotateTeeter>();
        inverse.inverseRotation = true;
        List<float> angles = new List<float>();
        for (int i = 0; i < 400; i++)
        {
            Run(1f / 60);
            angles.Add(teeter.transform.eulerAngles.z);
            // The inverse teeter must mirror the normal one to three decimals on every frame.
            Assert.Equal(-angles[i], inverse.transform.eulerAngles.z, 3);
        }
        // 400 frames is about 6.7 s, enough for the teeter to reach +4 and −4 degrees within one
        // decimal.
        Assert.Equal(4f, angles.Max(), 1);
        Assert.Equal(-4f, angles.Min(), 1);
    }

    [Fact]
    public void TextFlagYMakesTheButtonInteractableAndOtherTextDoesNot()
    {
        Button[] buttons = new[] { "y", "Y", "yes" }.Select(text =>
        {
            GameObject holder = new GameObject(text);
            // Each button starts in the opposite state from the one expected, so the assertion
            // shows the converter set it. Only lowercase "y" turns it on.
            holder.AddComponent<Button>().interactable = text != "y";
            holder.AddComponent<stringBoolConverter>().hasBool = text;
            return holder.GetComponent<Button>();
        }).ToArray();
        Run(0.1f);
        Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.interactable));
    }

    [Fact]
    public void LevelDotsLogALineForEachDotEachTimeTheyAreEnabled()
    {
        StringWriter log = new StringWriter();
        TextWriter standardOutput = Console.Out;
        Console.SetOut(log);
        GameObject holder = new GameObject("dots");
        // The three empty dot slots should log one line each per enable.
        holder.AddComponent<LevelDotUpdate>().levelDots = new GameObject[3];
        Run(0.1f);
        holder.SetActive(false);
        holder.SetActive(true);
        Console.SetOut(standardOutput);
        // Six lines means three from the first enable plus three after re-enabling. Empty entries
        // are dropped so a trailing newline is not counted.
        Assert.Equal(6, log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }
}
