/*
 * Harmony prefix on HealthHandler.TakeDamage. For a living, non-invulnerable unit past its first
 * moments, it passes positive finite damage to the CustomPatch hook, then grants a short immunity
 * window one frame later. The private data and isInvulnerable fields are read through reflection
 * on each hit. Because the prefix returns void, the original TakeDamage always runs afterwards,
 * using whatever damage CustomPatch left in the ref parameter.
 */
using HarmonyLib;
using Landfall.TABS;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace RunicSpellsHarmonyPatch
{
    [HarmonyPatch(typeof(HealthHandler), nameof(HealthHandler.TakeDamage))]
    public class TakeDamagePatch
    {
        /// <summary>
        /// Static switch; when it is false the prefix exits before any reflection.
        /// </summary>
        public static bool enablePatch;
        public static float immuneDuration;

        static TakeDamagePatch()
        {
            enablePatch = true;
            immuneDuration = 0.01f;
        }

        static void Prefix(HealthHandler __instance, ref float damage, Unit damager, DamageType damageType)
        {
            if(float.IsNaN(damage) || float.IsInfinity(damage) || damage <= 0 || !enablePatch) return;

            FieldInfo fieldInfoData = typeof(HealthHandler).GetField("data", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            DataHandler datahandler = null;
            if(fieldInfoData != null) datahandler = fieldInfoData.GetValue(__instance) as DataHandler;

            FieldInfo fieldInfoInvulnerable = typeof(HealthHandler).GetField("isInvulnerable", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            bool invulnerable = false;
            if(fieldInfoInvulnerable != null)
            {
                var rawInvulnerable = fieldInfoInvulnerable.GetValue(__instance);
                // A missing field or a non-bool value counts as not invulnerable.
                if(rawInvulnerable is bool flagInvulnerable) invulnerable = flagInvulnerable;
            }

            if(datahandler == null || datahandler.Dead || invulnerable) return;
            
            // The immunityForSeconds <= 0 test means a hit landing inside the window from an
            // earlier hit skips CustomPatch and adds no further immunity.
            if(datahandler.lifeTime >= 0.3f && datahandler.immunityForSeconds <= 0 && datahandler.health > 0)
            {
                CustomPatch(datahandler, ref damage, damager, damageType);
                __instance.StartCoroutine(ApplyImmunity(datahandler));
            }
        }

        public static void CustomPatch(DataHandler dataHandler, ref float damage, Unit damager, DamageType damageType)
        {
        }

        static IEnumerator ApplyImmunity(DataHandler dataHandler)
        {
            yield return null;
            if(dataHandler != null && !dataHandler.Dead && dataHandler.health > 0) dataHandler.immunityForSeconds += immuneDuration;
        }
    }
}
