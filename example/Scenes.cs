using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built the way the editor would hold them: objects with names, tags,
/// layers, positions and sizes, and their components with the inspector fields the scripts read.
/// Art and sound are blank placeholders. Rooms are 16 wide and 11 high.
/// </summary>
public static class Scenes
{
    /// <summary>The HUD texts of the scene last built, in the order the start prints them.</summary>
    public static readonly List<Text> hud = new List<Text>();

    static int Walls { get { return LayerMask.GetMask("Outer Wall", "Inner Wall"); } }

    /// <summary>Registers both scenes and the layer collision settings, then loads the scene.</summary>
    public static void Load(string scene)
    {
        SceneManager.Register("Dungeon", Dungeon);
        SceneManager.Register("CustomLevel", CustomLevel);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Weapon"));
        SceneManager.LoadScene(scene);
        Host.RunFrame();
    }

    /// <summary>
    /// The start room (centre 39.5, 5.5) with the bow pickup and a locked door north; east of it
    /// the enemy room, the kill room and Aquamentus's room; north the blade trap and WallMaster;
    /// west the push block, the teleporter and a 2D door exit.
    /// </summary>
    static void Dungeon()
    {
        CameraTransition camera = MainCamera(39.5f, 5.5f);
        ArrowKeyMovement player = Player(39.5f, 2f, camera);
        foreach (Vector2 room in new[] { new Vector2(23.5f, 5.5f), new Vector2(39.5f, 5.5f), new Vector2(55.5f, 5.5f), new Vector2(71.5f, 5.5f), new Vector2(87.5f, 5.5f), new Vector2(39.5f, 16.5f) })
        {
            Room(room.x, room.y);
        }
        Solid("Inner Wall", 58.5f, 8.5f, 1f, 1f, "Inner Wall");
        GameObject westDoor = Solid("Door", 31.5f, 5.5f, 1f, 1f, "Door");
        GameObject killLeft = Solid("Door", 63.5f, 5.5f, 1f, 1f, "Door");
        GameObject killRight = Solid("Door", 79.5f, 5.5f, 1f, 1f, "Door");
        Solid("Door", 47.5f, 5.5f, 1f, 1f, "Door");
        Solid("BowPickup", 36.5f, 2f, 0.6f, 0.6f, "Default", true);

        OpenDoor locked = Solid("Locked Door", 39.5f, 11f, 1f, 1f, "Locked Door").AddComponent<OpenDoor>();
        locked.inventory = player.inventory;
        locked.leftDoor = Solid("Door Left", 38.5f, 11f, 1f, 1f, "Frame");
        locked.rightDoor = Solid("Door Right", 40.5f, 11f, 1f, 1f, "Frame");
        locked.leftDoorSprite = new Sprite();
        locked.rightDoorSprite = new Sprite();

        GameObject rupee = Host.Prefab(Make("Rupee", 0f, 0f, "Default", "rupee"));
        rupee.AddComponent<SpriteRenderer>();
        Enemy("Stalfos", 51.5f, 8f, rupee).AddComponent<StalfosMovement>().wallLayer = Walls;
        Enemy("Keese", 55.5f, 3f, rupee).AddComponent<KeeseScript>().wallLayer = Walls;
        Enemy("Gel", 59.5f, 3f, rupee).AddComponent<GelScript>().wallLayer = Walls;
        GameObject goriya = Enemy("Goriya", 52.5f, 3f, rupee);
        goriya.AddComponent<Animator>();
        GameObject boomerang = Make("Goriya Boomerang", 52.5f, 3f, "Default");
        boomerang.AddComponent<SpriteRenderer>();
        boomerang.transform.parent = goriya.transform;
        goriya.AddComponent<GoriyaScript>().boomerang = boomerang;

        KillDoor kill = Solid("Kill Door", 65f, 5.5f, 2f, 3f, "Default", true).AddComponent<KillDoor>();
        kill.leftDoor = killLeft;
        kill.rightDoor = killRight;
        kill.leftDoorSprite = new Sprite();
        kill.rightDoorSprite = new Sprite();
        kill.crackedDoor = new Sprite();
        GameObject[] bats = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            bats[i] = Enemy("Keese", 68.5f + 2f * (i % 3), 3.5f + 4f * (i / 3), rupee);
            bats[i].AddComponent<KeeseScript>().wallLayer = Walls;
        }
        kill.bat1 = bats[0];
        kill.bat2 = bats[1];
        kill.bat3 = bats[2];
        kill.bat4 = bats[3];
        kill.bat5 = bats[4];
        kill.bat6 = bats[5];

