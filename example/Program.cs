// Plays a small level through the Unity stand-in: the player, held in a checkpoint cannon, leaves it
// on a click, is caught and fired North by an automatic cannon, and reaches the goal.
using UnityEngine;

public static class Program {
    public static int Main() {
        Transform player = Level.Base(0, 0).transform;
        Level.Cannon("First cannon", 0, 0, true).isCheckpoint = true;
        Level.Cannon("Second cannon", 8, 0).isAutomatic = true;
        GameObject goal = Level.Make("Goal", 8, 6);
        goal.AddComponent<BoxCollider2D>().isTrigger = true;
        goal.AddComponent<GoalScript>().NextLevel = "Level 2";

        for (int frame = 1; frame <= 500; frame++) {
            if (frame == 50) {
                Debug.Log("Click");
                Engine.Click();
            }
            Engine.Step();
            if (frame % 25 == 0) Debug.Log($"{Time.time:F2} s: player at {player.position}");
            if (Application.loadedLevelName != null) return 0;
        }
        Debug.Log("No level was loaded in 10 s");
        return 1;
    }
}
