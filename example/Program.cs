/*
 * Runs the plugin's Awake by reflection, then calls the stubbed game methods it hooks and prints
 * the results: each card's tribes and icons, the starting totem head, tribe choices over several
 * seeds, and totem choices. Game state is static, so each step sets what the next call reads
 * before making that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using UnityEngine;
using VerminTribe;

// The seed comes from the first argument, else 0; int.Parse throws on input that is not a number.
int seed = args.Length > 0 ? int.Parse(args[0]) : 0;

// Awake is non-public, so reflection finds it and invokes it on a new instance before any game
// call below.
typeof(Plugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Plugin(), null);
Console.WriteLine($"Loaded {Plugin.PluginGuid}, options in BepInEx/config/{Plugin.PluginGuid}.cfg");

ScriptableObjectLoader<CardInfo>.AllData = new List<CardInfo>
{
    Card("Squirrel", Tribe.Squirrel), Card("Beaver"), Card("Warren"), Card("Porcupine"), Card("Wolf", Tribe.Canine), Card("Stoat")
};
LoadingScreenManager.LoadGameData();
// The three empty renderers are slots for UpdateTribeIcon; any still without a sprite are left out
// of the printout.
CardDisplayer3D displayer = new CardDisplayer3D { tribeIconRenderers = { new SpriteRenderer(), new SpriteRenderer(), new SpriteRenderer() } };
foreach (CardInfo card in ScriptableObjectLoader<CardInfo>.AllData)
{
    displayer.UpdateTribeIcon(card);
    IEnumerable<string> icons = displayer.tribeIconRenderers.Where(r => r.sprite != null).Select(r => r.sprite.name ?? Art(r.sprite.texture));
    Console.WriteLine($"{card.name}: tribes [{string.Join(", ", card.tribes)}], icons [{string.Join(", ", icons)}]");
}

// The stubbed InitializeStarterDeckAndItems adds a starting head only once this event is
// completed.
StoryEventsData.completedEvents.Add(StoryEvent.TutorialRunCompleted);
SaveManager.SaveFile.randomSeed = seed;
RunState.Run.InitializeStarterDeckAndItems();
Console.WriteLine($"Starting heads: [{string.Join(", ", RunState.Run.totemTops)}]");

RunState.CurrentMapRegion = new RegionData { dominantTribes = { Tribe.Bird, Tribe.Canine, Tribe.Insect } };
CardSingleChoicesSequencer sequencer = new CardSingleChoicesSequencer();
bool vermin = false;
// Runs at least three seeds, then keeps going until one offers Squirrel. The region holds no
// Squirrel, so the loop stops only once the plugin adds it.
for (int s = seed; s < seed + 3 || !vermin; s++)
{
    List<CardChoice> choices = new Part1CardChoiceGenerator().GenerateTribeChoices(s);
    vermin |= choices.Any(c => c.tribe == Tribe.Squirrel);
    Console.WriteLine($"Tribe choices, seed {s}: " + string.Join(", ", choices.Select(c => $"{c.tribe} ({Art(sequencer.GetCardbackTexture(c))})")));
}

ProgressionData.Data.learnedMechanics.Add(MechanicsConcept.Tutorial_Totems);
// Each ability is registered as Part1Modular and marked learned before the totem choices are
// drawn.
foreach ((Ability ability, int powerLevel) in new[] { (Ability.Sharp, 1), (Ability.Evolve, 2), (Ability.Flying, 3) })
{
    ScriptableObjectLoader<AbilityInfo>.AllData.Add(new AbilityInfo { ability = ability, powerLevel = powerLevel, metaCategories = { AbilityMetaCategory.Part1Modular } });
    ProgressionData.Data.learnedAbilities.Add(ability);
}
List<ItemData> totems = new BuildTotemSequencer().GenerateTotemChoices(new BuildTotemNodeData(), seed);
Console.WriteLine("Totem choices: " + string.Join(", ", totems.Select(x => x is TotemTopData top ? top.prerequisites.tribe + " head" : ((TotemBottomData)x).effectParams.ability + " base")));

static CardInfo Card(string name, params Tribe[] tribes) => new CardInfo { name = name, tribes = tribes.ToList() };

static string Art(Texture texture) => texture.name ?? $"embedded {texture.width}x{texture.height}";
