using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The master, the progress bar, the pause menu, the tumble and the ping.</summary>
public partial class GameTests {
    /// <summary>
    /// Looks the master up by name, so Level.Base must have run first. Without a Master object,
    /// Find gives null and GetComponent throws a NullReferenceException.
    /// </summary>
    static MasterCannonScript Master() { return GameObject.Find("Master").GetComponent<MasterCannonScript>(); }

    /// <summary>Steps one frame and gives the turn it made, in degrees.</summary>
    static float Turned(Transform turning) {
        // eulerAngles.z always lies in 0..360, so adding 360 before the modulo handles a turn
        // across 0. Before 355 and after 2.2 gives (2.2 - 355 + 360) % 360 = 7.2. A backward turn
        // of 10 would read as 350.
        float before = turning.eulerAngles.z;
        Engine.Step();
        return (turning.eulerAngles.z - before + 360) % 360;
    }

    /// <summary>
    /// The player starts at (20, 20), away from both cannons. The test expects ghosting to fade the
    /// sprite partway, to alpha 0.7 at 0.2 s, and to finish at alpha 0.4 with the collider disabled
    /// by 0.5 s.
    /// </summary>
    [Fact]
    public void MasterGhostsAllThenAutosThenManuals() {
        Level.Base(20, 20);
        CannonControls auto = Level.Cannon("Auto", 0, 0), manual = Level.Cannon("Manual", 5, 0);
        auto.isAutomatic = true;
        // The master gathers the cannons in its Start. Both cannons must exist before this Step,
        // or the master's array would miss them and its toggles would skip them.
        Engine.Step();
        SpriteRenderer look = manual.GetComponent<SpriteRenderer>();

        Master().ToggleGhostedAll();
        Engine.Run(0.2f);
        Assert.Equal(0.7, look.color.a, 2);
        Engine.Run(0.3f);
        Assert.True(auto.isGhosted && manual.isGhosted);
        Assert.False(manual.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0.4, look.color.a, 2);

        // isGhosted flips at once, with no step in between. Only the automatic cannon changes
        // here, because ToggleGhostedAutos filters on isAutomatic.
        Master().ToggleGhostedAutos();
        Assert.False(auto.isGhosted);
        Assert.True(manual.isGhosted);
        Master().ToggleGhostedManuals();
        Engine.Run(0.5f);
        Assert.False(manual.isGhosted);
        Assert.True(manual.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, look.color.a, 2);
    }

    /// <summary>
    /// The checkpoint cannon at the origin holds the player and fires it East toward the hazard at
    /// x 3. The other cannon starts ghosted.
    /// </summary>
    [Fact]
    public void HazardSendsPlayerToTheCheckpointWithItsGhostLayout() {
        GameObject player = Level.Base(0, 0);
        CannonControls checkpoint = Level.Cannon("Checkpoint", 0, 0, true), other = Level.Cannon("Other", 0, 10);
        checkpoint.isCheckpoint = true;
        other.isGhosted = true;
        AudioSource hazardSound = Hazard();
        Engine.Step();
        Assert.Same(checkpoint.CheckpointActivationSFX, checkpoint.GetComponent<AudioSource>().clip);

        Engine.Click();
        Engine.Step();
        // After the shot, ToggleGhostedAll flips both cannons. The hit is then expected to bring
        // back the layout that the master recorded at the checkpoint: checkpoint shown, other
        // ghosted.
        Master().ToggleGhostedAll();
        // Waits at most 50 frames, using the hazard's sound as the sign of the hit.
        for (int frame = 0; frame < 50 && !hazardSound.isPlaying; frame++) Engine.Step();
        Assert.True(hazardSound.isPlaying);
        Assert.Equal(new Vector2(0, 0), player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0, player.transform.position.x, 3);
        Assert.False(checkpoint.isGhosted);
        Assert.True(other.isGhosted);

        // Before any checkpoint the respawn point is the player itself: it stops where it was hit.
        player = Level.Base(0, 0);
        Level.Cannon("Ordinary", 0, 0, true);
        hazardSound = Hazard();
        Engine.Step();
        Engine.Click();
        for (int frame = 0; frame < 50 && !hazardSound.isPlaying; frame++) Engine.Step();
        Assert.Equal(new Vector2(0, 0), player.GetComponent<Rigidbody2D>().velocity);
        // The range allows for where in its last step the player met the hazard centred at x 3.
        Assert.InRange(player.transform.position.x, 2, 3);
    }

