// The world's rules during a run, on the board that the builder lays out.
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    /// <summary>
    /// Starts a run in the "World" room, lets two frames pass so the bots exist, and hands back
    /// whichever bot the manager lists first.
    /// </summary>
    BotController RunningBot()
    {
        RunNewRoom("World", 1, 60);
        Do("frames 2");
        return Game.botManager.bots.Values.First();
    }

    /// <summary>
    /// Velocity is cleared along with the position so that the frames stepped afterwards leave the
    /// entity where it was put, instead of carrying it off under its old motion.
    /// </summary>
    void MoveTo(EntityObject entity, float x, float y)
    {
        entity.transform.position = new Vector3(x, y);
        entity.rigidbody2D.velocity = new Vector2(0, 0);
    }

    [Fact]
    public void LavaKillsABotWhoseBodyIsThenCleanedUp()
    {
        BotController bot = RunningBot();
        Player body = bot.entity;
        MoveTo(body, 3, 4);
        // One frame is enough for the tile at (3,4) to bring the body's health to exactly 0.
        Do("frames 1");
        Assert.Equal(0, body.health);
        // Four more frames must remove the bot from the manager's dictionary and destroy its body;
        // Unity's overloaded equality then makes the destroyed body compare equal to null.
        Do("frames 4");
        Assert.False(Game.botManager.bots.ContainsKey(bot.id));
        Assert.True(body == null);
    }

    [Fact]
    public void AWoodenBoxRestingOnLavaCoolsIt()
    {
        NewRoom("Box");
        Do("click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleEditButton");
        // The piece is placed onto (3,4), the very tile the assertions below read back as lava.
        Place(7, 3, 4);
        Do("frames 2");
        LavaTileObject lava = (LavaTileObject)Game.boardManager.GetTile(3, 4);
        Assert.Equal(0, lava.damage);
        Assert.Equal(Color.blue, lava.GetComponent<SpriteRenderer>().color);
        // The lava tile at (5,4) keeps its damage of -101, so the cooling reaches only the tile
        // under the box.
        Assert.Equal(-101, ((LavaTileObject)Game.boardManager.GetTile(5, 4)).damage);
    }

    [Fact]
    public void ABotTouchingABoxReachesItsTouchListeners()
    {
        BotController bot = RunningBot();
        EntityObject touched = null;
        bot.entity.onTouchEntity.AddListener(e => touched = e.entityObject);
        // The box is spawned right at the bot's position, so the two overlap from their first
        // frame.
        GameObject box = Game.boardManager.AddEntity("WoodenBox", bot.entity.transform.position);
        Do("frames 2");
        // The listener must have received the box's own EntityObject, not a copy or some other
        // entity.
        Assert.Same(box.GetComponent<EntityObject>(), touched);
    }

    [Fact]
    public void AWaypointOpensTheDetailOfALivingBotAndAnExitTileIgnoresAllButLivingBots()
    {
        NewRoom("Goal");
        Do("click Canvas/trainingRoomListPanel/contentPanel/0/trainingRoomSingleEditButton");
        Place(3, 2, 2);
        Place(4, 6, 2);
        Place(5, 6, 6);
        Place(7, 6.2f, 6);
        Do("click Canvas/levelBuilderSidebar/levelBuilderSaveButton");
        // With one bot allowed, the only bot in the manager is the one placed and checked below.
        Game.fitnessManager.maxBotCount = 1;
        Do("click Canvas/menuBarPanel/togglePlayButton", "frames 2");
        BotController bot = Game.botManager.bots.Values.First();

        // Standing at (6,6) must leave the detail panel closed; standing at (6,2) must open it on
        // this bot.
        MoveTo(bot.entity, 6, 6);
        Do("frames 1");
        Assert.False(Find("Canvas/botDetailPanel").activeSelf);
        MoveTo(bot.entity, 6, 2);
        Do("frames 1");
        Assert.True(Find("Canvas/botDetailPanel").activeSelf);
        Assert.Equal(bot.id, Text("Canvas/botDetailPanel/botNameText"));
    }

    [Fact]
    public void BotsHearNoisesOfTheirPitchOnly()
    {
        BotController bot = RunningBot();
        CanHearNoiseInput ear = bot.nNet.neurons.Values.OfType<CanHearNoiseInput>().Single();
        CanHearNoiseInput otherEar = new CanHearNoiseInput("other") { bot = bot };
        // The second ear is added to the same net, so both ears hear the same noise in the same
        // frame.
        bot.nNet.AddNeuron(otherEar);
        // Bots make noises of pitches 0 to 6 only.
        ear.pitch = 7;
        otherEar.pitch = 8;
        new NoiseOutput("noise") { bot = bot, pitch = 7 }.Execute(1);
        Do("frames 1");
        Assert.True(ear.lastValue > 0);
        // A lastValue of -1 means the ear tuned to pitch 8 heard nothing from the pitch-7 noise.
        Assert.Equal(-1, otherEar.lastValue);
    }

    [Fact]
    public void NewEarsListenForVariedPitches()
    {
        int[] pitches = Enumerable.Range(0, 30).Select(i =>
        {
            CanHearNoiseInput ear = new CanHearNoiseInput("ear" + i);
            ear.PopulateRandom();
            return ear.pitch;
        }).ToArray();
        // Across 30 random ears at least two pitches must differ, and every pitch must lie in 0 to
        // 6.
        Assert.True(pitches.Distinct().Count() > 1);
        Assert.All(pitches, p => Assert.InRange(p, 0, 6));
    }

    [Fact]
    public void ABotSeesABoxAheadButNotItself()
    {
        BotController bot = RunningBot();
        CanSeeEntityInput eye = new CanSeeEntityInput("eye") { bot = bot };
        // Off the board, where no tile lies along the ray.
        MoveTo(bot.entity, -5, 4);
        // At a rotation of 180 the bot faces toward -x, so the box added at (-7,4) lies two units
        // along the eye's ray.
        bot.entity.rigidbody2D.rotation = 180;
        eye.Evaluate();
        // With nothing on the ray the eye reads 0, even though the ray starts inside the bot's own
        // body.
        Assert.Equal(0, eye.lastValue);
        Game.boardManager.AddEntity("WoodenBox", new Vector3(-7, 4));
        eye.Evaluate();
        Assert.Equal(1, eye.lastValue);
    }

    [Fact]
    public void NewTileSensesChooseAmongEveryTile()
    {
        string[] tiles = Game.prefabManager.tiles.Select(t => t.name).OrderBy(n => n).ToArray();
        // Draws 300 random senses and collects the distinct tileClass values they saved, sorted so
        // the set can be compared with the prefab list.
        string[] Chosen(System.Func<int, InputNeuron> make) => Enumerable.Range(0, 300).Select(i =>
        {
            InputNeuron sense = make(i);
            sense.PopulateRandom();
            return sense.ToData().Get("tileClass");
        }).Distinct().OrderBy(n => n).ToArray();
        Assert.Equal(tiles, Chosen(i => new CanSeeTileInput("eye" + i)));
        Assert.Equal(tiles, Chosen(i => new OnEnterTileInput("feet" + i)));
    }

    [Fact]
    public void AHalfHealthyBotsHealthInputIsZero()
    {
        BotController bot = RunningBot();
        HealthInput health = bot.nNet.neurons.Values.OfType<HealthInput>().Single();
        bot.entity.health = 50;
        health.Evaluate();
        // A health of 50 must make the input evaluate to exactly 0.
        Assert.Equal(0, health.lastValue);
    }

    [Fact]
    public void ShadowsFollowTheirEntities()
    {
        BotController bot = RunningBot();
        MoveTo(bot.entity, 2.5f, 1.5f);
        Do("frames 1");
        Transform board = Find("Board").transform;
        ShadowObject shadow = Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetComponent<ShadowObject>()).Single(s => s != null && s.entityObject == bot.entity);
        // The shadow must sit exactly 0.2 units below its entity after a single frame.
        Assert.Equal(bot.entity.transform.position - new Vector3(0, 0.2f), shadow.transform.position);
    }
}
