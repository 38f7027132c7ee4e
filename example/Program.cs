// The host's part, on the stand-ins of stubs/: loads the plugin as BepInEx does, enables it as the
// engine does, runs the game's mod init in the mod folder, then drives one player from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;

// Finds the one BaseUnityPlugin subclass that carries BepInPlugin, creates it and runs OnEnable
// before mod init, so any hook it adds is in place when OnModsInit runs. It then moves to the mod
// folder (first argument, else the current folder) and builds one player named by the second
// argument. Each input line is one of three things: "atlas name", a "field = value" assignment, or
// a Player method name followed by its arguments. After each line it prints every primitive field,
// Stunned and runspeedFac.
Type pluginType = Assembly.Load("QualeRia").GetTypes()
    .First(t => t.IsSubclassOf(typeof(BaseUnityPlugin)) && t.GetCustomAttribute<BepInPlugin>() != null);
pluginType.GetMethod("OnEnable").Invoke(Activator.CreateInstance(pluginType), null);
MethodInfo getAtlas = pluginType.GetNestedType("AssetLoader").GetMethod("GetAtlas");

Directory.SetCurrentDirectory(args.Length > 0 ? args[0] : ".");
new RainWorld().OnModsInit();
var player = new Player
{
    slugcatStats = new SlugcatStats { name = new SlugcatStats.Name { value = args.Length > 1 ? args[1] : "QualeRia" } },
    MaxFoodInStomach = 7,
};

// Invariant culture makes "1.5" parse the same on any locale, and a word that won't convert throws
// and ends the program.
object Parse(string text, Type type) => Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "atlas")
    {
        var atlas = (FAtlas)getAtlas.Invoke(null, new object[] { words[1] });
        Console.WriteLine(atlas == null ? $"no atlas {words[1]}" : $"atlas {atlas.name}");
    }
    else if (line.Contains('='))
    {
        string[] pair = line.Split('=', 2);
        FieldInfo field = typeof(Player).GetField(pair[0].Trim());
        field.SetValue(player, Parse(pair[1].Trim(), field.FieldType));
    }
    else
    {
        MethodInfo method = typeof(Player).GetMethod(words[0]);
        // Arguments are taken by position from the words after the name, so "Stun 40" calls
        // Stun(40), and too few words throws.
        method.Invoke(player, method.GetParameters().Select((p, i) => Parse(words[i + 1], p.ParameterType)).ToArray());
    }
    Console.WriteLine(string.Join(" ", typeof(Player).GetFields().Where(f => f.FieldType.IsPrimitive)
        .Select(f => $"{f.Name}={f.GetValue(player)}"))
        + $" Stunned={player.Stunned} runspeedFac={player.slugcatStats.runspeedFac}");
}