        GameObject fireball = Host.Prefab(Make("Fireball", 0f, 0f, "Default"));
        fireball.AddComponent<SpriteRenderer>();
        GameObject boss = Enemy("Aquamentus", 90.5f, 5.5f, rupee);
        AquamentusScript aquamentus = boss.AddComponent<AquamentusScript>();
        aquamentus.childObjects = new[] { fireball, fireball, fireball };
        aquamentus.bossHealth = boss.GetComponent<HasHealth>();
        aquamentus.leftBoundary = 88f;
        aquamentus.rightBoundary = 93f;

        BladeTrap trap = Enemy("Blade Trap", 32.5f, 12.5f, rupee).AddComponent<BladeTrap>();
        trap.playerLayerMask = LayerMask.GetMask("Player");
        trap.wallLayerMask = Walls;
        Enemy("WallMaster", 44.5f, 13f, rupee).AddComponent<WallMaster>().gameCamera = camera;

        GameObject block = Solid("Push Block", 23.5f, 5.5f, 1f, 1f, "Inner Wall");
        MoveWall push = block.AddComponent<MoveWall>();
        push.door = Solid("Block Door", 23.5f, 11f, 1f, 1f, "Frame");
        push.doorSprite = new Sprite();
        Teleporter teleporter = Solid("Teleporter", 19.5f, 2f, 1f, 1f, "Default", true).AddComponent<Teleporter>();
        teleporter.targetTeleportLocation = Make("Teleport Target", 87.5f, 2f, "Default").transform;
        teleporter.targetCameraLocation = Make("Teleport Camera", 87.5f, 5.5f, "Default").transform;
        teleporter.mainCamera = camera.GetComponent<Camera>();
        GameObject exit = Make("Door Exit", 27.5f, 9f, "Default");
        exit.AddComponent<BoxCollider2D>().isTrigger = true;
        exit.AddComponent<DoorExit>().cameraOffset = new Vector3(0f, 11f, 0f);
    }

    /// <summary>
    /// The spell room: water tiles north of the player, a moveable block and a Stalfos south. The
    /// block stands within the wind's reach but off the thrown boomerang's line.
    /// </summary>
    static void CustomLevel()
    {
        CameraTransition camera = MainCamera(7.5f, 5.5f);
        ArrowKeyMovement player = Player(7.5f, 7f, camera);
        player.inventory.hasIceSpell = true;
        player.inventory.hasWindSpell = true;
        Room(7.5f, 5.5f);
        Spell spell = player.gameObject.AddComponent<Spell>();
        spell.inventory = player.inventory;
        spell.detectionSize = new Vector3(2f, 2f, 2f);
        spell.windPrefab = Host.Prefab(Make("Wind", 0f, 0f, "Default"));
        spell.windPrefab.AddComponent<TimedDestroy>().duration = 0.5f;
        spell.icePrefab = Host.Prefab(Make("Ice", 0f, 0f, "Default"));
        spell.icePrefab.AddComponent<TimedDestroy>().duration = 0.5f;
        foreach (float x in new[] { 6.5f, 7.5f, 8.5f, 12.5f })
        {
            Solid("Water", x, 8f, 1f, 1f, "Water").transform.position = new Vector3(x, 8f, 1f);
        }
        GameObject block = Solid("Block", 8.3f, 5.2f, 1f, 1f, "Default");
        block.tag = "moveable";
        block.AddComponent<Rigidbody>();
        GameObject rupee = Host.Prefab(Make("Rupee", 0f, 0f, "Default", "rupee"));
        Enemy("Stalfos", 9.5f, 4.5f, rupee).AddComponent<StalfosMovement>().wallLayer = Walls;

        CurrentSpellDisplay display = Make("Spell Display", 0f, 0f, "UI").AddComponent<CurrentSpellDisplay>();
        display.rawImage = display.gameObject.AddComponent<RawImage>();
        display.iceImage = new Texture2D();
        display.windImage = new Texture2D();
        display.inventory = player.inventory;
        GameObject panel = Make("HUD Panel", 0f, 0f, "UI");
        panel.AddComponent<RectTransform>();
        panel.AddComponent<LerpToDesiredUIPosition>();
    }

    static CameraTransition MainCamera(float x, float y)
    {
        GameObject camera = Make("Main Camera", x, y, "Default", "MainCamera");
        camera.transform.position = new Vector3(x, y, -10f);
        camera.AddComponent<Camera>();
        return camera.AddComponent<CameraTransition>();
    }

    /// <summary>The player with its weapons as inactive children, its bomb prefab and the HUD.</summary>
    static ArrowKeyMovement Player(float x, float y, CameraTransition camera)
    {
        GameObject player = Make("Player", x, y, "Player", "Player");
        SpriteRenderer sprite = player.AddComponent<SpriteRenderer>();
        sprite.sortingOrder = 2;
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1f);
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        ArrowKeyMovement movement = player.AddComponent<ArrowKeyMovement>();
        HasHealth health = player.AddComponent<HasHealth>();
        health.maxHealth = 3;
        health.wallLayer = Walls;
        player.AddComponent<CharacterFlash>().character = sprite;
        player.AddComponent<PlayerHealth>();
        Inventory inventory = player.AddComponent<Inventory>();
        inventory.rupees = 5;
        inventory.keys = 1;
        inventory.bombs = 3;
        camera.player = movement;

        movement.sword = Weapon("Sword", player, 0.5f);
        movement.sword.AddComponent<Sword>().player = movement;
        movement.sword.AddComponent<DealDamage>();
        movement.bow = Weapon("Arrow", player, 0.4f);
        movement.bow.AddComponent<Bow>().player = movement;
        movement.bow.AddComponent<DealDamage>();
        movement.boomerang = Weapon("Boomerang", player, 0.4f);
        movement.boomerang.AddComponent<BoomerangScript>().player = movement;
        movement.bomb = Host.Prefab(Make("Bomb", 0f, 0f, "Default"));
        movement.bomb.AddComponent<Bomb>();
        movement.hp = health;
        movement.inventory = inventory;
        movement.sprite = sprite;
        movement.doorMask = LayerMask.GetMask("Door");
        movement.lockedDoorMask = LayerMask.GetMask("Locked Door");
        movement.obstacleMask = Walls;

        hud.Clear();
        movement.text = Label("Weapon Label");
        Label("Health").gameObject.AddComponent<HealthDisplayer>().healthValue = health;
        Label("Rupees").gameObject.AddComponent<RupeeDisplayer>().inventory = inventory;
        Label("Keys").gameObject.AddComponent<KeyDisplayer>().inventory = inventory;
        Label("Bombs").gameObject.AddComponent<BombDisplayer>().inventory = inventory;
        Label("Weapon Display").gameObject.AddComponent<WeaponDisplay>().player = movement;
        Label("Alt Display").gameObject.AddComponent<AltDisplay>().player = movement;
        return movement;
    }

    static GameObject Weapon(string name, GameObject player, float size)
    {
        GameObject weapon = Solid(name, player.transform.position.x, player.transform.position.y, size, size, "Weapon", true);
        weapon.transform.parent = player.transform;
        weapon.SetActive(false);
        return weapon;
    }

    static Text Label(string name)
    {
        Text text = Make(name, 0f, 0f, "UI").AddComponent<Text>();
        hud.Add(text);
        return text;
    }

    static GameObject Enemy(string name, float x, float y, GameObject drop)
    {
        GameObject enemy = Solid(name, x, y, 0.8f, 0.8f, "Enemy");
        enemy.tag = "enemy";
        HasHealth health = enemy.AddComponent<HasHealth>();
        health.maxHealth = name == "Keese" || name == "Gel" ? 1 : 2;
        health.wallLayer = Walls;
        health.spawnObjects = new[] { drop };
        enemy.AddComponent<CharacterFlash>().character = enemy.GetComponent<SpriteRenderer>();
        if (name == "Stalfos" || name == "Goriya" || name == "WallMaster")
        {
            enemy.AddComponent<CanMove>();
        }
        return enemy;
    }

    /// <summary>Four outer walls, one unit thick, on the room's edges.</summary>
    static void Room(float x, float y)
    {
        Solid("Wall", x, y + 5.5f, 17f, 1f, "Outer Wall");
        Solid("Wall", x, y - 5.5f, 17f, 1f, "Outer Wall");
        Solid("Wall", x - 8f, y, 1f, 12f, "Outer Wall");
        Solid("Wall", x + 8f, y, 1f, 12f, "Outer Wall");
    }

    static GameObject Solid(string name, float x, float y, float width, float height, string layer, bool trigger = false)
    {
        GameObject o = Make(name, x, y, layer);
        o.AddComponent<SpriteRenderer>();
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1f);
        box.isTrigger = trigger;
        return o;
    }

    static GameObject Make(string name, float x, float y, string layer, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        o.transform.position = new Vector3(x, y, 0f);
        return o;
    }
}
