/*
 * Builds an OnModsInit hook that runs the game's original initializer, then calls the given loader
 * at most once, sharing one static flag across every wrapper.
 */
using System;


internal static class Extras
{
    private static bool _initialized;

    public static On.RainWorld.hook_OnModsInit WrapInit(Action<RainWorld> loadResources)
    {
        return new On.RainWorld.hook_OnModsInit((On.RainWorld.orig_OnModsInit orig, RainWorld self) =>
        {
            orig(self); // 调用原始的OnModsInit方法
            try
            {
                if (!_initialized)
                {
                    // The flag is set before invoking, so a throwing loader is not retried.
                    _initialized = true;
                    loadResources.Invoke(self);
                }
            }
            catch (Exception)
            {
            }
        });
    }
}
