using UnityEngine;

/// <summary>
/// Builds a level's objects in code, as a scene would hold them, for the game's scripts.
/// </summary>
public static class Level {
    public static GameObject Make(string name, float x, float y, Transform parent = null) {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// Empties the level, then makes the Player with its parts, the master, the progress bar, the
    /// pause menu with its Button, and the Pause button.
    /// </summary>
    public static GameObject Base(float x, float y) {
        Engine.Clear();
        GameObject player = Make("Player", x, y);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<CheckPointScript>();
        player.AddComponent<PlayerNullFieldHelper>();
        GameObject sprite = Make("VascSprite", 0, 0, player.transform);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        Make("CameraFollowObject", 0, 0, player.transform);

        GameObject master = Make("Master", 0, 0);
        master.tag = "MasterScript";
        master.AddComponent<MasterCannonScript>();
        Make("Progress Bar", 0, 0).AddComponent<LevelProgressScript>();
        GameObject menu = Make("PauseMenu", 0, 0);
        menu.AddComponent<PauseMenu>();
        Make("Button", 0, 0, menu.transform).AddComponent<EventSystemScript>();
        Make("Pause", 0, 0).AddComponent<EventSystemScript>();
        return player;
    }

    /// <summary>A cannon pointing North or East; its fields may change until the first frame.</summary>
    public static CannonControls Cannon(string name, float x, float y, bool pointsEast = false) {
        GameObject cannon = Make(name, x, y);
        cannon.tag = "Cannon";
        cannon.AddComponent<Rigidbody2D>().isKinematic = true;
        cannon.AddComponent<BoxCollider2D>().isTrigger = true;
        cannon.AddComponent<SpriteRenderer>();
        cannon.AddComponent<AudioSource>();
        Make("OccupiedHighlightSprite", 0, 0, cannon.transform).AddComponent<SpriteRenderer>();
        Make("PivotCrystal", 0, 0, cannon.transform).AddComponent<SpriteRenderer>();
        Make("ShotParticleSystem", 0, 0, cannon.transform).AddComponent<ParticleSystem>();
        CannonControls controls = cannon.AddComponent<CannonControls>();
        controls.North = !pointsEast;
        controls.East = pointsEast;
        controls.CannonFireSFX = new AudioClip { name = "CannonFire" };
        controls.CheckpointActivationSFX = new AudioClip { name = "CheckpointActivation" };
        controls.EnterCannonSFX = new AudioClip { name = "EnterCannon" };
        controls.RespawnedSFX = new AudioClip { name = "Respawned" };
        return controls;
    }
}
