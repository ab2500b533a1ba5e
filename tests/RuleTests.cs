/*
 * Each test checks one rule that the player-level tests depend on, using the same scene harness.
 * The rules are the messenger's call order, the single instance of each controller, when a save
 * file exists, conflict marking, notes on a used-up colour, a disabled button, the rate prompt
 * taking precedence over the ad, and hour formatting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void MessengerCallsListenersInOrderAndKeepsLateOnesForTheNextBroadcast()
    {
        List<string> calls = new List<string>();
        // The first listener adds a third listener while the broadcast runs; that listener is not
        // called until the next broadcast.
        Messenger.AddListener("TEST", () => { calls.Add("a"); Messenger.AddListener("TEST", () => calls.Add("c")); });
        Messenger.AddListener("TEST", () => calls.Add("b"));
        Messenger.AddListener<int>("TEST_INT", n => calls.Add("n" + n));
        // Broadcasting to an event with no listeners does nothing and does not throw.
        Messenger.Broadcast("NOBODY");
        Messenger.Broadcast("TEST");
        Messenger.Broadcast<int>("TEST_INT", 7);
        Assert.Equal(new[] { "a", "b", "n7" }, calls);
        calls.Clear();
        Messenger.Broadcast("TEST");
        Assert.Equal(new[] { "a", "b", "c" }, calls);
    }

    [Fact]
    public void ALaterControllerCopyDestroysItself()
    {
        GUIHelper gui = GUIHelper.control;
        GamePlay game = GamePlay.control;
        GameObject copy = new GameObject("Copy");
        copy.AddComponent<GUIHelper>();
        copy.AddComponent<GamePlay>();
        // The later copy is destroyed, and Unity's == reports a destroyed object as null, so both
        // controls stay the first ones.
        Assert.True(copy == null);
        Assert.Same(gui, GUIHelper.control);
        Assert.Same(game, GamePlay.control);
    }

    [Fact]
    public void OnlyAGameInProgressIsKeptToResume()
    {
        // A game left with nothing placed leaves no save file, so Play offers no Resume.
        Run("click Play", "click Beginner", "click Back");
        Assert.False(File.Exists(GamePlay.control.FileToSavePath));
        Assert.DoesNotContain("Resume", Run("click Play"));

        int[] blank = FirstBlank();
        // A single note is enough to write the save.
        Run("click Beginner", "tap " + blank[0] + " " + blank[1], "click Notes", "click COLOR_0", "click Back");
        Assert.True(File.Exists(GamePlay.control.FileToSavePath));

        Run("click Play", "click ResumeGame", "pick GameMenu Solve", "click Back");
        // A game solved and then left removes the save file, so Play goes straight to level
        // select.
        Assert.False(File.Exists(GamePlay.control.FileToSavePath));
        Assert.Contains("screen SELECT_LEVEL", Run("click Play"));
    }

    [Fact]
    public void AColourTwiceInAGroupIsAConflict()
    {
        Run("click Play", "click Beginner");
        int[][] cells = (from r in Enumerable.Range(0, 9) from c in Enumerable.Range(0, 9) select new[] { r, c }).ToArray();
        // This finds a blank and a given that share a 3×3 box but neither row nor column, so only
        // the box rule links them.
        int[][] pair = (from b in cells where Game.Mask[b[0], b[1]] == 0
                        from g in cells where g[0] != b[0] && g[1] != b[1] && g[0] / 3 == b[0] / 3 && g[1] / 3 == b[1] / 3 && Game.Mask[g[0], g[1]] > 0
                        select new[] { b, g }).First();
        int[] blank = pair[0], given = pair[1];
        int colour = Game.Mask[given[0], given[1]];
        string shown = Run("tap " + blank[0] + " " + blank[1], "click " + ColorButton(colour));
        Assert.EndsWith("!", Cell(shown, blank[0], blank[1]));
        Assert.EndsWith("!", Cell(shown, given[0], given[1]));
        // The expected "!" count is the blank, the box given, and each given of that colour in the
        // blank's row or column; one more in the row, for example, gives 3.
        Assert.Equal(2 + cells.Count(c => (c[0] == blank[0] || c[1] == blank[1]) && Game.Mask[c[0], c[1]] == colour),
            cells.Count(c => Cell(shown, c[0], c[1]).EndsWith("!")));
    }

    [Fact]
    public void AUsedUpColourCanStillBeNoted()
    {
        Run("click Play", "click Beginner");
        int full = MostUsedColour();
        string shown = Place(colour => colour == full);
        Assert.Contains(ColorButton(full) + "=" + full + " off", shown);
        // Note mode shows no button as off, so a used-up colour can still be noted, and leaving
        // note mode turns it off again.
        Assert.DoesNotContain(" off", Run("click Notes"));
        Assert.Contains(ColorButton(full) + "=" + full + " off", Run("click Notes"));
    }

    [Fact]
    public void DisabledColourButtonIgnoresPresses()
    {
        Run("click Play", "click Beginner", "pick GameMenu Solve");
        GameObject button = scene.Colors.transform.GetChild(0).gameObject;
        // A press sent straight to the greyed button leaves its colour grey, and the harness finds
        // nothing to click.
        button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Run("wait 1");
        Assert.Equal(Color.grey, button.transform.GetChild(0).gameObject.GetComponent<UISprite>().color);
        Assert.StartsWith("nothing to click", Run("click COLOR_0"));
    }

    [Fact]
    public void RatePromptTakesThePlaceOfTheInterstitial()
    {
        FieldInfo next = typeof(AdsInterstial).GetField("nextShowIn", BindingFlags.Instance | BindingFlags.NonPublic);
        next.SetValue(AdsInterstial.instance, DateTime.Now.AddSeconds(-1));
        GamePlay.control.MyScore.askForRate = DateTime.Now.AddMinutes(-1);
        // When the ad and the rate prompt are both due, only the rate dialog appears.
        Assert.Contains("dialog RATE", Run("click Stats", "click Back"));
        Assert.DoesNotContain("show interstitial", log.ToString());
    }

    [Fact]
    public void ScoreTimesShowHoursWhenThereAreAny()
    {
        // Hours appear only for times of an hour or more, and fractions are dropped: 3725.9 s
        // gives 01:02:05 and 125.9 s gives 02:05.
        GamePlay.control.MyScore.scoreData[2].bestTime = 3725.9f;
        GamePlay.control.MyScore.scoreData[2].lastGame = 125.9f;
        string shown = Run("click Stats");
        Assert.Contains("PANEL_2.BestTime: 01:02:05", shown);
        Assert.Contains("PANEL_2.LastGame: 02:05", shown);
    }
}
