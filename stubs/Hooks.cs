// Stand-in for the hook assembly generated from the game's: an event a hooked method, with its
// orig_ and hook_ delegates. A hook runs in place of the method and is handed the method, or the
// hook added before it, as orig.
using System;

namespace On
{
    internal static class Hooks
    {
        internal static TOrig Chain<THook, TOrig>(THook hooks, TOrig orig, Func<THook, TOrig, TOrig> bind) where THook : Delegate
        {
            if (hooks != null)
            {
                foreach (THook hook in hooks.GetInvocationList())
                {
                    orig = bind(hook, orig);
                }
            }
            return orig;
        }
    }

    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        public static event hook_OnModsInit OnModsInit;
        internal static orig_OnModsInit WithOnModsInit(orig_OnModsInit orig) => Hooks.Chain(OnModsInit, orig, (h, o) => self => h(o, self));
    }

    public static class Player
    {
        public delegate void orig_AddFood(global::Player self, int add);
        public delegate void hook_AddFood(orig_AddFood orig, global::Player self, int add);
        public static event hook_AddFood AddFood;
        internal static orig_AddFood WithAddFood(orig_AddFood orig) => Hooks.Chain(AddFood, orig, (h, o) => (self, add) => h(o, self, add));

        public delegate void orig_Die(global::Player self);
        public delegate void hook_Die(orig_Die orig, global::Player self);
        public static event hook_Die Die;
        internal static orig_Die WithDie(orig_Die orig) => Hooks.Chain(Die, orig, (h, o) => self => h(o, self));

        public delegate void orig_Stun(global::Player self, int st);
        public delegate void hook_Stun(orig_Stun orig, global::Player self, int st);
        public static event hook_Stun Stun;
        internal static orig_Stun WithStun(orig_Stun orig) => Hooks.Chain(Stun, orig, (h, o) => (self, st) => h(o, self, st));

        public delegate void orig_ReleaseObject(global::Player self, int grasp, bool eu);
        public delegate void hook_ReleaseObject(orig_ReleaseObject orig, global::Player self, int grasp, bool eu);
        public static event hook_ReleaseObject ReleaseObject;
        internal static orig_ReleaseObject WithReleaseObject(orig_ReleaseObject orig) => Hooks.Chain(ReleaseObject, orig, (h, o) => (self, grasp, eu) => h(o, self, grasp, eu));

        public delegate void orig_Jump(global::Player self);
        public delegate void hook_Jump(orig_Jump orig, global::Player self);
        public static event hook_Jump Jump;
        internal static orig_Jump WithJump(orig_Jump orig) => Hooks.Chain(Jump, orig, (h, o) => self => h(o, self));

        public delegate void orig_WallJump(global::Player self, int direction);
        public delegate void hook_WallJump(orig_WallJump orig, global::Player self, int direction);
        public static event hook_WallJump WallJump;
        internal static orig_WallJump WithWallJump(orig_WallJump orig) => Hooks.Chain(WallJump, orig, (h, o) => (self, direction) => h(o, self, direction));

        public delegate void orig_MovementUpdate(global::Player self, bool eu);
        public delegate void hook_MovementUpdate(orig_MovementUpdate orig, global::Player self, bool eu);
        public static event hook_MovementUpdate MovementUpdate;
        internal static orig_MovementUpdate WithMovementUpdate(orig_MovementUpdate orig) => Hooks.Chain(MovementUpdate, orig, (h, o) => (self, eu) => h(o, self, eu));
    }
}
