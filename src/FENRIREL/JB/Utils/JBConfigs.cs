/*
 * Balance tables for the player: attack damage, energy and health caps, XP to level up, and the
 * energy and health that actions give or cost. Every table grows by a fixed step from one level to
 * the next, so the entry for level n is the first value plus (n - 1) steps; for example, attack at
 * level 5 is 10 + 4 × 2 = 18.
 */
namespace FENRIREL.JB.Utils
{
    /// <summary>
    /// Per-level tables, indexed with level - 1 (20 levels).
    /// </summary>
    public static class JBConfigs
    {
        // Damage of one attack.
        public static readonly float[] PLAYER_ATTACK = { 10f, 12f, 14f, 16f, 18f, 20f, 22f, 24f, 26f, 28f, 30f, 32f, 34f, 36f, 38f, 40f, 42f, 44f, 46f, 48f };
        /// <summary>
        /// From 100 at level 1, 10 more per level, to 290 at level 20.
        /// </summary>
        public static readonly float[] PLAYER_MAX_ENERGY = { 100f, 110f, 120f, 130f, 140f, 150f, 160f, 170f, 180f, 190f, 200f, 210f, 220f, 230f, 240f, 250f, 260f, 270f, 280f, 290f };
        /// <summary>
        /// Same values as the energy cap: 100, rising by 10 to 290.
        /// </summary>
        public static readonly float[] PLAYER_MAX_HEALTH = { 100f, 110f, 120f, 130f, 140f, 150f, 160f, 170f, 180f, 190f, 200f, 210f, 220f, 230f, 240f, 250f, 260f, 270f, 280f, 290f };
        // XP needed to leave the level.
        public static readonly float[] LEVEL_THRESHOLDS = { 50f, 75f, 100f, 125f, 150f, 175f, 200f, 225f, 250f, 275f, 300f, 325f, 350f, 375f, 400f, 425f, 450f, 475f, 500f, 525f };

        /// <summary>
        /// From 10, one more per level, to 29.
        /// </summary>
        public static readonly float[] ENERGY_GAIN_FACTOR_HERB = { 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f };
        // Also what an energy item gives.
        public static readonly float[] ENERGY_GAIN_FACTOR_SLEEP = { 50f, 55f, 60f, 65f, 70f, 75f, 80f, 85f, 90f, 95f, 100f, 105f, 110f, 115f, 120f, 125f, 130f, 135f, 140f, 145f };
        /// <summary>
        /// From 25, two more per level, to 63.
        /// </summary>
        public static readonly float[] ENERGY_GAIN_FACTOR_EAT = { 25f, 27f, 29f, 31f, 33f, 35f, 37f, 39f, 41f, 43f, 45f, 47f, 49f, 51f, 53f, 55f, 57f, 59f, 61f, 63f };
        /// <summary>
        /// Same values as the herb energy table, 10 to 29.
        /// </summary>
        public static readonly float[] ENERGY_GAIN_FACTOR_DRINK = { 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f };
        /// <summary>
        /// From 25, two more per level, to 63, like the eat energy table.
        /// </summary>
        public static readonly float[] HEALTH_GAIN_FACTOR_HERB = { 25f, 27f, 29f, 31f, 33f, 35f, 37f, 39f, 41f, 43f, 45f, 47f, 49f, 51f, 53f, 55f, 57f, 59f, 61f, 63f };
        /// <summary>
        /// From 15, one more per level, to 34.
        /// </summary>
        public static readonly float[] HEALTH_GAIN_FACTOR_EAT = { 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f, 31f, 32f, 33f, 34f };
        /// <summary>
        /// From 10, one more per level, to 29.
        /// </summary>
        public static readonly float[] HEALTH_GAIN_FACTOR_DRINK = { 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f };

        // Divided by 65 per physics step: 13 costs 0.2 per step.
        public static readonly float[] ENERGY_REDUCTION_FACTOR_RUN = { 13f, 13.5f, 14f, 14.5f, 15f, 15.5f, 16f, 16.5f, 17f, 17.5f, 18f, 18.5f, 19f, 19.5f, 20f, 20.5f, 21f, 21.5f, 22f, 22.5f };
        // Divided by 65 per physics step: 6.5 costs 0.1 per step.
        public static readonly float[] ENERGY_REDUCTION_FACTOR_WALK = { 6.5f, 7f, 7.5f, 8f, 8.5f, 9f, 9.5f, 10f, 10.5f, 11f, 11.5f, 12f, 12.5f, 13f, 13.5f, 14f, 14.5f, 15f, 15.5f, 16f };
        /// <summary>
        /// From 10, half a point more per level, to 19.5.
        /// </summary>
        public static readonly float[] ENERGY_REDUCTION_FACTOR_ROAR = { 10f, 10.5f, 11f, 11.5f, 12f, 12.5f, 13f, 13.5f, 14f, 14.5f, 15f, 15.5f, 16f, 16.5f, 17f, 17.5f, 18f, 18.5f, 19f, 19.5f };
        /// <summary>
        /// From 5, half a point more per level, to 14.5.
        /// </summary>
        public static readonly float[] ENERGY_REDUCTION_FACTOR_ATTACK = { 5f, 5.5f, 6f, 6.5f, 7f, 7.5f, 8f, 8.5f, 9f, 9.5f, 10f, 10.5f, 11f, 11.5f, 12f, 12.5f, 13f, 13.5f, 14f, 14.5f };
        // Divided by 100 per physics step.
        public static readonly float[] HEALTH_REDUCTION_FACTOR_WALK = { 10f, 10.5f, 11f, 11.5f, 12f, 12.5f, 13f, 13.5f, 14f, 14.5f, 15f, 15.5f, 16f, 16.5f, 17f, 17.5f, 18f, 18.5f, 19f, 19.5f };
    }
}
