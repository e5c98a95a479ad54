/*
 * Tests one job of each game script: a cannon catching, holding, timing, turning and firing the
 * player, the camera lead, the floor, crystal bounces, movers, level loading, the portal fade and
 * scrolling backgrounds. Every test starts from an emptied engine, either through Level.Base or
 * through Engine.Clear when no player is needed. Durations passed to Engine.Run add up, so later
 * checks in a test fall at the running total. Mover and Turned come from the LevelTests half of
 * the partial class.
 */
using UnityEngine;
using Xunit;

/// <summary>The jobs of the level's own scripts.</summary>
public partial class GameTests {
    [Fact]
    public void ManualCannonHoldsThePlayerUntilAClickFiresIt() {
        // The player starts overlapping the cannon, off its centre. The first Step is expected to
        // snap it to (0, 0), make it kinematic and play the entry sound.
        GameObject player = Level.Base(0.3f, 0.2f);
        CannonControls cannon = Level.Cannon("Cannon", 0, 0, true);
        AudioSource sound = cannon.GetComponent<AudioSource>();
        // The Player itself has no Animator, so the search reaches the VascSprite child.
        Animator animator = player.transform.GetComponentInChildren<Animator>();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Engine.Step();
        Assert.Equal(0, player.transform.position.x, 3);
        Assert.Equal(0, player.transform.position.y, 3);
        Assert.True(body.isKinematic && animator.GetBool("HitCannonBool"));
        Assert.Same(cannon.EnterCannonSFX, sound.clip);
        Assert.True(sound.isPlaying);

        // A full second without a click must leave the player still. Only the click fires it, at
        // 13.5 along x because the cannon points East.
        Engine.Run(1);
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Engine.Click();
        Engine.Step();
        Assert.Equal(13.5, body.velocity.x, 3);
        Assert.Equal(0, body.velocity.y, 3);
        Assert.Same(cannon.CannonFireSFX, sound.clip);
        Assert.True(cannon.transform.FindChild("ShotParticleSystem").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(animator.GetBool("isShotBool"));
    }

    [Fact]
    public void AutomaticCannonFiresByItselfATenthOfASecondAfterTheEntry() {
        GameObject player = Level.Base(0, 0);
        Level.Cannon("Auto", 0, 0).isAutomatic = true;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // Run lengths add up: no shot by 0.08 s, and a shot by 0.18 s. The shot goes up the y axis
        // because a cannon made without pointsEast points North.
        Engine.Run(0.08f);
        Assert.Equal(0, body.velocity.y, 3);
        Engine.Run(0.1f);
        Assert.Equal(13.5, body.velocity.y, 3);
    }

    /// <summary>
    /// The test expects an eulerAngles.z of 0 for East and 90 for North. A cannon with no direction
    /// set reads as North. After waiting its one second at East, the turning cannon is expected to
    /// face North and still face it at 1.2 s.
    /// </summary>
    [Fact]
    public void CannonTurnsThroughItsDirectionsAndPointsNorthWithNone() {
        Level.Base(20, 20);
        CannonControls turning = Level.Cannon("Turning", 0, 0, true), none = Level.Cannon("None", 5, 5);
        turning.North = true;
        turning.SecondsWaitAtEachRotation = 1;
        none.North = false;
        Engine.Step();
        Assert.Equal(0, turning.transform.eulerAngles.z, 2);
        Assert.Equal(90, none.transform.eulerAngles.z, 2);
        Engine.Run(1.1f);
        Assert.Equal(90, turning.transform.eulerAngles.z, 0);
        Engine.Run(0.1f);
        Assert.Equal(90, turning.transform.eulerAngles.z, 0);
    }

    /// <summary>
    /// The follow object starts 5 units ahead of the player in the East-pointing cannon. At 13.5
    /// units a second the player is near x 2.7 at 0.2 s, still behind that lead. Near x 6.75 at 0.5
    /// s it has passed the lead, and the follow object sits on the player.
    /// </summary>
    [Fact]
    public void CameraLeadsTheShotUntilThePlayerPassesIt() {
        GameObject player = Level.Base(0, 0);
        Level.Cannon("Cannon", 0, 0, true);
        Transform follow = player.transform.FindChild("CameraFollowObject");
        Engine.Step();
        Assert.Equal(5, follow.position.x, 3);
        Engine.Click();
        Engine.Run(0.2f);
        Assert.InRange(follow.position.x, 5, 5.3);    //held at 5 before each step's move
        Engine.Run(0.3f);
        Assert.Equal(player.transform.position.x, follow.position.x, 3);
    }

    /// <summary>
    /// The floor is scaled to 100 wide. The test expects it to reach the bouncer at x 20 as well,
    /// destroying the bouncer and sending the player back with a velocity of (0, -5).
    /// </summary>
    [Fact]
    public void FloorSendsThePlayerBackAndDestroysBouncers() {
        GameObject player = Level.Base(0, 0.5f);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        GameObject floor = Level.Make("Floor", 0, 0);
        floor.transform.localScale = new Vector3(100, 1, 1);
        floor.AddComponent<BoxCollider2D>().isTrigger = true;
        floor.AddComponent<FloorKillsPlayer>();
        GameObject bouncer = Level.Make("Bouncer", 20, 0);
        bouncer.tag = "Bouncer";
        bouncer.AddComponent<BoxCollider2D>();
        Engine.Step();
        Assert.Equal(0, player.transform.position.x, 3);
        Assert.Equal(new Vector2(0, -5), player.GetComponent<Rigidbody2D>().velocity);
        Assert.Null(GameObject.Find("Bouncer"));
    }

    /// <summary>
    /// Velocity (2, 1) is expected to come back as follows: direction 0 negates x, 90 degrees
    /// negates y, 45 degrees swaps and negates both, and 135 degrees swaps them. Direction 7,
    /// outside 0..3, is expected to act like 0.
    /// </summary>
    [Theory]
    [InlineData(0, 0, -2, 1)]
    [InlineData(1, 45, -1, -2)]
    [InlineData(2, 90, 2, -1)]
    [InlineData(3, 135, 1, 2)]
    [InlineData(7, 0, -2, 1)]
    public void CrystalTurnsBy45DegreeStepsAndBouncesThePlayer(int direction, float angle, float x, float y) {
        // The player starts just beyond touching distance of the unit box, so the meeting comes
        // from its velocity.
        Rigidbody2D body = Level.Base(-1.02f, 0).GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(2, 1);
        GameObject crystal = Level.Make("Crystal", 0, 0);
        crystal.AddComponent<Rigidbody2D>().isKinematic = true;
        crystal.AddComponent<BoxCollider2D>().isTrigger = true;
        crystal.AddComponent<BounceCrystalScript>().direction = direction;
        Engine.Step();
        Assert.Equal(angle, crystal.transform.eulerAngles.z, 2);
        Assert.Equal(new Vector2(x, y), body.velocity);
    }

    /// <summary>
    /// A share of 0.5 of the way from A (0) to B (10) starts the mover at 5. Reading 5.1 after one
    /// step implies 5 units a second, and 5.1 + 0.98 × 5 = 10 reaches B. It then waits at B before
    /// heading back.
    /// </summary>
    [Fact]
    public void MoverStartsOnItsShareOfTheWayThenShuttlesBetweenAAndB() {
        Level.Base(50, 50);
        ABMoveScript half = Mover("Half", 10, 0), onB = Mover("OnB", 10, 0);
        half.startingMagnitudeTowardB = 0.5f;
        onB.startingMagnitudeTowardB = 1;
        Engine.Step();
        Assert.Equal(5.1, half.transform.position.x, 2);
        Assert.Equal(10, onB.transform.position.x, 2);
        Engine.Run(0.98f);
        Assert.Equal(10, half.transform.position.x, 2);
        Engine.Run(0.4f);
        Assert.Equal(10, half.transform.position.x, 2);
        Engine.Run(1.1f);
        Assert.Equal(5, half.transform.position.x, 0);
    }

    [Fact]
    public void MoverOrbitsBAndMovingHazardsSpinAlikeUpAndDown() {
        Level.Base(50, 50);
        // Movers tagged Hazard are expected to spin their Sprite child 30 degrees a step, in the
        // same direction whether they travel up or down.
        ABMoveScript orbit = Mover("Orbit", 10, 0), up = Mover("MoverUp", 0, 10), down = Mover("MoverDown", 0, -10);
        orbit.orbitMode = true;
        up.gameObject.tag = "Hazard";
        down.gameObject.tag = "Hazard";
        Engine.Run(0.5f);
        Assert.Equal(10, orbit.transform.position.x, 2);
        Assert.Equal(10, orbit.transform.position.y, 2);
        Assert.Equal(30, Turned(up.transform.FindChild("Sprite")), 2);
        Assert.Equal(30, Turned(down.transform.FindChild("Sprite")), 2);
    }

    /// <summary>
    /// The goal at x 0.5 overlaps the player on the first step. AutoLevel's one second has not run
    /// out at about 0.92 s but has at about 1.12 s. ChangeToScene loads at once, without a step.
    /// </summary>
    [Fact]
    public void GoalAutoLevelAndChangeLevelLoadTheirLevels() {
        Level.Base(0, 0);
        GameObject goal = Level.Make("Goal", 0.5f, 0);
        goal.AddComponent<BoxCollider2D>().isTrigger = true;
        goal.AddComponent<GoalScript>().NextLevel = "Next";
        AutoLevel auto = Level.Make("Auto", 20, 20).AddComponent<AutoLevel>();
        auto.nextLoad = "Later";
        auto.timeToLoad = 1;
        Engine.Step();
        Assert.Equal("Next", Application.loadedLevelName);
        Engine.Run(0.9f);
        Assert.Equal("Next", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Later", Application.loadedLevelName);
        Level.Make("Menu", 0, 0).AddComponent<ChangeLevel>().ChangeToScene("Menu");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    /// <summary>
    /// The portal is expected to keep full alpha until at least 0.8 s, and to be about half faded
    /// and half scaled near 1.82 s.
    /// </summary>
    [Fact]
    public void PortalFadesAndShrinksAfterItsDelay() {
        Engine.Clear();
        GameObject portal = Level.Make("Portal", 0, 0);
        SpriteRenderer look = portal.AddComponent<SpriteRenderer>();
        portal.AddComponent<PortalStartScript>();
        Engine.Run(0.8f);
        Assert.Equal(1, look.color.a, 2);
        Engine.Run(1.02f);
        Assert.Equal(0.5, look.color.a, 1);
        Assert.Equal(0.5, portal.transform.localScale.x, 1);
    }

    /// <summary>
    /// After one second the scrolling offset is expected to be (0.025, 0.0125). The following
    /// background uses unequal position and scale, and its offset is expected to come out as 1 on
    /// both axes.
    /// </summary>
    [Fact]
    public void BackgroundsScrollWithTimeAndFollowThePosition() {
        Engine.Clear();
        GameObject scrolling = Level.Make("Scrolling", 0, 0), following = Level.Make("Following", 20, 10);
        following.transform.localScale = new Vector3(10, 5, 1);
        Material scrolled = scrolling.AddComponent<MeshRenderer>().material, followed = following.AddComponent<MeshRenderer>().material;
        scrolling.AddComponent<ScrollUV>();
        following.AddComponent<FollowUV>();
        Engine.Run(1);
        Assert.Equal(0.025, scrolled.mainTextureOffset.x, 4);
        Assert.Equal(0.0125, scrolled.mainTextureOffset.y, 4);
        Assert.Equal(1, followed.mainTextureOffset.x, 3);
        Assert.Equal(1, followed.mainTextureOffset.y, 3);
    }
}
