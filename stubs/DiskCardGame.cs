// Stand-in for Inscryption's game code (DiskCardGame): the types and methods that the plugin patches or reads, with plain behaviour and state that a host can set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DiskCardGame
{
    public enum Tribe
    {
        None,
        Squirrel,
        Bird,
        Canine,
        Hooved,
        Insect,
        Reptile
    }

    public enum Ability
    {
        None,
        PreventAttack,
        Sharp,
        Flying,
        Evolve
    }

    public enum AbilityMetaCategory
    {
        Part1Rulebook,
        Part1Modular
    }

    public enum MechanicsConcept
    {
        Tutorial_Totems
    }

    public enum StoryEvent
    {
        TutorialRunCompleted,
        TutorialRunBountyHunterIntroduction
    }

    public enum TotemEffect
    {
        CardGainAbility
    }

    public class CardInfo : ScriptableObject
    {
        public List<Tribe> tribes = new List<Tribe>();

        public bool IsOfTribe(Tribe tribe)
        {
            return tribes.Contains(tribe);
        }
    }

    public class AbilityInfo : ScriptableObject
    {
        public Ability ability;
        public int powerLevel;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
    }

    public static class AbilitiesUtil
    {
        public static AbilityInfo GetInfo(Ability ability)
        {
            return ScriptableObjectLoader<AbilityInfo>.AllData.Find(x => x.ability == ability);
        }
    }

    public static class ScriptableObjectLoader<T> where T : ScriptableObject
    {
        public static List<T> AllData = new List<T>();
    }

    public static class LoadingScreenManager
    {
        /// <summary>
        /// The body is empty here, while the game's method loads its data, so only what hooks add
        /// runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadGameData()
        {
        }
    }

    public static class ResourceBank
    {
        /// <summary>
        /// Gives a new object named by the path and loads nothing, unlike the game, which loads the
        /// asset from its resources.
        /// </summary>
        public static T Get<T>(string path) where T : UnityEngine.Object, new()
        {
            return new T { name = path };
        }
    }

    public static class SeededRandom
    {
        public static int Range(int min, int max, int seed)
        {
            uint hash = unchecked((uint)seed * 2654435761u);
            return min + (int)((hash >> 16) % (uint)(max - min));
        }
    }

    public static class CustomList
    {
        private static readonly System.Random random = new System.Random();

        public static List<T> Randomize<T>(List<T> list)
        {
            return list.OrderBy(x => random.Next()).ToList();
        }
    }

    public class CardChoice
    {
        public Tribe tribe;
    }

    public class Part1CardChoiceGenerator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<CardChoice> GenerateTribeChoices(int randomSeed)
        {
            return RunState.CurrentMapRegion.dominantTribes.Select(x => new CardChoice { tribe = x }).ToList();
        }
    }

    public class CardSingleChoicesSequencer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Texture GetCardbackTexture(CardChoice choice)
        {
            return ResourceBank.Get<Texture>("Art/Cards/RewardBacks/card_rewardback_" + choice.tribe.ToString().ToLowerInvariant());
        }
    }

    public class CardDisplayer3D
    {
        public List<SpriteRenderer> tribeIconRenderers = new List<SpriteRenderer>();

        /// <summary>
        /// The body is empty here; the game's method fills the icon renderers from the card's
        /// tribes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTribeIcon(CardInfo info)
        {
        }
    }

    public class RegionData
    {
        public List<Tribe> dominantTribes = new List<Tribe>();
    }

    public class RunState
    {
        public static RunState Run = new RunState();
        public static RegionData CurrentMapRegion = new RegionData();
        public List<Tribe> totemTops = new List<Tribe>();
        public List<Ability> totemBottoms = new List<Ability>();

        /// <summary>
        /// Only sets the totem lists here, with Squirrel as head after the tutorial; the game's
        /// method also builds the starter deck and items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeStarterDeckAndItems()
        {
            totemTops.Clear();
            totemBottoms.Clear();
            if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunCompleted))
            {
                totemTops.Add(Tribe.Squirrel);
            }
        }
    }

    public static class StoryEventsData
    {
        public static HashSet<StoryEvent> completedEvents = new HashSet<StoryEvent>();

        public static bool EventCompleted(StoryEvent storyEvent)
        {
            return completedEvents.Contains(storyEvent);
        }
    }

    public class ProgressionData
    {
        public static ProgressionData Data = new ProgressionData();
        public List<Ability> learnedAbilities = new List<Ability>();
        public List<MechanicsConcept> learnedMechanics = new List<MechanicsConcept>();

        public static bool LearnedMechanic(MechanicsConcept mechanic)
        {
            return Data.learnedMechanics.Contains(mechanic);
        }
    }

    public class SaveFile
    {
        public int randomSeed;

        public int GetCurrentRandomSeed()
        {
            return randomSeed;
        }
    }

    public static class SaveManager
    {
        public static SaveFile SaveFile = new SaveFile();
    }

    public class ItemData
    {
    }

    public class TotemTopData : ItemData
    {
        public TriggerCardPrerequisites prerequisites;

        public class TriggerCardPrerequisites
        {
            public Tribe tribe;
        }
    }

    public class TotemBottomData : ItemData
    {
        public TotemEffect effect;
        public EffectParameters effectParams;

        public class EffectParameters
        {
            public Ability ability;
        }
    }

    public class BuildTotemNodeData
    {
    }

    public class BuildTotemSequencer
    {
        /// <summary>
        /// Returns an empty list and ignores both arguments; the game's method builds the totem
        /// heads and bases to choose from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ItemData> GenerateTotemChoices(BuildTotemNodeData nodeData, int randomSeed)
        {
            return new List<ItemData>();
        }
    }

    public static class TotemsUtil
    {
        public static List<ItemData> AlternateTopsAndBottoms(List<ItemData> tops, List<ItemData> bottoms)
        {
            List<ItemData> list = new List<ItemData>();
            for (int i = 0; i < Math.Max(tops.Count, bottoms.Count); i++)
            {
                if (i < tops.Count)
                {
                    list.Add(tops[i]);
                }
                if (i < bottoms.Count)
                {
                    list.Add(bottoms[i]);
                }
            }
            return list;
        }
    }
}
