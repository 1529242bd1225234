/*
 * Edits tribe lists on the game's card data once loading has finished. The changes are made in
 * place on the shared CardInfo objects, so every later use of those cards sees them. Each listed
 * card gains Tribe.Squirrel on top of the tribes it already has. The Squirrel card either keeps
 * its tribes or loses all of them, depending on a config entry read from Plugin. A card whose name
 * matches no case is left untouched, so a listed name that is never loaded simply never matches.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;

namespace VerminTribe.Patchers
{
    /// <summary>
    /// Only a holder for the nested Harmony patch class; it keeps no state of its own.
    /// </summary>
    class RodentTribeCardTweaks
    {
        /// <summary>
        /// The attribute makes Harmony apply this nested class to LoadingScreenManager.LoadGameData
        /// when Plugin.Awake calls PatchAll.
        /// </summary>
        [HarmonyPatch(typeof(LoadingScreenManager), "LoadGameData")]
        public class LoadingScreenManager_LoadGameData
        {
            /// <summary>
            /// Because it is named Postfix, Harmony runs it after LoadGameData returns, when
            /// ScriptableObjectLoader&lt;CardInfo&gt;.AllData already holds the loaded cards.
            /// </summary>
            public static void Postfix()
            {
                // CardInfo is a class, so the list holds references, and editing cardInfo below
                // changes the very objects the game uses.
                List<CardInfo> allData = ScriptableObjectLoader<CardInfo>.AllData;
                for (int i = 0; i < allData.Count; i++)
                {
                    CardInfo cardInfo = allData[i];
                    // Matching is on the exact, case-sensitive name string of the CardInfo.
                    switch (cardInfo.name)
                    {
                        //base game edits
                        case "Squirrel":
                            // With the config off, Clear removes every tribe from the Squirrel
                            // card, not only Tribe.Squirrel, so the card ends up with none; with
                            // it on, the card keeps the tribes it loaded with.
                            if (Plugin.configSquirrelsAreVermin.Value == false)
                            {
                                cardInfo.tribes.Clear();
                            }
                            break;
                        case "Beaver":
                            {
                                // List.Add appends without checking for an entry already present;
                                // every later case performs this same append on its own card.
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "Warren":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "RatKing":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "FieldMouse":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        //ininscryption stuff
                        case "Porcupine":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "Mole":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "MoleMan":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "Rabbit":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "PackRat":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "Void_Rabbit":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "othermod_lemming":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "eri_RatSkeleton":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "eri_Hedgehog":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "lifecost_dice_mouse":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "lifecost_horn_cottentail":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "IGCC_rabbit_mum":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }
                        case "IGCC_unskinned_porcupine":
                            {
                                cardInfo.tribes.Add(Tribe.Squirrel);
                                break;
                            }

                    }
                }
            }
        }
    }
}
