/*
 * Holds layer bitmasks for physics queries; each constant is one bit shifted by the layer number,
 * so layer 8 gives 256.
 */
using UnityEngine;

public static class PhysicsUtils
{
    public static class Layer
    {
        public const int IgnoreRaycast = 1 << 2;
        public const int Water = 1 << 4;
        public const int UI = 1 << 5;

        // IngameObjects
        public const int Player = 1 << 8;
        public const int NPC = 1 << 9;

        public const int Enemy = 1 << 17;
    }
}
