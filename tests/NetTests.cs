// The rules of the nets: saving and parsing, evaluation, mutation, breeding and speciation.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class NetTests : Play
{
    NNet NewNet()
    {
        NNet nNet = new NNet();
        // The starting net comes from Populate on a newly generated brain maker.
        CTBrainMaker.GenerateBrain().Populate(nNet);
        return nNet;
    }

    /// <summary>
    /// Nets are compared through their serialized JSON, so two nets count as equal when their saved
    /// data match.
    /// </summary>
    static string Json(NNet nNet) => JsonConvert.SerializeObject(nNet.GetSerializer());

    /// <summary>Leaves the brain settings one kind of mutation.</summary>
    static void Only(System.Action<BrainMakerConfigData> set)
    {
        // This is the shared static settings object, so the chances set here hold for every brain
        // maker and Mutate call that follows in the test.
        BrainMakerConfigData config = CTBrainMaker.STATIC_brainMakerConfigData;
        config.adjustNeuronDepWeightChance = config.addNewNeuronDepChance = config.setNewNeuronDepWeightChance = 0;
        config.addNewNeuronChance = config.adjustBiasNeuronChance = config.toggleNeuronDepEnabledChance = 0;
        set(config);
        // The odds are rebuilt only here, so the chance changes above take effect only after this
        // call.
        config.RefreshOdds();
    }

    /// <summary>Splits one of the net's links.</summary>
    static void AddHiddenNeuron(NNet nNet)
    {
        Only(c => c.addNewNeuronChance = 1);
        BrainMaker brainMaker = CTBrainMaker.GenerateBrain();
        // Mutation is retried up to 50 times and stops as soon as a hidden layer exists; the
        // callers then expect one to be there.
        for (int i = 0; i < 50 && nNet.hiddenNeuronLayers.Count == 0; i++)
        {
            brainMaker.Mutate(nNet);
        }
    }

    [Fact]
    public void ANetSurvivesItsDataWithItsNeuronTypesValuesAndLinks()
    {
        NNet nNet = NewNet();
        AddHiddenNeuron(nNet);

        NNet parsed = CTBrainMaker.GenerateBrain().ParseNNetData(JsonConvert.DeserializeObject<NNetData>(Json(nNet)));

        // A round trip through JSON and ParseNNetData should give identical data and the same
        // neuron classes in the same order.
        Assert.Equal(Json(nNet), Json(parsed));
        Assert.Equal(nNet.neurons.Values.Select(n => n.GetType()), parsed.neurons.Values.Select(n => n.GetType()));
        Assert.Single(parsed.hiddenNeuronLayers[0]);
        BaseNeuron linked = parsed.neurons.Values.First(n => n.dependencies.Count > 0);
        // A parsed link should point at the parsed net's own neuron object under that id, not at a
        // separate copy.
        Assert.Same(parsed.neurons[linked.dependencies[0].depNeuron.id], linked.dependencies[0].depNeuron);
    }

    [Fact]
    public void ATickEvaluatesInputsThenHiddenLayersInOrderThenOutputs()
    {
        RunNewRoom("Eval");
        Do("frames 2");
        BotController bot = Game.botManager.bots.Values.First();
        BiasInput bias = new BiasInput("bias") { weight = 2 };
        HiddenNeuron first = new HiddenNeuron("first") { layer = 0 };
        HiddenNeuron second = new HiddenNeuron("second") { layer = 1 };
        MoveOutput move = new MoveOutput("move") { speed = 2 };
        second.dependencies.Add(new NeuronDep(first, 1, 1));
        first.dependencies.Add(new NeuronDep(bias, 1, 2));
        move.dependencies.Add(new NeuronDep(second, 1, 3));
        NNet nNet = new NNet();
        // The neurons are added in reverse order, so a correct result shows the tick orders by
        // kind and layer rather than by insertion.
        foreach (BaseNeuron neuron in new BaseNeuron[] { move, second, first, bias })
        {
            nNet.AddNeuron(neuron);
        }
        bot.AttachBrain(nNet);

        bot.Tick();

        float sigmoid(float x) => 1 / (1 + Mathf.Exp(-x));
        // Trace: the bias weight 2 reaches first as sigmoid(2) ≈ 0.881. Second gives
        // sigmoid(0.881) ≈ 0.707, and move gives sigmoid(0.707) ≈ 0.670.
        Assert.Equal(sigmoid(2), first.lastValue, 5);
        Assert.Equal(sigmoid(sigmoid(2)), second.lastValue, 5);
        Assert.Equal(sigmoid(second.lastValue), move.lastValue, 5);
        // Speed 2 times (2 × 0.670 − 1) is about 0.679. The output's 0 to 1 value maps to −1 to 1
        // before scaling.
        Assert.Equal(2 * ((move.lastValue * 2) - 1), bot.entity.rigidbody2D.velocity.magnitude, 4);
    }

    [Fact]
    public void AMutationDrawnByTheOddsChangesTheNetAsNamed()
    {
        BrainMaker brainMaker = CTBrainMaker.GenerateBrain();
        NNet nNet = NewNet();
        AddHiddenNeuron(nNet);
        HiddenNeuron hidden = nNet.hiddenNeuronLayers[0].Values.Single();
        // Adding a neuron leaves exactly one link disabled. The hidden neuron takes that link's
        // source, and a new link out of the hidden neuron carries the old weight.
        NeuronDep split = nNet.GetNeuronDeps().Single(d => !d.enabled);
        Assert.Same(split.depNeuron, hidden.dependencies.Single().depNeuron);
        Assert.Contains(nNet.GetNeuronDeps(), d => d.depNeuron == hidden && d.weight == split.weight);

        Only(c => c.toggleNeuronDepEnabledChance = 1);
        int disabled = nNet.GetNeuronDeps().Count(d => !d.enabled);
        brainMaker.Mutate(nNet);
        // A toggle mutation should flip exactly one link, so the disabled count moves by one.
        Assert.Equal(1, System.Math.Abs(nNet.GetNeuronDeps().Count(d => !d.enabled) - disabled));

        Only(c => c.adjustBiasNeuronChance = 1);
        BiasInput bias = nNet.neurons.Values.OfType<BiasInput>().Single();
        List<float> weights = new List<float>();
        for (int i = 0; i < 10; i++)
        {
            brainMaker.Mutate(nNet);
            weights.Add(bias.weight);
        }
        // Every bias adjustment is expected to leave a whole number, and across ten draws at least
        // two values should differ.
        Assert.All(weights, w => Assert.Equal(System.Math.Round(w), w));
        Assert.True(weights.Distinct().Count() > 1);
    }

    [Fact]
    public void BreedingKeepsTheGenesEveryParentCarries()
    {
        RunNewRoom("Breed");
        Do("frames 2");
        BotController[] parents = Game.botManager.bots.Values.Take(2).ToArray();
        // Parent 1 starts as a copy of parent 0 and then gains a hidden neuron. Parent 0 is given
        // the higher score of 5.
        parents[1].nNet = CTBrainMaker.GenerateBrain().ParseNNetData(parents[0].nNet.GetSerializer());
        AddHiddenNeuron(parents[1].nNet);
        parents[0].botFitnessController.cumulativeScore = 5;

        BreedAction breedAction = new BreedAction();
        breedAction.AddParent(parents[0]);
        breedAction.AddParent(parents[1]);
        breedAction.Populate();
        NNet child = breedAction.GenerateNNet();

        HashSet<int> childGenes = new HashSet<int>(child.neurons.Values.Select(n => n.innovationNumber).Concat(child.GetNeuronDeps().Select(d => d.innovationNumber)));
        // Genes carried by both parents must all reach the child. Genes found only in parent 1,
        // the lower scorer, must not be included, so the child has no hidden layer.
        IEnumerable<BreedAction.GenomeHolder> shared = breedAction.innovationGenomes.Values.Where(g => g.parentIndexs.Count == 2);
        Assert.NotEmpty(shared);
        Assert.All(shared, g => Assert.Contains(g.innovationNumber, childGenes));
        Assert.Empty(child.hiddenNeuronLayers);
        Assert.DoesNotContain(breedAction.innovationGenomes.Values, g => g.parentIndexs.SequenceEqual(new[] { 1 }) && g.included);
    }

    [Fact]
    public void ANetJoinsASpeciesUnlessItDiffersByMoreThanTheLimit()
    {
        BotController first = new BotController("first");
        first.AttachBrain(NewNet());
        BotController near = new BotController("near");
        near.AttachBrain(CTBrainMaker.GenerateBrain().ParseNNetData(first.nNet.GetSerializer()));
        // A copy of a net is expected to join the original's species.
        Assert.Same(first.speciesObject, near.speciesObject);

        BotController far = new BotController("far");
        far.AttachBrain(NewNet());
        // A second fresh net is expected to differ enough to start its own species.
        Assert.NotSame(first.speciesObject, far.speciesObject);

        // With the allowed difference raised to 1000, a new net joins an existing species, so the
        // count stays at 2.
        CTBrainMaker.STATIC_brainMakerConfigData.NEATMaxGenomeDiffBeforeNewSpecies = 1000;
        new BotController("joined").AttachBrain(NewNet());
        Assert.Equal(2, Game.speciesManager.species.Count);
    }
}
