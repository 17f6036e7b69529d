/*
 * Each test drives the game through Program.Start and Program.Run, as the console host does, and
 * checks either the returned status line or live components found with FindObjectOfType. Play runs
 * its commands in order and keeps only the last status, so each assertion describes the state
 * after the whole sequence. The engine's state is static, and Start loads a scene, which destroys
 * the objects of the one before. That makes each test begin from its own freshly built scene. The
 * validator tests run no scene at all, because the type command only feeds characters to a
 * validator.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's features, run through play/'s scenes and commands as the program runs them.</summary>
public class GameTests
{
    /// <summary>
    /// One frame with Z down, then one second of frames, which is 1 / 0.02 = 50 frames at a
    /// timeScale of 1.
    /// </summary>
    static readonly string[] Step = { "Z", "wait 1" };

    /// <summary>
    /// Earlier statuses are dropped. An exception from any command reaches the test, whereas Main
    /// would catch it and print it.
    /// </summary>
    static string Play(params string[] commands) => commands.Aggregate("", (_, command) => Program.Run(command));

    /// <summary>
    /// Only components on active objects are found, because Engine.Active filters on
    /// activeInHierarchy.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    [Fact]
    public void MenuPlaysItsMusicAndLvl1LoadsTheIntro()
    {
        Program.Start("MainMenu");
        // An empty command splits into no words, so the switch takes its default branch and runs
        // one frame with no keys; that frame also runs every Start.
        Assert.Contains("music MenuMusic 1 danger 0", Play(""));
        // The click runs LVL1 on the first active script that has it, then one frame. The load
        // asked for during that frame happens at its end, so the status already names Intro.
        Assert.StartsWith("Intro", Play("click LVL1"));
    }

    [Fact]
    public void UpArrowRevealsTheComicPageByPageThenLoadsTheLevel()
    {
        Program.Start("Intro");
        for (int i = 1; i <= 18; i++)
        {
            // wait 0.6 gives 30 frames. UI objects are shown in creation order, with the pages
            // first and then panels 1 to 18, so the status ends with the newest shown panel.
            var status = Play("UpArrow", "wait 0.6");
            Assert.EndsWith("Panel " + i, status);
            // A panel is a child of its page, so hiding page 1 after panel 9 also hides panels 1
            // to 9 in the shown list.
            Assert.Equal(i < 10, status.Contains("Page 1"));
            Assert.Equal(i < 16, status.Contains("Page 2"));
        }
        // The press after panel 18 still reports Intro, and the level only appears after the
        // following frame.
        Assert.StartsWith("Intro", Play("UpArrow"));
        Assert.StartsWith("Niveau 1", Play(""));
    }

    [Fact]
    public void EffectHandsItsValuesToItsShaderEachFrame()
    {
        Program.Start("Intro");
        // The Intro scene builds no camera, so this effect is the only one; its shader's values
        // are read directly.
        var effect = new GameObject("Camera").AddComponent<OldCinemaEffect>();
        effect._shader = new ComputeShader();
        effect.VignetteStrange = 40;
        effect.GrainStrange = 0.3f;
        effect.JitterStrange = 0.01f;
        var values = effect._shader.values;
        for (int frame = 1; frame <= 3; frame++)
        {
            Play("");
            // Start and Update run in the same first frame, so after frame n FrameIndex is n.
            Assert.Equal(frame, values["FrameIndex"]);
            Assert.Equal(40f, values["VignetteStrange"]);
            Assert.Equal(0.3f, values["GrainStrange"]);
            var offset = (Vector2)values["FrameOffset"];
            Assert.InRange(offset.x, -0.01f, 0.01f);
            Assert.InRange(offset.y, -0.01f, 0.01f);
        }
    }

    [Fact]
    public void LevelFadesInFromDarkWithTheLevelMusic()
    {
        Program.Start("Niveau 1");
        Play("wait 1");
        // After 50 frames the fade has begun but not finished; after 125 frames in all the
        // vignette rests at 2, and the jitter at 0.001.
        Assert.InRange(Find<OldCinemaEffect>().VignetteStrange, 3, 99);
        Assert.Contains("vignette 2 jitter 0.001 | music LevelMusic 1 danger 0", Play("wait 1.5"));
    }

    [Fact]
    public void ForwardStepsOnlyOntoAParcelWithSoundsAmbienceFlickerAndAWrappingCount()
    {
        Program.Start("Niveau 1");
        var player = Find<PlayerDeplacement>();
        var sound = Find<SoundManager>()._sourceSound;
        Play("Z", "wait 1");
        // Stopping the step sound lets the next assertion see it start again.
        sound.Stop();
        // One frame after W the player is 0.2 past the first parcel at z = 2, so W starts a
        // forward step just as Z does.
        Assert.Contains("player (0, 2.2)", Play("W"));
        Assert.True(sound.isPlaying && sound.clip.name == "Step");
        // Facing west no parcel is ahead: the press counts, and the player stays.
        Assert.Contains("player (0, 4)", Play("wait 1", "Q", "wait 1", "Z", "wait 1"));
        // Three presses are counted: Z, W and the blocked Z.
        Assert.Equal(3, player._parcelCount);
        // Six more blocked presses bring the count to 9.
        Play("Z", "Z", "Z", "Z", "Z", "Z");
        Assert.True(sound.loop && sound.clip.name == "Ambience");
        // While the count stays at 9, the ambience is not started again.
        sound.Stop();
        Play("wait 0.1");
        Assert.False(sound.isPlaying);
        // The press after that sets the lamp's intensity to 0.
        Assert.Contains("lamp 0", Play("Z"));
        Play("Z");
        // One more press takes the count back to 0.
        Assert.Equal(0, player._parcelCount);
    }

    [Fact]
    public void TurnsSetTheWayOfTheNextStep()
    {
        Program.Start("Niveau 1");
        // The heading is in degrees clockwise from +z, as Status computes it. At 90 the player
        // faces +x, where the branch parcels lie at x = 2 and 4.
        Assert.Contains("player (2, 0) heading 90", Play("S", "wait 1", "Q", "wait 1", "Z", "wait 1"));
        // Here S turns the player around, from 90 to 270, and the step goes back to the start.
        Assert.Contains("player (0, 0) heading 270", Play("S", "wait 1", "Z", "wait 1"));
        Assert.Contains("player (0, 2) heading 0", Play("D", "wait 1", "Z", "wait 1"));
        // A turn lasts one second: a turn asked for during it is ignored.
        Assert.Contains("heading 90", Play("D", "wait 0.6", "Q", "wait 1"));
    }

    [Fact]
    public void EscapePausesUntilEscapeOrResumeAndMenuLoadsTheMainMenu()
    {
        Program.Start("Niveau 1");
        // The shown list holds only active UI-layer objects, so the open pause panel is all that
        // it lists.
        Assert.EndsWith("shown: PausePanel", Play("Escape"));
        // While paused, a Z press and a second of frames leave the player at the start.
        Assert.Contains("player (0, 0)", Play("Z", "wait 1"));
        Assert.EndsWith("shown: ", Play("Escape"));
        Play("Escape");
        Assert.EndsWith("shown: ", Play("click Resume"));
        Assert.Contains("player (0, 2)", Play(Step));
        // This runs Menu on the first active script that has it.
        Assert.StartsWith("MainMenu", Play("click Menu"));
    }

    [Fact]
    public void SpawnerHidesItsMarkerAndItsEnemyWalksAWaypointEachStep()
    {
        Program.Start("Niveau 1");
        Play("");
        // The marker was made inactive during the first frame.
        Assert.False(Find<SpawnerAMob>()._tileDeRepere.activeSelf);
        var enemy = Find<EnnemyDeplacement>().transform;
        // The spawner's tile is at x = -1, which is -1 * Tile = -2 in world units.
        Assert.Equal(-2, enemy.position.x);
        Play("W", "wait 1");
        Assert.Equal(0, enemy.position.x, 3);
        // After one step the enemy stands on the waypoint at tile (0, 3), which is world (0, 6).
        // The checks allow for float error to 3 decimals.
        Assert.Equal(6, enemy.position.z, 3);
    }

    [Fact]
    public void TouchingTheEnemyCostsALifeDarkensThenClearsAndDestroysIt()
    {
        Program.Start("Niveau 1");
        // Three steps bring the player to the enemy's crossing.
        Assert.Contains("life 2", Play("Z", "wait 1", "Z", "wait 1", "Z", "wait 1"));
        // Destroy removes the object from Engine.objects, so this is a real null and not only one
        // that compares equal to null.
        Assert.Null(Find<EnnemyDeplacement>());
        Assert.InRange(Find<OldCinemaEffect>().VignetteStrange, 3, 99);
        Assert.Contains("vignette 100", Play("wait 2"));
        Assert.Contains("vignette 2 jitter", Play("wait 4"));
    }

    [Fact]
    public void EnemyZoneLowersTheMusicAndRaisesTheDangerUntilLeft()
    {
        Program.Start("Niveau 1");
        // Two steps reach z = 4, where the EnemyZone trigger sits at tile (0, 2).
        Assert.Contains("music LevelMusic 0.2 danger 0.3", Play("Z", "wait 1", "Z", "wait 1"));
        // After turning back and stepping to z = 2, the two spheres are 2 apart, which is not
        // under 0.5 + 0.5. This sends OnTriggerExit, and after three seconds the volumes are back.
        Assert.Contains("music LevelMusic 0.9 danger 0", Play("S", "wait 1", "Z", "wait 3"));
    }

    [Fact]
    public void StoryTriggersShowTheirTextsThenTheScreamReturnsToTheMenu()
    {
        Program.Start("Niveau 1");
        var player = Find<PlayerDeplacement>();
        // Four steps reach z = 8, the tile of story trigger 1.
        var status = Play(Enumerable.Repeat(Step, 4).SelectMany(s => s).ToArray());
        Assert.Contains("player (0, 8)", status);
        Assert.Contains("jitter 0.0025", status);
        Assert.EndsWith("shown: Text 1", status);
        // While the text is up, a Z press leaves the player where it is.
        Assert.Contains("player (0, 8)", Play("Z", "wait 0.5"));
        Assert.EndsWith("shown: ", Play("wait 1"));
        Assert.True(player.enabled);
        // The fifth step reaches z = 10, the tile of trigger 2.
        status = Play(Step);
        Assert.Contains("jitter 0.006", status);
        Assert.EndsWith("shown: Text 2", status);
        // The sixth step reaches z = 12, the tile of trigger 3. This shows the scream panel, stops
        // the music and plays the scream.
        status = Play("wait 2", "Z", "wait 1");
        Assert.Contains("music LevelMusic 0.9 stopped", status);
        Assert.EndsWith("shown: Scream Panel", status);
        Assert.True(Engine.objects.First(o => o.name == "Scream").GetComponent<AudioSource>().isPlaying);
        // 2.5 more seconds still report the level, and one further second loads the main menu.
        Assert.StartsWith("Niveau 1", Play("wait 2.5"));
        Assert.StartsWith("MainMenu", Play("wait 1"));
    }

    [Fact]
    public void LevelEndDarkensThenLoadsTheSecondLevel()
    {
        Program.Start("Niveau 1");
        // D turns the player east, and two steps reach (4, 0), where LevelEnd is.
        var status = Play("D", "wait 1", "Z", "wait 1", "Z", "wait 3");
        Assert.StartsWith("Niveau 1", status);
        Assert.Contains("vignette 100", status);
        // Build treats any scene name other than Intro and MainMenu as a level, so Niveau 2 gets
        // the same layout.
        Assert.StartsWith("Niveau 2", Play("wait 1.5"));
    }

    [Fact]
    public void EnemyContactCostsAtMostOneLifeASecondAndDestroysEveryEnemyTouched()
    {
        Program.Start("Niveau 1");
        Play("");
        var player = Find<PlayerDeplacement>();
        void Touch(int enemies)
        {
            for (int i = 0; i < enemies; i++)
            {
                // A clone is added to Engine.objects, unlike the prefab, so it takes part in
                // frames. Placed on the player, its distance of 0 is under the 1 that the two
                // radii add up to.
                UnityEngine.Object.Instantiate(Find<SpawnerAMob>()._prefabEnemy, player.transform.position, Quaternion.identity);
            }
            Play("");
        }
        Touch(2);
        // Two enemies touched in the same frame cost a single life.
        Assert.Equal(2, player._lifePoints);
        Play("wait 1");
        Touch(1);
        Assert.Equal(1, player._lifePoints);
        // Every clone touched was destroyed, which leaves one object tagged Enemy.
        Assert.Single(Engine.objects, o => o.tag == "Enemy");
    }

    [Fact]
    public void EnemyRouteWrapsToItsFirstWaypoint()
    {
        Program.Start("Niveau 1");
        Play("Z", "wait 1", "Z", "wait 1");
        var enemy = Find<EnnemyDeplacement>();
        // The route has two waypoints, the spawner and tile (0, 3). After the second, the index
        // goes back to 0 and the enemy returns to x = -2.
        Assert.Equal(0, enemy._currentIndex);
        Assert.Equal(-2, enemy.transform.position.x, 3);
    }

    [Fact]
    public void DropdownButtonShowsBothValuesOrAsksForAChoice()
    {
        Program.Start("MainMenu");
        // Scenes sets the placeholder dropdown's value to -1, so nothing is chosen yet.
        Assert.Contains("text \"Error: Please make a selection\"", Play("click OnButtonClick"));
        // pick sets TMP_Dropdown.value directly on the object of that name.
        Assert.Contains("text \"Selected values: 1 - 2\"", Play("pick Dropdown 1", "pick DropdownWithPlaceholder 2", "click OnButtonClick"));
    }

    [Fact]
    public void DigitValidatorKeepsDigitsAndDropsTheRest()
    {
        // Of a, 1, - and 2, only the digits are kept, and the caret follows the text's end.
        Assert.Equal("field \"12\" caret 2", Play("type digits a1-2"));
    }

    [Fact]
    public void PhoneValidatorFormatsTenDigits()
    {
        // The caret ends at 14, the length of "(123) 456-7890".
        Assert.Equal("field \"(123) 456-7890\" caret 14", Play("type phone 1234567890"));
    }

    [Fact]
    public void PhoneValidatorRejectsANonDigitAndStopsAtFourteenCharacters()
    {
        string text = "(12";
        int caret = 3;
        // A non-digit returns the null character and leaves text and caret as they were.
        Assert.Equal('\0', new TMP_PhoneNumberValidator().Validate(ref text, ref caret, 'x'));
        Assert.Equal(("(12", 3), (text, caret));
        // Digits past the tenth leave the 14-character field unchanged.
        Assert.Equal("field \"(123) 456-7890\" caret 14", Play("type phone 123456789012"));
    }
}
