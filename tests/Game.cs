using System.Collections.Generic;
using UnityEngine;

/// <summary>Each test starts from an empty scene; these helpers drive it the way a player does.</summary>
public abstract class Game
{
    protected Game()
    {
        Host.Reset();
        ArrowKeyMovement.playerMove = true;
        HasHealth.GodMode = false;
        Random.InitState(7);
    }

    /// <summary>Loads one of the example's scenes and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Scenes.Load(scene);
        Host.RunFrame();
    }

    protected static GameObject Find(string name)
    {
        return Host.objects.Find(o => o.name == name && !o.destroyed);
    }

    protected static List<GameObject> FindAll(string name)
    {
        return Host.objects.FindAll(o => o.name == name && !o.destroyed);
    }

    /// <summary>Holds the keys for the frames, then lets go.</summary>
    protected static void Press(int frames, params KeyCode[] keys)
    {
        Input.Hold(keys);
        Host.RunFrames(frames);
        Input.Hold();
    }

    protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
    protected static ArrowKeyMovement Movement { get { return Player.GetComponent<ArrowKeyMovement>(); } }
    protected static Vector3 CameraAt { get { return Camera.main.transform.position; } }

    /// <summary>A still enemy for the weapons to hit: tagged "enemy", 2 health, a rupee drop, and CanMove.</summary>
    protected static HasHealth Dummy(float x, float y)
    {
        GameObject drop = Host.Prefab(new GameObject("Drop") { tag = "rupee" });
        GameObject enemy = new GameObject("Dummy") { tag = "enemy" };
        enemy.transform.position = new Vector3(x, y, 0f);
        enemy.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1f);
        enemy.AddComponent<CanMove>();
        enemy.AddComponent<CharacterFlash>().character = enemy.AddComponent<SpriteRenderer>();
        HasHealth health = enemy.AddComponent<HasHealth>();
        health.maxHealth = 2;
        health.wallLayer = LayerMask.GetMask("Outer Wall");
        health.spawnObjects = new[] { drop };
        Host.RunFrame();
        return health;
    }

    /// <summary>Gives the player the bow, takes it with Space, faces right and shoots; returns the arrow.</summary>
    protected static GameObject ShootArrowRight()
    {
        Movement.bowPicked = true;
        Press(1, KeyCode.Space);
        Press(1, KeyCode.Space);
        Press(1, KeyCode.RightArrow);
        Press(1, KeyCode.Z);
        return Movement.bow;
    }

    protected static void Put(GameObject o, float x, float y)
    {
        o.transform.position = new Vector3(x, y, o.transform.position.z);
    }
}
