/*
 * xUnit checks of the plugin's hooks on the stubbed game: listed cards gaining and losing
 * Squirrel, an embedded Squirrel tribe icon and card back, Squirrel among tribe choices on a roll
 * of one, a drawn or absent starting head, and a Squirrel totem head once it is unlocked. Game
 * state and config entries are static and shared, so each test first sets whatever it reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace VerminTribe.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// A static constructor runs once, before the class is first used, so Awake runs once for
        /// all tests rather than once per test.
        /// </summary>
        static PluginTests()
        {
            typeof(Plugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Plugin(), null);
        }

        private static CardInfo Card(string name, params Tribe[] tribes)
        {
            return new CardInfo { name = name, tribes = tribes.ToList() };
        }

        /// <summary>
        /// Finds the first seed from 0 to 999 whose roll passes wanted, so a test can force a roll
        /// without a fixed seed; First throws if no seed passes. With the stub's hash, seed 0
        /// hashes to 0, so Range(1, 6, 0) is 1 and a wanted roll of 1 gives seed 0.
        /// </summary>
        private static int SeedRolling(int min, int max, System.Func<int, bool> wanted)
        {
            return Enumerable.Range(0, 1000).First(s => wanted(SeededRandom.Range(min, max, s)));
        }

        private static List<string> Describe(List<ItemData> items)
        {
            return items.Select(x => x is TotemTopData top ? top.prerequisites.tribe.ToString() : ((TotemBottomData)x).effectParams.ability.ToString()).ToList();
        }

        [Fact]
        public void LoadGameDataMakesListedRodentsVermin()
        {
            Plugin.configSquirrelsAreVermin.Value = true;
            CardInfo squirrel = Card("Squirrel", Tribe.Squirrel), beaver = Card("Beaver"), wolf = Card("Wolf", Tribe.Canine);
            ScriptableObjectLoader<CardInfo>.AllData = new List<CardInfo> { squirrel, beaver, wolf };
            LoadingScreenManager.LoadGameData();
            Assert.Equal(new[] { Tribe.Squirrel }, squirrel.tribes);
            Assert.Equal(new[] { Tribe.Squirrel }, beaver.tribes);
            Assert.Equal(new[] { Tribe.Canine }, wolf.tribes);

            // Switching the option off and loading again must strip Squirrel even from the
            // Squirrel card.
            Plugin.configSquirrelsAreVermin.Value = false;
            LoadingScreenManager.LoadGameData();
            Assert.Empty(squirrel.tribes);
        }

        [Fact]
        public void TribeIconOfVerminIsEmbedded()
        {
            // The third slot starts with a sprite, so the test also checks that an unused slot is
            // cleared.
            CardDisplayer3D displayer = new CardDisplayer3D { tribeIconRenderers = { new SpriteRenderer(), new SpriteRenderer(), new SpriteRenderer { sprite = new Sprite() } } };
            // Squirrel is listed after Canine, yet its embedded 49 by 49 icon must take slot 0,
            // which pushes Canine to slot 1.
            displayer.UpdateTribeIcon(Card("Beaver", Tribe.Canine, Tribe.Squirrel));
            Texture2D icon = displayer.tribeIconRenderers[0].sprite.texture;
            Assert.Equal((49, 49, FilterMode.Point), (icon.width, icon.height, icon.filterMode));
            Assert.Equal("Art/Cards/TribeIcons/tribeicon_canine", displayer.tribeIconRenderers[1].sprite.name);
            Assert.Null(displayer.tribeIconRenderers[2].sprite);
        }

        [Fact]
        public void TribeChoicesOfferVerminOnARollOfOne()
        {
            Tribe[] region = { Tribe.Bird, Tribe.Canine, Tribe.Insect };
            RunState.CurrentMapRegion = new RegionData { dominantTribes = region.ToList() };
            Part1CardChoiceGenerator generator = new Part1CardChoiceGenerator();
            // A roll of 1 must give three choices: Squirrel and two of the region's three tribes.
            List<Tribe> choices = generator.GenerateTribeChoices(SeedRolling(1, 6, x => x == 1)).Select(c => c.tribe).ToList();
            Assert.Equal(3, choices.Count);
            Assert.Contains(Tribe.Squirrel, choices);
            Assert.Equal(2, choices.Intersect(region).Count());

            Assert.Equal(region, generator.GenerateTribeChoices(SeedRolling(1, 6, x => x != 1)).Select(c => c.tribe));
        }

        [Fact]
        public void VerminChoiceHasEmbeddedCardBack()
        {
            CardSingleChoicesSequencer sequencer = new CardSingleChoicesSequencer();
            Texture back = sequencer.GetCardbackTexture(new CardChoice { tribe = Tribe.Squirrel });
            Assert.Equal((125, 190, FilterMode.Point), (back.width, back.height, back.filterMode));
            Assert.Equal("Art/Cards/RewardBacks/card_rewardback_bird", sequencer.GetCardbackTexture(new CardChoice { tribe = Tribe.Bird }).name);
        }

        [Fact]
        public void StartingHeadIsDrawnOrNone()
        {
            // A fresh set drops events added by other tests; with the tutorial done, the stub
            // alone would make Squirrel the head.
            StoryEventsData.completedEvents = new HashSet<StoryEvent> { StoryEvent.TutorialRunCompleted };
            Plugin.configRandomStarterTribe.Value = true;
            Plugin.configNostartingHead.Value = false;
            RunState run = new RunState();
            // A roll other than 1 makes the drawn head differ from the stub's Squirrel head. With
            // the stub's hash, seed 0 rolls 1 and is skipped, and seed 1 gives 1 + (40503 % 5) =
            // 4, so the expected head is (Tribe)4, Hooved.
            SaveManager.SaveFile.randomSeed = SeedRolling(1, 6, x => x != 1);
            run.InitializeStarterDeckAndItems();
            Assert.Equal(new[] { (Tribe)SeededRandom.Range(1, 6, SaveManager.SaveFile.randomSeed) }, run.totemTops);

            StoryEventsData.completedEvents.Add(StoryEvent.TutorialRunBountyHunterIntroduction);
            // Once the bounty hunter introduction is done, a roll that lands on Insect must give
            // no head at all.
            SaveManager.SaveFile.randomSeed = SeedRolling(1, 6, x => x == (int)Tribe.Insect);
            run.InitializeStarterDeckAndItems();
            Assert.Empty(run.totemTops);

            Plugin.configNostartingHead.Value = true;
            SaveManager.SaveFile.randomSeed = SeedRolling(1, 6, x => x != (int)Tribe.Insect);
            run.InitializeStarterDeckAndItems();
            Assert.Empty(run.totemTops);
        }

        [Fact]
        public void TotemChoicesOfferVerminHeadOnceUnlocked()
        {
            // Evolve is only Part1Rulebook, so although it is learned it must never be offered.
            ScriptableObjectLoader<AbilityInfo>.AllData = new List<AbilityInfo>
            {
                new AbilityInfo { ability = Ability.Sharp, metaCategories = { AbilityMetaCategory.Part1Modular } },
                new AbilityInfo { ability = Ability.Flying, metaCategories = { AbilityMetaCategory.Part1Modular } },
                new AbilityInfo { ability = Ability.Evolve, metaCategories = { AbilityMetaCategory.Part1Rulebook } }
            };
            ProgressionData.Data = new ProgressionData { learnedAbilities = { Ability.Sharp, Ability.Flying, Ability.Evolve } };
            // The run already holds every non-Squirrel head and the Sharp base, which leaves
            // Flying as the one base to offer.
            RunState.Run = new RunState { totemTops = { Tribe.Bird, Tribe.Canine, Tribe.Hooved, Tribe.Insect, Tribe.Reptile }, totemBottoms = { Ability.Sharp } };
            StoryEventsData.completedEvents = new HashSet<StoryEvent>();
            Plugin.configSquirrelInKCM.Value = false;
            BuildTotemSequencer sequencer = new BuildTotemSequencer();
            Assert.Equal(new[] { "Flying" }, Describe(sequencer.GenerateTotemChoices(new BuildTotemNodeData(), 0)));

            Plugin.configSquirrelInKCM.Value = true;
            Assert.Equal(new[] { "Squirrel", "Flying" }, Describe(sequencer.GenerateTotemChoices(new BuildTotemNodeData(), 0)));

            Plugin.configSquirrelInKCM.Value = false;
            // A completed tutorial must unlock the Squirrel head just as the option does.
            StoryEventsData.completedEvents.Add(StoryEvent.TutorialRunCompleted);
            Assert.Equal(new[] { "Squirrel", "Flying" }, Describe(sequencer.GenerateTotemChoices(new BuildTotemNodeData(), 0)));
        }
    }
}
