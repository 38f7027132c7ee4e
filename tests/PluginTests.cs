using System;
using System.IO;
using System.Runtime.CompilerServices;
using QualeRia;
using Xunit;

// Tests read standard output and change the working folder, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    // The plugin is created and enabled once, as the engine does it: the hook events are static.
    [ModuleInitializer]
    internal static void Enable() => new Plugin().OnEnable();

    /// <summary>
    /// Builds a player the way the example host does, and MaxFoodInStomach 7 matters because
    /// AddFood caps CurrentFood at it.
    /// </summary>
    public static Player NewPlayer(string slugcat = "QualeRia") => new Player
    {
        slugcatStats = new SlugcatStats { name = new SlugcatStats.Name { value = slugcat } },
        MaxFoodInStomach = 7,
    };

    /// <summary>
    /// Swaps Console.Out for a buffer around the action and restores it in finally even if the
    /// action throws. The text is trimmed, so one WriteLine compares equal to its message and no
    /// output compares equal to the empty string.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Trim();
    }
}

// The game runs its mod init once, in a mod folder holding two atlases and a texture of none.
public class ModFolder
{
    public readonly string Root = Directory.CreateTempSubdirectory().FullName;

    public ModFolder()
    {
        Directory.CreateDirectory(Path.Combine(Root, "Belvitor_atlases", "sub"));
        File.WriteAllText(Path.Combine(Root, "Belvitor_atlases", "a.txt"), "");
        File.WriteAllText(Path.Combine(Root, "Belvitor_atlases", "c.png"), "");
        File.WriteAllText(Path.Combine(Root, "Belvitor_atlases", "sub", "b.txt"), "");
        // The files are written before the directory change and mod init, so that a.txt and
        // sub/b.txt can load as atlases while c.png, which has no .txt, should not.
        Directory.SetCurrentDirectory(Root);
        new RainWorld().OnModsInit();
    }
}

public class AtlasTests : IClassFixture<ModFolder>
{
    private readonly ModFolder mod;

    public AtlasTests(ModFolder mod) => this.mod = mod;

    [Fact]
    public void ModInitLoadsEveryTxtAtlasUnderTheFolderOnce()
    {
        // Loaded atlases are named by their path from the mod folder, with forward slashes and no
        // extension.
        Assert.True(Futile.atlasManager.DoesContainAtlas("Belvitor_atlases/a"));
        Assert.True(Futile.atlasManager.DoesContainAtlas("Belvitor_atlases/sub/b"));
        Assert.False(Futile.atlasManager.DoesContainAtlas("Belvitor_atlases/c"));

        // A file added after init, followed by a second mod init, must stay unloaded, so the
        // folder is scanned only on the first init.
        File.WriteAllText(Path.Combine(mod.Root, "Belvitor_atlases", "late.txt"), "");
        new RainWorld().OnModsInit();
        Assert.False(Futile.atlasManager.DoesContainAtlas("Belvitor_atlases/late"));
    }

    [Fact]
    public void GetAtlasFindsALoadedAtlasByNameElseNull()
    {
        // GetAtlas takes the name relative to Belvitor_atlases, and an unknown name gives null
        // rather than throwing.
        Assert.Equal("Belvitor_atlases/a", Plugin.AssetLoader.GetAtlas("a").name);
        Assert.Equal("Belvitor_atlases/sub/b", Plugin.AssetLoader.GetAtlas("sub/b").name);
        Assert.Null(Plugin.AssetLoader.GetAtlas("none"));
    }
}

public class PlayerTests
{
    /// <summary>
    /// xUnit creates a new PlayerTests instance for each test, so every test starts from a fresh
    /// player.
    /// </summary>
    private readonly Player player = Host.NewPlayer();

    [Fact]
    public void EnabledPluginLightsOnlyQualeRia()
    {
        Player other = Host.NewPlayer("Other");
        // Six pips on a seven-pip stomach lights only the player whose slugcat is named QualeRia.
        player.AddFood(6);
        other.AddFood(6);
        Assert.True(player.glowing);
        Assert.False(other.glowing);
    }

    [Fact]
    public void GlowsAboveFivePipsUntilDeath()
    {
        // Five pips leave it dark, the sixth brings CurrentFood to 6 and lights it, and Die turns
        // it off again.
        player.AddFood(5);
        Assert.False(player.glowing);
        player.AddFood(1);
        Assert.True(player.glowing);
        player.Die();
        Assert.False(player.glowing);
    }

    [Fact]
    public void StunIsCancelledOnlyUnderAdrenaline()
    {
        player.Adrenaline = 1f;
        player.Stun(40);
        Assert.False(player.Stunned);
        player.Adrenaline = 0f;
        player.Stun(40);
        Assert.True(player.Stunned);
    }

    [Fact]
    public void DropWhileStandingAsksAreYouSure()
    {
        // With standing false nothing is printed, so Output returns the empty string.
        Assert.Equal("", Host.Output(() => player.ReleaseObject(0, false)));
        player.standing = true;
        Assert.Equal("are you sure?", Host.Output(() => player.ReleaseObject(0, false)));
    }

    /// <summary>
    /// Expected factors over a plain jump are 1.2 with neither adrenaline nor a full stomach (7 of
    /// 7), 1.4 with either one, and 1.54 with both.
    /// </summary>
    [Theory]
    [InlineData(1f, 7, 1.54f)]
    [InlineData(1f, 6, 1.4f)]
    [InlineData(0f, 7, 1.4f)]
    [InlineData(0f, 6, 1.2f)]
    public void JumpBoostIsScaledByAdrenalineAndAFullStomach(float adrenaline, int food, float factor)
    {
        Player other = Host.NewPlayer("Other");
        other.Jump();
        player.Adrenaline = adrenaline;
        player.CurrentFood = food;
        player.Jump();
        // Precision 4 rounds both sides to four decimals, which absorbs float error in the
        // products.
        Assert.Equal(other.jumpBoost * factor, player.jumpBoost, 4);
    }

    [Fact]
    public void WallJumpSetsTheMushroomEffect()
    {
        player.WallJump(1);
        Assert.Equal(1f, player.mushroomEffect);
    }

    [Fact]
    public void RunSpeedFollowsAdrenaline()
    {
        player.Adrenaline = 1f;
        player.MovementUpdate(false);
        // Each MovementUpdate writes runspeedFac, giving 2 under full adrenaline and 1.3 without.
        Assert.Equal(2f, player.slugcatStats.runspeedFac);
        player.Adrenaline = 0f;
        player.MovementUpdate(false);
        Assert.Equal(1.3f, player.slugcatStats.runspeedFac);
    }

    [Fact]
    public void VoidSeaKillsBelowKarmaNine()
    {
        // Karma 8 in the void sea kills, while karma 9 survives and prints "Iterator...".
        player.inVoidSea = true;
        player.Karma = 8;
        player.MovementUpdate(false);
        Assert.True(player.dead);

        Player survivor = Host.NewPlayer();
        survivor.inVoidSea = true;
        survivor.Karma = 9;
        Assert.Equal("Iterator...", Host.Output(() => survivor.MovementUpdate(false)));
        Assert.False(survivor.dead);
    }
}
