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
        public static Vector2 pivot = new Vector2(Xposition, Yposition);

        public static Sprite LoadSpriteFromResource(byte[] imgBytes)
        {
            Texture2D texture = new Texture2D(2, 2);

            ImageConversion.LoadImage(texture, imgBytes);
            texture.filterMode = FilterMode.Point;

            return Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), pivot, pixelsPerUnit);
        }

        [HarmonyPatch(typeof(CardDisplayer3D), "UpdateTribeIcon")]
        public class CardDisplayer3D_UpdateTribeIcon_Patch
        {
            [HarmonyPrefix]
            public static bool Prefix(CardDisplayer3D __instance, CardInfo info)
            {
                foreach (SpriteRenderer spriteRenderer in __instance.tribeIconRenderers)
                {
                    spriteRenderer.sprite = null;
                }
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
                                    spriteRenderer.sprite = ResourceBank.Get<Sprite>("Art/Cards/TribeIcons/tribeicon_" + tribe.ToString().ToLowerInvariant());
                                }
                                break;
                            }
                        }
                    }
                }

                return false;
            }

        }

        [HarmonyPatch(typeof(RunState), "InitializeStarterDeckAndItems")]
        public class RunState_InitializeStarterDeckAndItems_Patch
        {
            [HarmonyPostfix]
            public static void Postfix(ref RunState __instance)
            {
                if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunCompleted) && Plugin.configRandomStarterTribe.Value == true)
                {
                    __instance.totemTops.Remove(Tribe.Squirrel);
                    Tribe item = (Tribe)SeededRandom.Range(1, 6, SaveManager.SaveFile.GetCurrentRandomSeed());
                    __instance.totemTops.Add(item);

                    if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunBountyHunterIntroduction) )
                    {
                        __instance.totemTops.Remove(Tribe.Insect); //so you cant get 3 starting tributes
                    }
                }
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
                List<Tribe> list = new List<Tribe>
                {
                    Tribe.Bird,
                    Tribe.Canine,
                    Tribe.Hooved,
                    Tribe.Insect,
                    Tribe.Reptile
                };

                if (StoryEventsData.EventCompleted(StoryEvent.TutorialRunCompleted) || Plugin.configSquirrelInKCM.Value == true)
                {
                    list.Add(Tribe.Squirrel);
                }

                foreach (Tribe tribe in RunState.Run.totemTops)
                {
                    list.Remove(tribe);
                }
                List<Ability> list2 = new List<Ability>(ProgressionData.Data.learnedAbilities);
                list2.RemoveAll(delegate (Ability x)
                {
                    return RunState.Run.totemBottoms.Contains(x) || !AbilitiesUtil.GetInfo(x).metaCategories.Contains(AbilityMetaCategory.Part1Modular);
                });
                int num = 0;
                if (!ProgressionData.LearnedMechanic(MechanicsConcept.Tutorial_Totems))
                {
                    if (RunState.Run.totemBottoms.Count > 0)
                    {
                        num = 3;
                    }
                }
                else
                {
                    num = SeededRandom.Range(1, 3, randomSeed++);
                    if (RunState.Run.totemTops.Count == 0)
                    {
                        num = 2;
                    }
                    else if (RunState.Run.totemBottoms.Count == 0)
                    {
                        num = 1;
                    }
                }
                num = Mathf.Min(num, list.Count);
                int num2 = Mathf.Min(3 - num, list2.Count);
                List<ItemData> list3 = new List<ItemData>();
                for (int i = 0; i < num; i++)
                {
                    TotemTopData totemTopData = new TotemTopData();
                    totemTopData.prerequisites = new TotemTopData.TriggerCardPrerequisites();
                    totemTopData.prerequisites.tribe = list[SeededRandom.Range(0, list.Count, randomSeed++)];
                    list.Remove(totemTopData.prerequisites.tribe);
                    list3.Add(totemTopData);
                }
                List<ItemData> list4 = new List<ItemData>();
                while (list4.Count < num2)
                {
                    TotemBottomData totemBottomData = new TotemBottomData();
                    totemBottomData.effect = TotemEffect.CardGainAbility;
                    totemBottomData.effectParams = new TotemBottomData.EffectParameters();
                    if (list2.Count == 0)
                    {
                        totemBottomData.effectParams.ability = Ability.PreventAttack;
                    }
                    else
                    {
                        int powerLevelRoll = SeededRandom.Range(0, 7, randomSeed++);
                        List<Ability> list5 = list2.FindAll(delegate (Ability x)
                        {
                            return AbilitiesUtil.GetInfo(x).powerLevel <= powerLevelRoll;
                        });
                        if (list5.Count > 0)
                        {
                            totemBottomData.effectParams.ability = list5[SeededRandom.Range(0, list5.Count, randomSeed++)];
                            list2.Remove(totemBottomData.effectParams.ability);
                            list4.Add(totemBottomData);
                        }
                    }
                }
                __result = TotemsUtil.AlternateTopsAndBottoms(list3, list4);
                return false;
            }
        }

    }
}