    /// <summary>
    /// A trigger box at (3, 0). The AudioSource is returned so that callers can poll isPlaying to
    /// learn when the player has been hit.
    /// </summary>
    static AudioSource Hazard() {
        GameObject hazard = Level.Make("Hazard", 3, 0);
        hazard.AddComponent<BoxCollider2D>().isTrigger = true;
        hazard.AddComponent<HazardScript>();
        return hazard.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Two checkpoints exist, so one reached gives 1 / 2 = 0.5 and both give 1. Back fires West and
    /// returns the player to First. First's instance ID is already in the list, so the count stays
    /// at 2 and the bar stays at 1.
    /// </summary>
    [Fact]
    public void ProgressBarCountsEachCheckpointOnce() {
        GameObject player = Level.Base(0, 0);
        Level.Cannon("First", 0, 0, true).isCheckpoint = true;
        CannonControls back = Level.Cannon("Back", 5, 0);
        back.North = false;
        back.West = true;
        back.isCheckpoint = true;
        Transform bar = GameObject.Find("Progress Bar").transform;
        Engine.Step();
        Assert.Equal(0.5, bar.localScale.x, 3);
        Engine.Click();
        Engine.Run(1);
        Assert.Equal(1, bar.localScale.x, 3);
        Engine.Click();
        Engine.Run(1);
        Assert.Equal(0, player.transform.position.x, 3);
        Assert.Equal(1, bar.localScale.x, 3);
    }

    /// <summary>
    /// PauseMenu.Start deactivates its children, so Find cannot see the Button until Pause shows
    /// it.
    /// </summary>
    [Fact]
    public void PauseAndItsButtonStopAndRestartTheLevel() {
        Level.Base(20, 20);
        CannonControls cannon = Level.Cannon("Cannon", 0, 0);
        ABMoveScript mover = Mover("Mover", 10, 0);
        Engine.Step();
        Assert.Null(GameObject.Find("Button"));

        Engine.Press(GameObject.Find("Pause"));
        // The Button is fetched while it is active, because Find cannot reach it again once Resume
        // hides it.
        GameObject button = GameObject.Find("Button");
        Assert.Equal(0, Time.timeScale);
        Assert.True(cannon.isPaused && mover.isPaused);
        Engine.Step();
        Engine.Press(button);
        Assert.Equal(1, Time.timeScale);
        Assert.False(cannon.isPaused || mover.isPaused);
        Assert.Null(GameObject.Find("Button"));
    }

    /// <summary>
    /// PlayerNullFieldHelper turns the sprite by 360 × deltaTime each FixedUpdate. A 7.2 degree
    /// step therefore matches a deltaTime of 0.02. A turn of 0 after the release shows that the
    /// tumble ended when Next caught the player.
    /// </summary>
    [Fact]
    public void PlayerTumblesFromTheShotUntilTheNextCannon() {
        GameObject player = Level.Base(0, 0);
        Level.Cannon("First", 0, 0, true);
        Level.Cannon("Next", 5, 0);
        Transform sprite = player.transform.FindChild("VascSprite");
        Engine.Step();
        Engine.Click();
        Engine.Run(0.1f);
        Assert.Equal(7.2, Turned(sprite), 2);
        Engine.Run(0.5f);
        Assert.Equal(5, player.transform.position.x, 3);
        Master().ToggleGhostedAll();    //lets go of the player without a shot
        Engine.Step();
        Assert.Equal(0, Turned(sprite), 2);
    }

    /// <summary>
    /// The player runs at 10 units a second into the switch. With toggleAll off and toggleManual
    /// on, only the manual cannon is expected to ghost. The ping takes its red colour on the first
    /// step but plays only on the hit.
    /// </summary>
    [Fact]
    public void SwitchPingsInItsColourAndTogglesTheCannonsItsFlagsName() {
        GameObject player = Level.Base(-2, 0);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        CannonControls manual = Level.Cannon("Manual", 0, 10), auto = Level.Cannon("Auto", 0, 20);
        auto.isAutomatic = true;
        GameObject toggle = Level.Make("Switch", 0, 0);
        toggle.AddComponent<BoxCollider2D>().isTrigger = true;
        AudioSource sound = toggle.AddComponent<AudioSource>();
        GhostToggleSwitchScript flags = toggle.AddComponent<GhostToggleSwitchScript>();
        flags.toggleAll = false;
        flags.toggleManual = true;
        GameObject ping = Level.Make("ParticlePing", 0, 0, toggle.transform);
        ParticleSystem particles = ping.AddComponent<ParticleSystem>();
        ping.AddComponent<ParticlePingScript>().pingColor = new Color(1, 0, 0, 1);
        Level.Make("blue", 0, 0, toggle.transform).AddComponent<SpriteRenderer>();
        Level.Make("orange", 0, 0, toggle.transform).AddComponent<SpriteRenderer>();
        Engine.Step();
        Assert.Equal(new Color(1, 0, 0, 1), particles.startColor);
        Assert.False(particles.isPlaying);

        Engine.Run(0.2f);
        Assert.True(particles.isPlaying && sound.isPlaying);
        Assert.True(manual.isGhosted);
        Assert.False(auto.isGhosted);
    }

    /// <summary>
    /// A and B are children of the mover, so B's position is taken relative to the mover at (0, 0).
    /// The Sprite child carries the ParticleSystem.
    /// </summary>
    static ABMoveScript Mover(string name, float bx, float by) {
        GameObject mover = Level.Make(name, 0, 0);
        Level.Make("A", 0, 0, mover.transform);
        Level.Make("B", bx, by, mover.transform);
        Level.Make("Sprite", 0, 0, mover.transform).AddComponent<ParticleSystem>();
        return mover.AddComponent<ABMoveScript>();
    }
}
