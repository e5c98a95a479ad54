using UnityEngine;
using Xunit;

/// <summary>The jobs of the level's own scripts.</summary>
public partial class GameTests {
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
}
