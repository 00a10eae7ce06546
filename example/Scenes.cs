/*
 * Builds the game's two scenes in code: Register puts the menu builder at index 0 and the level
 * builder at index 1, and Engine.Load calls one of them. The builders make objects through small
 * helpers that add colliders, bodies and text, then fill scripts' fields by name with Set. Objects
 * made by Prefab stay outside the scene until copied, so the level builds its prefabs first, then
 * the UI, the ground, the hero and the rooms from west to east.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code, as Unity loads them from the scene files: 0 the menu, 1 the level.
/// The ground's top is y 0; the hero stands at y 0.75. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks are built as bit shifts: 1 &lt;&lt; 8 is 256 for the hero and 1 &lt;&lt; 9 is 512 for
    /// the ground, so the turret's mask of both is 768.
    /// </summary>
    public const int PlayerLayer = 8, GroundLayer = 9;

    public static void Register()
    {
        // Clearing first keeps a second Register, one per Host, from appending copies that would
        // shift the build indices.
        Engine.scenes.Clear();
        Engine.scenes.Add(Menu);
        Engine.scenes.Add(Level);
    }

    static void Menu()
    {
        // Only the Menu object carries UIScript; Play and Quit are plain children one unit above
        // and below it.
        GameObject menu = Obj("Menu", 0, 0);
        menu.AddComponent<UIScript>();
        Obj("Play", 0, 1, menu);
        Obj("Quit", 0, -1, menu);
    }

    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject o = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x and y are world coordinates: the journal's
        // info at y 1.5 under the journal at y 0.5 gets a local y of 1.
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, 0);
        // Objects built hidden are reported as hidden, but Load clears the change list after
        // building, so none of this shows in the first status.
        o.SetActive(active);
        return o;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject o = Engine.Prefab(name);
        o.tag = tag;
        return o;
    }

    static BoxCollider2D Box(GameObject o, float w, float h, bool trigger = false)
    {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Defaults to a dynamic body of mass 1 under normal gravity.
    /// </summary>
    static Rigidbody2D Body(GameObject o, float mass = 1, float gravity = 1, RigidbodyType2D type = RigidbodyType2D.Dynamic)
    {
        Rigidbody2D rb = o.AddComponent<Rigidbody2D>();
        rb.mass = mass;
        rb.gravityScale = gravity;
        rb.bodyType = type;
        return rb;
    }

    /// <summary>
    /// Solids on GroundLayer fall inside the ground masks given to the hero and the ghosts; those
    /// on layer 0 do not.
    /// </summary>
    static GameObject Solid(string name, float x, float y, float w, float h, int layer, string tag = "Untagged")
    {
        GameObject o = Obj(name, x, y, null, tag);
        o.layer = layer;
        Box(o, w, h);
        return o;
    }

    static GameObject Text(string name, GameObject parent)
    {
        GameObject o = Obj(name, 0, 0, parent);
        o.AddComponent<Text>();
        return o;
    }

    /// <summary>
    /// A unit square centred on the origin, made of two triangles with UVs running 0 to 1 across it
    /// and all normals facing -z.
    /// </summary>
    static Mesh Quad() => new Mesh
    {
        vertices = new[] { new Vector3(-0.5f, -0.5f), new Vector3(0.5f, -0.5f), new Vector3(0.5f, 0.5f), new Vector3(-0.5f, 0.5f) },
        normals = new[] { Vector3.forward * -1, Vector3.forward * -1, Vector3.forward * -1, Vector3.forward * -1 },
        uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) },
        triangles = new[] { 0, 2, 1, 0, 3, 2 },
    };

    static GameObject Ghost<T>(string name, GameObject boum, GameObject splash) where T : MonoBehaviour, new()
    {
        // Tagged Character, one of the tags the GameOver script is given.
        GameObject g = Prefab(name, "Character");
        g.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Body(g);
        Box(g, 3, 6);
        Box(g, 4.5f, 6, true);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        // Each name must match a field of T, because Set looks the field up by name. The masks are
        // cast to LayerMask to fit the field type.
        g.AddComponent<T>().Set("hp", 10f).Set("speed", 2f).Set("HitDistance", 1f).Set("OnlyPlayer", (LayerMask)(1 << PlayerLayer))
            .Set("OnlyMur", (LayerMask)(1 << GroundLayer)).Set("boum", boum).Set("splash", splash).Set("sndApparition", new AudioClip("sndApparition"));
        return g;
    }

    /// <summary>A chest-like trigger on the ground with its hidden info prompt, its announcement and its sound.</summary>
    static T Chest<T>(string name, float x, string annonce) where T : MonoBehaviour, new()
    {
        // A 1 by 1 trigger centred at y 0.5 spans y 0 to 1, resting on the ground top; its info
        // prompt starts hidden one unit above it.
        GameObject o = Obj(name, x, 0.5f);
        Box(o, 1, 1, true);
        o.AddComponent<Animator>();
        o.AddComponent<AudioSource>();
        return o.AddComponent<T>().Set("info", Obj("info", x, 1.5f, o, active: false)).Set("annonce", Prefab(annonce)).Set("sndPick", new AudioClip("sndPick"));
    }

    static void Level()
    {
        // Prefabs
        GameObject boum = Prefab("Boum");
        boum.AddComponent<AudioSource>();
        boum.AddComponent<Boum>().Set("sndBoum", new AudioClip("sndBoum"));
        GameObject splash = Prefab("Splash");
        splash.AddComponent<AudioSource>();
        splash.AddComponent<splash>().Set("sndPok", new AudioClip("sndPok"));
        // Kinematic, so the Kaboum object is not pulled by gravity.
        GameObject kaboum = Prefab("Kaboum", "Kaboum");
        Box(kaboum, 2, 2, true);
        Body(kaboum, type: RigidbodyType2D.Kinematic);
        kaboum.AddComponent<Kaboum>();
        GameObject grenade = Prefab("Grenade");
        Body(grenade);
        Box(grenade, 0.3f, 0.3f);
        // Fields here point at prefabs, not at scene objects.
        grenade.AddComponent<grenade>().Set("kaboum", kaboum);
        GameObject blast = Prefab("Blast", "PlayerAttack");
        Box(blast, 1.2f, 1.2f, true);
        blast.AddComponent<Kaboum>();
        GameObject bullet = Prefab("Bullet", "Bullet");
        // A bullet has no gravity, so it keeps its line.
        Body(bullet, gravity: 0);
        Box(bullet, 0.2f, 0.2f);
        bullet.AddComponent<Bullet>();

        // The UI
        GameObject health = Obj("HealthBar", 0, 0);
        // Names form the paths Status reads: HealthBar/Bar/Text, Gems/Text and Grenades/Text.
        GameObject healthBar = Obj("Bar", 0, 0, health);
        healthBar.AddComponent<Image>().color = Color.green;
        Text("Text", healthBar);
        // The same ProgressBar goes to the hero and to the MedKit.
        ProgressBar pb = health.AddComponent<ProgressBar>();
        GameObject gems = Obj("Gems", 0, 0);
        Text("Text", gems);
        gems.AddComponent<GemsUI>();
        GameObject grenades = Obj("Grenades", 0, 0);
        Text("Text", grenades);
        grenades.AddComponent<AttackJump>();
        GameObject charge = Obj("Charge", 0, 0);
        // PowerCharge finds this Bar child in Start, and Status reads its fill, which starts at 0.
        Obj("Bar", 0, 0, charge).AddComponent<Image>().fillAmount = 0;
        PowerCharge powerCharge = charge.AddComponent<PowerCharge>();
        GameObject gameOver = Obj("GameOver", 0, 0, active: false);
        // These tags match the ghosts, the Robot and the Saw.
        gameOver.AddComponent<GameOverScript>().Set("tags", new[] { "Character", "Drone", "Piège" });
        GameObject win = Obj("Win", 0, 0, active: false);
        // Win is the only UIScript in the level, so Host's play, menu and quit commands reach this
        // one even while it is hidden.
        win.AddComponent<UIScript>();

        // The ground, from the left end wall to the right one, with a pit from x -4 to -2.5
        Solid("Ground", -8.5f, -2, 9, 4, GroundLayer);
        // Each ground box is 4 high and centred at y -2, so its top is y 0. The left box covers x
        // -13 to -4 and this one -2.5 to 95.5, leaving a pit from -4 to -2.5.
        Solid("Ground", 46.5f, -2, 98, 4, GroundLayer);
        // The end walls cover x -14 to -13 and 95.5 to 96.5 and run from y 0 to 6, touching the
        // ground's outer edges.
        Solid("WallLeft", -13.5f, 3, 1, 6, GroundLayer);
        Solid("WallRight", 96, 3, 1, 6, GroundLayer);
        // Sits under the pit, covering x -4 to -2.5 at y -6.5 to -5.5.
        GameObject killZone = Obj("KillZone", -3.25f, -6);
        Box(killZone, 1.5f, 1, true);
        killZone.AddComponent<Destroyer>();
        // Lava and Acid are 0.4-high triggers lying on the ground top, from y 0 to 0.4.
        Box(Obj("Lava", -7, 0.2f, null, "Lave"), 1, 0.4f, true);
        Box(Obj("Acid", -10, 0.2f, null, "Acid"), 1, 0.4f, true);

        // The hero
        GameObject albus = Obj("Albus", 0, 0.75f, null, "Player");
        // The 1.5-high box centred at y 0.75 puts the hero's feet at y 0.
        albus.layer = PlayerLayer;
        Body(albus, 50);
        Box(albus, 0.8f, 1.5f);
        albus.AddComponent<Animator>();
        albus.AddComponent<AudioSource>();
        // GroundCheck is placed at world (0, 0), which makes its local position (0, -0.75), at the
        // feet.
        Transform groundCheck = Obj("GroundCheck", 0, 0, albus).transform;
        Obj("Aura", 0, 0.75f, albus, active: false);
        // Both ghost prefabs are built here, since they exist only as the hero's Monstre1 and
        // Monstre2 fields.
        AlbusScript hero = albus.AddComponent<AlbusScript>().Set("groundCheck", groundCheck).Set("theGround", (LayerMask)(1 << GroundLayer))
            .Set("Moi", (LayerMask)(1 << GroundLayer)).Set("Blast", blast).Set("powerCharge", powerCharge).Set("pb", pb)
            .Set("CanvasGameOver", gameOver).Set("CanvasWin", win).Set("grenade", grenade)
            .Set("IconKey", Obj("IconKey", 0, 0, active: false)).Set("IconBoots", Obj("IconBoots", 0, 0, active: false)).Set("IconGants", Obj("IconGants", 0, 0, active: false))
            .Set("Monstre1", Ghost<Ghost2>("Monstre1", boum, splash)).Set("Monstre2", Ghost<Ghost3>("Monstre2", boum, splash));
        // Each sound field gets a clip of the same name.
        foreach (string snd in new[] { "sndAttack0", "sndAttack", "sndGem", "sndPotion", "sndJump", "sndHurt", "sndAttackJump", "sndSmash" })
        {
            hero.Set(snd, new AudioClip(snd));
        }

        // From the start to the east
        GameObject glow = Obj("Glow", 1, 3);
        glow.AddComponent<MeshRenderer>().materials = new[] { new Material("glow") };
        ShaderColorAnimator colour = glow.AddComponent<ShaderColorAnimator>();
        // These fields are assigned directly rather than through Set.
        colour._shaderVariable = "_Color";
        colour._value = Color.green;
        GameObject pulse = Obj("Pulse", 2, 3);
        pulse.AddComponent<MeshRenderer>().materials = new[] { new Material("pulse") };
        ShaderFloatAnimator intensity = pulse.AddComponent<ShaderFloatAnimator>();
        intensity._shaderVariable = "_Intensity";
        intensity._value = 0.5f;
        // A low step from y 0 to 0.5, tagged Plateforme.
        Solid("Plateforme", 3, 0.25f, 2, 0.5f, GroundLayer, "Plateforme");
        GameObject follower = Obj("Follower", 6, 1);
        Box(follower, 0.5f, 0.5f, true);
        follower.AddComponent<FollowWTF>().followTarget = albus;
        // The ladder trigger spans y 0 to 4.3, reaching into LadderTop, which covers y 3 to 4.
        // With the platforms on either side, a ledge runs from x 7 to 11.
        Box(Obj("Ladder", 9, 2.15f, null, "ladder"), 0.6f, 4.3f, true);
        Solid("Platform", 7.75f, 3.5f, 1.5f, 1, GroundLayer);
        Solid("LadderTop", 9, 3.5f, 1, 1, GroundLayer, "Echelle");
        Solid("Platform", 10.25f, 3.5f, 1.5f, 1, GroundLayer);
        GameObject item = Obj("Item", 12, 5);
        Body(item);
        Box(item, 0.4f, 0.4f, true);
        item.AddComponent<Items>();
        // Forty-two gems sit 0.2 apart, from x 14 to 22.2.
        for (int i = 0; i < 42; i++)
        {
            Box(Obj("Gem", 14 + i * 0.2f, 0.5f, null, "Gem"), 0.2f, 0.2f, true);
        }
        Box(Obj("Potion", 23, 0.5f, null, "JumpAttackCharge"), 0.3f, 0.3f, true);
        Box(Obj("Potion", 23.5f, 0.5f, null, "JumpAttackCharge"), 0.3f, 0.3f, true);
        // The five chests stand 2 apart, from x 26 to 34.
        Chest<BoxBoots>("BoxBoots", 26, "AnnonceBoots");
        Chest<BoxGants>("BoxGants", 28, "AnnonceGants");
        Chest<BoxKey>("BoxKey", 30, "AnnonceKey");
        Chest<GrenadeBox>("GrenadeBox", 32, "AnnonceGrenades");
        Chest<MedKit>("MedKit", 34, "AnnonceSoin").Set("pb", pb);
        GameObject levier = Obj("Levier", 37, 0.5f);
        Box(levier, 1, 1, true);
        levier.AddComponent<Animator>();
        Obj("On1", 37, 1.5f, levier, active: false);
        Obj("On2", 37, 2, levier, active: false);
        levier.AddComponent<Levier>().Set("info", Obj("info", 37, 2.5f, levier, active: false));
        GameObject lampe = Obj("Lampe", 40, 3);
        lampe.AddComponent<Lampe>();
        Obj("Light1", 40, 3, lampe, active: false);
        Obj("Light2", 40, 3.5f, lampe, active: false);
        Box(Obj("BoutonLampe", 40, 0.5f, lampe), 0.6f, 1, true).gameObject.AddComponent<BoutonLampe>();
        GameObject journal = Obj("Journal1", 43, 0.5f);
        Box(journal, 1, 1, true);
        journal.AddComponent<AudioSource>();
        journal.AddComponent<Journal1>().Set("journal", Obj("journal", 43, 3, journal, active: false))
            .Set("info", Obj("info", 43, 1.5f, journal, active: false)).Set("sndRead", new AudioClip("sndRead"));
        // Layer 0 keeps the Robot and the Saw out of the ground masks.
        GameObject robot = Solid("Robot", 46, 0.5f, 1, 1, 0, "Drone");
        robot.AddComponent<Animator>();
        robot.AddComponent<Robot>();
        Solid("Saw", 50, 0.5f, 1, 1, 0, "Piège").AddComponent<Saw>();
        GameObject turretBase = Obj("Turret", 54, 1.4f);
        turretBase.AddComponent<turret>().target = albus.transform;
        GameObject gun = Obj("Gun", 54, 1.4f, turretBase);
        gun.AddComponent<AudioSource>();
        // target is set on the turretbout that the Set chain returns.
        gun.AddComponent<turretbout>().Set("bullet", bullet).Set("Turret", (LayerMask)(1 << PlayerLayer | 1 << GroundLayer))
            .Set("sndTir", new AudioClip("sndTir")).target = albus.transform;

        // The breakable wall, then the wormhole's pumps, console and portal
        GameObject wall = Solid("Wall", 68, 2, 1, 4, GroundLayer);
        Obj("cracks", 68, 2, wall);
        for (int i = 1; i <= 2; i++)
        {
            GameObject piece = Obj("Piece" + i, 68, i * 1.5f, wall);
            piece.AddComponent<MeshFilter>().mesh = Quad();
            piece.AddComponent<MeshRenderer>().materials = new[] { new Material("stone") };
            // Both pieces start with fracture disabled.
            piece.AddComponent<fracture>().enabled = false;
        }
        wall.AddComponent<DeclencheCasseCubes>();
        for (int i = 1; i <= 12; i++)
        {
            // Twelve pump triggers stand at x 72 to 83.
            Box(Obj("P" + i, 71 + i, 0.5f), 0.3f, 1, true).gameObject.AddComponent<Pompe>();
        }
        GameObject console = Obj("Wormhole", 87, 0.5f);
        Box(console, 1, 1, true);
        console.AddComponent<AudioSource>();
        GameObject info = Obj("info", 87, 1.5f, console, active: false);
        // The portal starts hidden, 3 units east of the console, as a 1 by 2 trigger spanning y 0
        // to 2.
        Box(Obj("Portal", 90, 1, console, "Wormhole", false), 1, 2, true);
        console.AddComponent<Wormhole>().Set("info", info).Set("annonce", Prefab("AnnonceWormhole")).Set("annonceNon", Prefab("AnnonceErreur"))
            .Set("sndError", new AudioClip("sndError")).Set("sndActivated", new AudioClip("sndActivated"));
    }
}
