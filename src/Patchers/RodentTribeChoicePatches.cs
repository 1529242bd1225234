/*
 * Occasionally puts Tribe.Squirrel into the act one tribe card choice and supplies card-back art
 * for it. The choice postfix replaces the generated list on some seeds. When a Squirrel choice is
 * shown, the card-back postfix swaps in a texture that LoadTextureFromResource decodes from
 * embedded bytes.
 */
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using VerminTribe.Resources;

namespace VerminTribe.Patchers
{
    internal class RodentTribeChoicePatches
    {
        public static Texture LoadTextureFromResource(byte[] imgBytes)
        {
            // The 2x2 size is only a placeholder, because LoadImage resizes the texture to the
            // decoded image; Point filtering keeps the pixels sharp instead of blurred.
            Texture2D texture = new Texture2D(2, 2);

            ImageConversion.LoadImage(texture, imgBytes);
            texture.filterMode = FilterMode.Point;

            return texture;
        }

        [HarmonyPatch(typeof(Part1CardChoiceGenerator), "GenerateTribeChoices")]
        public class Part1CardChoiceGenerator_GenerateTribeChoices
        {
            [HarmonyPostfix]
            public static void Postfix(ref List<CardChoice> __result, int randomSeed)
            {
                // The original result is replaced only when this seeded roll is 1; any other roll
                // leaves the game's choices as they were.
                int roll = SeededRandom.Range(1, 6, randomSeed);
                if (roll == 1)
                {
                    List<Tribe> tribes = new List<Tribe>(RunState.CurrentMapRegion.dominantTribes);
                    while (tribes.Count > 2)
                    {
                        // Random entries are dropped until two dominant tribes remain, with the
                        // seed advanced each time; Squirrel then becomes the third option.
                        tribes.RemoveAt(SeededRandom.Range(0, tribes.Count, randomSeed++));
                    }
                    tribes.Add(Tribe.Squirrel);
                    List<CardChoice> choices = new List<CardChoice>();
                    foreach (Tribe tribe in CustomList.Randomize<Tribe>(tribes))
                    {
                        choices.Add(new CardChoice
                        {
                            tribe = tribe
                        });
                    }
                    __result = choices;
                }
            }
        }
        [HarmonyPatch(typeof(CardSingleChoicesSequencer), "GetCardbackTexture")]
        public class CardSingleChoicesSequencer_GetCardbackTexture
        {
            [HarmonyPostfix]
            public static void Postfix(ref Texture __result, CardChoice choice)
            {
                // A new texture is decoded on every call for a Squirrel choice; other tribes keep
                // the texture the game returned.
                if (choice.tribe == Tribe.Squirrel)
                {
                    __result = LoadTextureFromResource(Artwork.tribeicon_squirrel_reward);
                }
            }
        }
    }
}
