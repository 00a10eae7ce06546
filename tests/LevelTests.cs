/*
 * Plays the level through typed commands to a Host, each Run returning a text report that the
 * asserts search for objects that appeared, were removed, shown or hidden, sounds played and
 * values such as health, gems, grenades and charge. The constructor runs play, so every test
 * starts in scene 1 with Albus in the level. Place, Field and Spawn change the scene directly
 * between commands: Place moves Albus, Field reads any instance field by reflection, and Spawn
 * instantiates a prefab held by the hero. Parallel runs are turned off by the assembly attribute,
 * since every test reaches the scene through static members such as Engine and GameObject.Find.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of JOBS.md, then the rules they rest on, through the level as the example builds it
/// and its typed commands.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets its own Host and
    /// its own play command.
    /// </summary>
    readonly Host host = new Host();

    public LevelTests() => host.Run("play");

    /// <summary>
    /// Looked up by name on every use, not cached, so they follow whatever object is named Albus at
    /// that moment.
    /// </summary>
    static GameObject Albus => GameObject.Find("Albus");
    static AlbusScript Hero => Albus.GetComponent<AlbusScript>();
    static Rigidbody2D Body => Albus.GetComponent<Rigidbody2D>();

    /// <summary>
    /// Zeroing the velocity too stops speed from before the move carrying Albus on; y is 0.75
    /// unless given.
    /// </summary>
    static void Place(float x, float y = 0.75f)
    {
        Albus.transform.position = new Vector3(x, y, 0);
        Body.velocity = new Vector2(0, 0);
    }

    /// <summary>
    /// Reads a field by name, public or not, and casts it to T; this lets the tests reach prefabs
    /// the hero keeps in its fields.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);

    /// <summary>
    /// The prefab comes from the named field of the hero and is placed unrotated at (x, y, 0).
    /// </summary>
    static GameObject Spawn(string prefabField, float x, float y) => Object.Instantiate(Field<GameObject>(Hero, prefabField), new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void Menu()
    {
        // play leaves scene index 1 loaded; the menu command reports scene 0 and switches to it.
        Assert.Equal(1, Engine.sceneIndex);
        Assert.StartsWith("scene 0", host.Run("menu"));
        Assert.Equal(0, Engine.sceneIndex);
        Assert.Equal("quit", host.Run("quit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WalkTurnAndJump()
    {
        host.Run("right 10");
        // Ten frames of right input end with Albus at x 0.8, to two decimals; five frames of left
        // then make his x scale negative, facing left.
        Assert.Equal(0.8f, Albus.transform.position.x, 2);
        host.Run("left 5");
        Assert.True(Albus.transform.localScale.x < 0);
        host.Run("jump");
        host.Run("wait 10");
        // Ten frames after the first jump Albus is in the air; without Boots the second jump adds
        // no lift, so the vertical speed has only kept falling.
        float before = Body.velocity.y;
        host.Run("jump");
        Assert.True(Body.velocity.y < before);
        host.Run("wait 60");
        // With Boots the same mid-air jump lifts him above 9 units per second.
        Hero.Boots = true;
        host.Run("jump");
        host.Run("wait 10");
        host.Run("jump");
        Assert.True(Body.velocity.y > 9);
        // Put just above the platform at x 3, Albus lands within five frames and is parented to
        // Plateforme, so he rides along with it.
        Place(3, 1.3f);
        host.Run("wait 5");
        Assert.Equal("Plateforme", Albus.transform.parent.gameObject.name);
    }

    [Fact]
    public void Ladders()
    {
        // At x 8.8 the up input grabs the ladder and snaps Albus to x 9; while he climbs,
        // LadderTop is a trigger, so he passes through it.
        Place(8.8f);
        host.Run("up 10");
        Assert.True(Hero.OnLadder);
        Assert.Equal(9, Albus.transform.position.x, 3);
        Assert.True(GameObject.Find("LadderTop").GetComponent<BoxCollider2D>().isTrigger);
        host.Run("up 37");
        Assert.True(Albus.transform.position.y > 4);
        // Stepping off at the top makes LadderTop solid again, and Albus stands on it at y 4.75.
        host.Run("right 5");
        Assert.False(Hero.OnLadder);
        Assert.False(GameObject.Find("LadderTop").GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(4.75f, Albus.transform.position.y, 2);
    }

    [Fact]
    public void Attacks()
    {
        // A 5-frame tap is a plain attack with its sound; holding 20 frames reads charge 0.40, and
        // at the starting attackJumpBoost no Grenade follows.
        Assert.Contains("played sndAttack0", host.Run("attack 5"));
        Assert.Contains("charge 0.40", host.Run("attack 20"));
        Assert.DoesNotContain("Grenade", host.Run("wait 10"));
        // With attackJumpBoost at 2 the charged attack throws a Grenade whose x speed is 12 × 0.4
        // = 4.8; it turns into Kaboum within 60 frames and the count drops to 1.
        Hero.attackJumpBoost = 2;
        host.Run("attack 20");
        Assert.Contains("appeared Grenade(Clone)", host.Run("wait 10"));
        Assert.Equal(12 * 0.4f, GameObject.Find("Grenade(Clone)").GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Contains("appeared Kaboum(Clone)", host.Run("wait 60"));
        Assert.Equal(1, Hero.attackJumpBoost);
        // With Gants, attacking in the air starts the attack jump; its landing plays sndSmash and
        // makes a Blast, and the last check rules out Blast(Clone) listed with a count.
        Hero.Gants = true;
        host.Run("jump");
        host.Run("attack 3");
        Assert.True(Hero.OnAttackJump);
        string landing = host.Run("wait 60");
        Assert.Contains("played sndSmash", landing);
        Assert.Contains("appeared Blast(Clone)", landing);
        Assert.DoesNotContain("Blast(Clone) x", landing);
    }

    [Fact]
    public void DamageAndGameOver()
    {
        Place(44.9f);
        // From x 44.9, five frames of right input bring Albus onto something that takes 3% of his
        // health.
        Assert.Contains("health 97%", host.Run("right 5"));
        ProgressBar pb = GameObject.Find("HealthBar").GetComponent<ProgressBar>();
        Image bar = GameObject.Find("HealthBar").transform.Find("Bar").GetComponent<Image>();
        // The bar starts in another colour and turns red once health is set to 26 and the drone
        // hurts him again.
        Assert.NotEqual(Color.red, bar.color);
        Hero.HurtLave();
        pb.Val = 26;
        Hero.HurtDrone();
        Assert.Equal(Color.red, bar.color);
        // From x -10 he falls: within two frames health reads 0%, GameOver shows and the Robot
        // hides; 150 frames later the menu, scene 0, is loaded.
        Place(-10);
        string dead = host.Run("wait 2");
        Assert.Contains("health 0%", dead);
        Assert.Contains("shown GameOver", dead);
        Assert.Contains("hidden Robot", dead);
        host.Run("wait 150");
        Assert.Equal(0, Engine.sceneIndex);
    }

    [Fact]
    public void KillZoneRemovesWhatFallsIn()
    {
        // Placed at x -3.25, y 1, Albus falls into the kill zone and is removed within 60 frames.
        Place(-3.25f, 1);
        Assert.Contains("removed Albus", host.Run("wait 60"));
    }

    [Fact]
    public void Pickups()
    {
        // Walking right 24 frames from x 13 collects gems until the count reads 8 of 42.
        Place(13);
        Assert.Contains("gems 8/42", host.Run("right 24"));
        Place(22.8f);
        Assert.Contains("grenades x1", host.Run("wait 1"));
        // The info prompt shows while Albus stands at x 26 and hides once he walks left; pressing
        // up there opens the chest once, giving Boots, so a second press brings no announcement.
        Place(26);
        Assert.Contains("shown info", host.Run("wait 1"));
        Assert.Contains("hidden info", host.Run("left 20"));
        Place(26);
        string opened = host.Run("up 2");
        Assert.Contains("appeared AnnonceBoots(Clone)", opened);
        Assert.Contains("shown IconBoots", opened);
        Assert.True(Hero.Boots);
        Assert.DoesNotContain("Annonce", host.Run("up 2"));
        // The one-frame wait lets Albus register inside the box before up is pressed; the box at x
        // 32 raises grenades to 4.
        Place(32);
        host.Run("wait 1");
        Assert.Contains("grenades x4", host.Run("up 2"));
        // From 50, the heal at x 34 gives 70, that is +20; a second press still reads 70, so it
        // heals only once.
        GameObject.Find("HealthBar").GetComponent<ProgressBar>().Val = 50;
        Place(34);
        host.Run("wait 1");
        Assert.Contains("health 70%", host.Run("up 2"));
        Assert.Contains("health 70%", host.Run("up 2"));
    }

    [Fact]
    public void AuraAndWin()
    {
        // With 41 gems, Boots and Gants, stepping to x 14 shows the Aura; the Wormhole's second
        // child is switched on by hand, and entering at x 90 gives Win.
        Hero.gems = 41;
        Hero.Boots = Hero.Gants = true;
        Place(14);
        Assert.Contains("shown Aura", host.Run("wait 1"));
        GameObject.Find("Wormhole").transform.GetChild(1).gameObject.SetActive(true);
        Place(90);
        Assert.Contains("shown Win", host.Run("wait 1"));
    }

    [Fact]
    public void WormholePuzzle()
    {
        // With the pumps not yet set, up at x 87 brings the error announcement and sound; ten more
        // frames of up bring none, twenty more bring it again.
        Place(87);
        host.Run("wait 1");
        string wrong = host.Run("up 2");
        Assert.Contains("appeared AnnonceErreur(Clone)", wrong);
        Assert.Contains("played sndError", wrong);
        Assert.DoesNotContain("Annonce", host.Run("up 10"));
        Assert.Contains("AnnonceErreur(Clone)", host.Run("up 20"));
        // Pumps stand one unit apart from x 72; each '+' presses up and each '-' presses down, and
        // P2 is then checked as positive.
        string combination = "-+++-+--+++-";
        for (int i = 0; i < 12; i++)
        {
            Place(72 + i);
            host.Run("wait 1");
            host.Run(combination[i] == '+' ? "up 1" : "down 1");
        }
        Assert.True(GameObject.Find("P2").GetComponent<Pompe>().POSITIVE);
        // With the combination set, up at x 87 after 30 frames opens the Wormhole: announcement,
        // Portal shown and sndActivated played.
        Place(87);
        host.Run("wait 30");
        string open = host.Run("up 2");
        Assert.Contains("appeared AnnonceWormhole(Clone)", open);
        Assert.Contains("shown Portal", open);
        Assert.Contains("played sndActivated", open);
    }

    [Fact]
    public void MonsterSpawning()
    {
        // The loop waits up to 20 × 50 = 1000 frames for a Monstre; it appears at x 35, five units
        // ahead of Albus at x 30, and the counter reads 1.
        Place(30);
        string spawned = "";
        for (int i = 0; i < 20 && !spawned.Contains("appeared Monstre"); i++)
        {
            spawned = host.Run("wait 50");
        }
        GameObject ghost = Engine.objects.First(o => o.inScene && o.name.StartsWith("Monstre"));
        Assert.Equal(35, ghost.transform.position.x, 1);
        Assert.Equal(1, Hero.CompteurMonstre1);
    }

    [Fact]
    public void Ghosts()
    {
        Place(30);
        // The ghost is spawned by hand at x 34, and CompteurMonstre1 is set to 1 to match it, so
        // its death can bring the counter back to 0.
        GameObject ghost = Spawn("Monstre1", 34, 0.75f);
        Hero.CompteurMonstre1 = 1;
        // Over 60 frames the ghost moves left past x 33.5, toward Albus at x 30, and faces left
        // with a negative x scale.
        host.Run("wait 60");
        Assert.True(ghost.transform.position.x < 33.5f);
        Assert.True(ghost.transform.localScale.x < 0);
        // A Blast placed on the ghost brings a Splash and lowers its hp to 4.
        Object.Instantiate(Field<GameObject>(Hero, "Blast"), ghost.transform.position, Quaternion.identity);
        Assert.Contains("appeared Splash(Clone)", host.Run("wait 1"));
        // The blast meets both of the ghost's colliders, 3 each.
        Assert.Equal(4, ghost.GetComponent<Ghost2>().hp);
        // The kaboum prefab, read through two Field calls from the grenade prefab, finishes the
        // ghost: it is removed with a Boum and sndBoum, and the counter returns to 0.
        Object.Instantiate(Field<GameObject>(Field<GameObject>(Hero, "grenade").GetComponent<grenade>(), "kaboum"), ghost.transform.position, Quaternion.identity);
        string death = host.Run("wait 10");
        Assert.Contains("removed Splash(Clone)", death);
        Assert.Contains("played sndBoum", death);
        Assert.Contains("appeared Boum(Clone)", death);
        Assert.Contains("removed Monstre1(Clone)", death);
        Assert.Equal(0, Hero.CompteurMonstre1);
    }

    [Fact]
    public void Turrets()
    {
        // From x 58 a turret fires within 150 frames; the bullet takes 5% of health and is
        // removed, and the turret has turned, its rotation y above 0.5.
        Place(58);
        string shot = host.Run("wait 150");
        Assert.Contains("appeared Bullet(Clone)", shot);
        Assert.Contains("removed Bullet(Clone)", shot);
        Assert.Contains("health 95%", shot);
        Assert.True(GameObject.Find("Turret").transform.rotation.y > 0.5f);
    }

    [Fact]
    public void BreakableWall()
    {
        // A 15-frame charged attack at x 66.5 with attackJumpBoost 1 breaks the wall: the cracks
        // hide, Triangle pieces appear, and within 100 more frames Wall is gone.
        Place(66.5f);
        Hero.attackJumpBoost = 1;
        host.Run("attack 15");
        string broken = host.Run("wait 20");
        Assert.Contains("hidden cracks", broken);
        Assert.Contains("appeared Triangle 1", broken);
        Assert.Contains("removed Wall", host.Run("wait 100"));
        Assert.Null(GameObject.Find("Wall"));
    }

    [Fact]
    public void LeverLampAndJournal()
    {
        // At x 37 the lever's up and down turn On1 and On2 on and off; the lights at x 40 come on
        // as Albus arrives; the journal at x 43 opens with up and closes with cancel or by walking
        // away.
        Place(37);
        Assert.Contains("shown info", host.Run("wait 1"));
        Assert.Contains("shown On1, shown On2", host.Run("up 2"));
        Assert.Contains("hidden On1, hidden On2", host.Run("down 2"));
        Place(40);
        Assert.Contains("shown Light1, shown Light2", host.Run("wait 1"));
        Place(43);
        host.Run("wait 1");
        Assert.Contains("shown journal", host.Run("up 2"));
        Assert.Contains("hidden journal", host.Run("cancel"));
        host.Run("up 2");
        Assert.Contains("hidden journal", host.Run("right 20"));
    }

    [Fact]
    public void LevelExtras()
    {
        // After 60 frames of walking right from x 6, Follower sits on Albus, Item is static, Saw
        // has turned with a zero x component, and Robot, Glow and Pulse keep the values set on
        // them.
        Place(6);
        host.Run("right 60");
        Assert.Equal(Albus.transform.position, GameObject.Find("Follower").transform.position);
        Assert.Equal(RigidbodyType2D.Static, GameObject.Find("Item").GetComponent<Rigidbody2D>().bodyType);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("Saw").transform.rotation);
        Assert.Equal(0, GameObject.Find("Saw").transform.rotation.x, 3);
        Assert.NotEqual(0, GameObject.Find("Robot").GetComponent<Animator>().GetFloat("Offset"));
        Assert.Equal(Color.green, GameObject.Find("Glow").GetComponent<Renderer>().material.GetColor(Shader.PropertyToID("_Color")));
        Assert.Equal(0.5f, GameObject.Find("Pulse").GetComponent<Renderer>().material.GetFloat(Shader.PropertyToID("_Intensity")));
    }

    [Fact]
    public void UnknownCommandsGetTheList()
    {
        // An unknown verb or a count that is not a number brings back the list of commands.
        Assert.StartsWith("commands:", host.Run("fly 3"));
        Assert.StartsWith("commands:", host.Run("right x"));
    }

    [Fact]
    public void ChargeGaugeStopsAtFull()
    {
        // 80 frames of charge read 1.00, the full gauge, so the grenade flies at 12 × 1 = 12.
        Hero.attackJumpBoost = 1;
        Assert.Contains("charge 1.00", host.Run("attack 80"));
        host.Run("wait 5");
        Assert.Equal(12, GameObject.Find("Grenade(Clone)").GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void PumpDownClearsPositive()
    {
        // Up then down on P1 leaves it negative and clears positive, so a pump holds one state at
        // a time.
        Place(72);
        host.Run("up 1");
        host.Run("down 1");
        Pompe pump = GameObject.Find("P1").GetComponent<Pompe>();
        Assert.True(pump.NEGATIVE);
        Assert.False(pump.POSITIVE);
    }

    [Fact]
    public void OpenWormholeWithoutAuraEndsTheGame()
    {
        // Opening the Wormhole without the Aura and entering at x 90 ends in GameOver, not Win.
        GameObject.Find("Wormhole").transform.GetChild(1).gameObject.SetActive(true);
        Place(90);
        string entered = host.Run("wait 1");
        Assert.Contains("shown GameOver", entered);
        Assert.DoesNotContain("Win", entered);
    }
}
