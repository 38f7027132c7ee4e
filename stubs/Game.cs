// Stand-in for the game's assembly and its Futile renderer: the members the plugin and its start
// call, each doing the game's plain part. Every Player method runs through its On.Player hooks.
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Each Player method passes its plain effect to the On hook chain as orig, such as capping food at
/// MaxFoodInStomach, setting jumpBoost to 6 or setting stun. LoadAtlas caches one FAtlas per name
/// once its .txt exists, and throws otherwise.
/// </summary>
public class RainWorld
{
    public void OnModsInit() => On.RainWorld.WithOnModsInit(self => { })(this);
}

public class SlugcatStats
{
    public Name name;
    public float runspeedFac = 1f;

    public class Name
    {
        public string value;
    }
}

public class Player
{
    public SlugcatStats slugcatStats;
    public float Adrenaline, mushroomEffect, jumpBoost;
    public bool inVoidSea, standing, glowing, dead;
    public int Karma, CurrentFood, MaxFoodInStomach, stun;

    public bool Stunned => stun > 0;

    public void AddFood(int add) => On.Player.WithAddFood((self, a) => self.CurrentFood = Math.Min(self.CurrentFood + a, self.MaxFoodInStomach))(this, add);

    public void Die() => On.Player.WithDie(self => self.dead = true)(this);

    public void Stun(int st) => On.Player.WithStun((self, s) => self.stun = s)(this, st);

    public void ReleaseObject(int grasp, bool eu) => On.Player.WithReleaseObject((self, g, e) => { })(this, grasp, eu);

    public void Jump() => On.Player.WithJump(self => self.jumpBoost = 6f)(this);

    public void WallJump(int direction) => On.Player.WithWallJump((self, d) => { })(this, direction);

    public void MovementUpdate(bool eu) => On.Player.WithMovementUpdate((self, e) => { })(this, eu);
}

public class FAtlas
{
    public string name;
}

public class FAtlasManager
{
    private readonly Dictionary<string, FAtlas> atlases = new Dictionary<string, FAtlas>();

    public bool DoesContainAtlas(string name) => atlases.ContainsKey(name);

    public FAtlas LoadAtlas(string name)
    {
        if (!atlases.TryGetValue(name, out FAtlas atlas))
        {
            if (!File.Exists(name + ".txt"))
            {
                throw new FileNotFoundException("Couldn't load the atlas data", name + ".txt");
            }
            atlases[name] = atlas = new FAtlas { name = name };
        }
        return atlas;
    }
}

public static class Futile
{
    public static FAtlasManager atlasManager = new FAtlasManager();
}

public static class AssetManager
{
    public static string[] ListDirectory(string path, bool directories, bool includeAll, bool moddedOnly)
    {
        return directories ? Directory.GetDirectories(path) : Directory.GetFiles(path);
    }
}
