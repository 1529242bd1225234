/*
 * Makes Tribe.Squirrel act as a full tribe in three places: how icons are drawn, which totem head
 * a run starts with, and which totem pieces are offered. The icon prefix replaces the game's
 * drawing entirely. It loads the Squirrel icon from embedded bytes through LoadSpriteFromResource
 * and takes the other icons from the game's resource bank. The starter postfix edits
 * RunState.totemTops after the game has filled them. The totem prefix later reads those same
 * totemTops and totemBottoms, so its pool leaves out pieces the run already owns. Config entries
 * from Plugin steer both run-level patches.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;
using VerminTribe.Resources;

namespace VerminTribe.Patchers
{
    class RodentTribeHeadPatches
    {
        public static float Yposition = 0.5f;
        public static float Xposition = 0.5f;
        public static float pixelsPerUnit = 100.0f;
        /// <summary>
        /// Set once at static initialization from Xposition and Yposition, which together give the
        /// sprite centre; assigning those two fields later does not change pivot.
        /// </summary>
        public static Vector2 pivot = new Vector2(Xposition, Yposition);

        public static Sprite LoadSpriteFromResource(byte[] imgBytes)
        {
            Texture2D texture = new Texture2D(2, 2);

            ImageConversion.LoadImage(texture, imgBytes);
            texture.filterMode = FilterMode.Point;

            // The rect covers the whole decoded image; at 100 pixels per unit, a 100-pixel-wide
            // icon is one world unit wide.
            return Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), pivot, pixelsPerUnit);
        }

        [HarmonyPatch(typeof(CardDisplayer3D), "UpdateTribeIcon")]
        public class CardDisplayer3D_UpdateTribeIcon_Patch
        {
            [HarmonyPrefix]
            public static bool Prefix(CardDisplayer3D __instance, CardInfo info)
            {
                // Every renderer is emptied first, so that a null sprite marks a free slot for the
                // loop below.
                foreach (SpriteRenderer spriteRenderer in __instance.tribeIconRenderers)
                {
                    spriteRenderer.sprite = null;
                }
                // Tribe values 0 through 6 are tested in order, and each one the card has goes
                // into the first still-empty renderer. Icons therefore fill slots in enum order,
                // and tribes beyond the number of renderers are not shown.
                for (int i = 0; i < 7; i++)
                {
                    if (info.IsOfTribe((Tribe)i))
                    {
                        foreach (SpriteRenderer spriteRenderer in __instance.tribeIconRenderers)
                        {
                            if (spriteRenderer.sprite == null)
                            {
                                Tribe tribe = (Tribe)i;
                                if (tribe == Tribe.Squirrel)
                                {
                                    spriteRenderer.sprite = LoadSpriteFromResource(Artwork.tribeicon_squirrel);
                                }
                                else
                                {
                                    // The path is built from the lowercased enum name; for
                                    // Tribe.Bird it is Art/Cards/TribeIcons/tribeicon_bird.
                                    spriteRenderer.sprite = ResourceBank.Get<Sprite>("Art/Cards/TribeIcons/tribeicon_" + tribe.ToString().ToLowerInvariant());
                                }
                                break;
                            }
                        }
                    }
                }

                // Returning false skips the original UpdateTribeIcon, so this loop does all of the
                // icon drawing.
                return false;
            }

        }

        [HarmonyPatch(typeof(RunState), "InitializeStarterDeckAndItems")]
        public class RunState_InitializeStarterDeckAndItems_Patch
        {
            [HarmonyPostfix]
            public static void Postfix(ref RunState __instance)
            {
                // The tutorial-run event and the config entry must both hold before the Squirrel
                // head is swapped for a seeded random tribe.
                if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunCompleted) && Plugin.configRandomStarterTribe.Value == true)
                {
                    __instance.totemTops.Remove(Tribe.Squirrel);
                    // The seed comes from the save file, so the same run seed gives the same head;
                    // the rolled integer is cast straight to Tribe.
                    Tribe item = (Tribe)SeededRandom.Range(1, 6, SaveManager.SaveFile.GetCurrentRandomSeed());
                    __instance.totemTops.Add(item);

                    // If the roll itself produced Tribe.Insect, this removal takes it away again
                    // and the run gets no random head.
                    if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunBountyHunterIntroduction) )
                    {
                        __instance.totemTops.Remove(Tribe.Insect); //so you cant get 3 starting tributes
                    }
                }
                // This check runs last, so when it is set it clears totemTops whatever the block
                // above did.
                if (Plugin.configNostartingHead.Value == true)
                {
                    __instance.totemTops.Clear();
                }
            }
        }

        [HarmonyPatch(typeof(BuildTotemSequencer), "GenerateTotemChoices")]
        public class BuildTotemSequencer_GenerateTotemChoices_Patch
        {
            [HarmonyPrefix]
            public static bool Prefix(BuildTotemNodeData nodeData, int randomSeed, ref List<ItemData> __result)
            {
                // This is the pool of heads the offer can draw from; Squirrel joins it only after
                // the tutorial run or with the config entry on.
                List<Tribe> tribes = new List<Tribe>
                {
                    Tribe.Bird,
                    Tribe.Canine,
                    Tribe.Hooved,
                    Tribe.Insect,
                    Tribe.Reptile
                };

                if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunCompleted) || Plugin.configSquirrelInKCM.Value == true)
                {
                    tribes.Add(Tribe.Squirrel);
                }

                // Heads the run already owns are taken out, so they are never offered again.
                foreach (Tribe tribe in RunState.Run.totemTops)
                {
                    tribes.Remove(tribe);
                }
                List<Ability> abilities = new List<Ability>(ProgressionData.Data.learnedAbilities);
                // The ability pool keeps learned abilities that are tagged Part1Modular and are
                // not already on one of the run's bottoms.
                abilities.RemoveAll(delegate (Ability x)
                {
                    return RunState.Run.totemBottoms.Contains(x) || !AbilitiesUtil.GetInfo(x).metaCategories.Contains(AbilityMetaCategory.Part1Modular);
                });
                int topCount = 0;
                // Before the totem tutorial, three heads are offered only once the run has a
                // bottom, otherwise none. After it, the seeded count is overridden to 2 when no
                // head is owned, and to 1 when heads are owned but no bottom.
                if (!ProgressionData.LearnedMechanic(MechanicsConcept.Tutorial_Totems))
                {
                    if (RunState.Run.totemBottoms.Count > 0)
                    {
                        topCount = 3;
                    }
                }
                else
                {
                    topCount = SeededRandom.Range(1, 3, randomSeed++);
                    if (RunState.Run.totemTops.Count == 0)
                    {
                        topCount = 2;
                    }
                    else if (RunState.Run.totemBottoms.Count == 0)
                    {
                        topCount = 1;
                    }
                }
                // Both counts are clamped by their pool sizes, and bottoms take what remains of
                // three. For example, with no owned heads and five abilities, topCount is 2 and
                // bottomCount is 1.
                topCount = Mathf.Min(topCount, tribes.Count);
                int bottomCount = Mathf.Min(3 - topCount, abilities.Count);
                List<ItemData> tops = new List<ItemData>();
                for (int i = 0; i < topCount; i++)
                {
                    TotemTopData totemTopData = new TotemTopData();
                    totemTopData.prerequisites = new TotemTopData.TriggerCardPrerequisites();
                    // Each drawn head is removed from the pool, so no tribe appears twice in one
                    // offer.
                    totemTopData.prerequisites.tribe = tribes[SeededRandom.Range(0, tribes.Count, randomSeed++)];
                    tribes.Remove(totemTopData.prerequisites.tribe);
                    tops.Add(totemTopData);
                }
                List<ItemData> bottoms = new List<ItemData>();
                while (bottoms.Count < bottomCount)
                {
                    TotemBottomData totemBottomData = new TotemBottomData();
                    totemBottomData.effect = TotemEffect.CardGainAbility;
                    totemBottomData.effectParams = new TotemBottomData.EffectParameters();
                    if (abilities.Count == 0)
                    {
                        totemBottomData.effectParams.ability = Ability.PreventAttack;
                    }
                    else
                    {
                        // An ability is picked only if some remaining one has a powerLevel no
                        // higher than this roll; otherwise the while loop tries again with a fresh
                        // roll, because randomSeed has moved on.
                        int powerLevelRoll = SeededRandom.Range(0, 7, randomSeed++);
                        List<Ability> candidates = abilities.FindAll(delegate (Ability x)
                        {
                            return AbilitiesUtil.GetInfo(x).powerLevel <= powerLevelRoll;
                        });
                        if (candidates.Count > 0)
                        {
                            totemBottomData.effectParams.ability = candidates[SeededRandom.Range(0, candidates.Count, randomSeed++)];
                            abilities.Remove(totemBottomData.effectParams.ability);
                            bottoms.Add(totemBottomData);
                        }
                    }
                }
                // Returning false skips the original generator, so this combined list is the
                // entire offer.
                __result = TotemsUtil.AlternateTopsAndBottoms(tops, bottoms);
                return false;
            }
        }

    }
}
