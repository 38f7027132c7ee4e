/*
 * Adds gameplay changes for the slugcat named "QualeRia" and loads its sprite atlases. OnEnable
 * registers a hook for mod init and several Player hooks. Each Player hook calls the game's
 * original method first and then acts only when the slugcat's name is "QualeRia": it changes run
 * speed, jump boost, stun and glow, and it kills the player in the void sea when karma is below 9.
 * At mod init the wrapped LoadResources walks the "Belvitor_atlases" folder and loads every atlas
 * found by its .txt file. GetAtlas later finds these atlases under the same combined path.
 */
using BepInEx;
using System;
using UnityEngine;
using IO = System.IO;

namespace QualeRia
{
    [BepInPlugin(MOD_ID, "Belvitor", "0.1.2")]
    class Plugin : BaseUnityPlugin
    {
        private const string MOD_ID = "Belvitor.QualeRia";

        /// <summary>
        /// Every Player handler calls orig before its own code, so its changes are applied after
        /// the game's logic for that call.
        /// </summary>
        public void OnEnable() // 初始化器★
        {
            On.RainWorld.OnModsInit += Extras.WrapInit(LoadResources); // 加载物质
            On.Player.AddFood += Player_AddFood; // 饱足度
            On.Player.Die += Player_Die; // 玩家死亡
            On.Player.Stun += Player_Stun; // 玩家晕眩
            On.Player.ReleaseObject += Player_ReleaseObject; // 丢弃
            On.Player.Jump += Player_Jump; // 跳跃
            On.Player.WallJump += Player_WallJump; // 爬墙跳
            On.Player.MovementUpdate += Player_MovementUpdate; // 状态每帧事件
        }

        private void Player_MovementUpdate(On.Player.orig_MovementUpdate orig, Player self, bool eu)
        {
            orig.Invoke(self, eu);
            if (self.slugcatStats.name.value == "QualeRia")
            {
                // This runs every frame, so the speed factor switches at once: 2 while adrenaline
                // is above zero and 1.3 otherwise.
                if (self.Adrenaline > 0f)
                {
                    self.slugcatStats.runspeedFac = 2f;
                }
                else
                {
                    self.slugcatStats.runspeedFac = 1.3f;
                }
                if (self.inVoidSea)
                {
                    // Die is hooked too, so this also goes through Player_Die and clears the glow.
                    if (self.Karma < 9)
                    {
                        self.Die();
                    }
                    else
                    {
                        print("Iterator...");
                    }
                }
            }
        }

        private void Player_WallJump(On.Player.orig_WallJump orig, Player self, int direction)
        {
            orig.Invoke(self, direction);
            if (self.slugcatStats.name.value == "QualeRia")
            {
                // Every wall jump sets mushroomEffect to 1.
                self.mushroomEffect = 1f;
            }
        }

        private void Player_Jump(On.Player.orig_Jump orig, Player self)
        {
            orig.Invoke(self);
            if (self.slugcatStats.name.value == "QualeRia")
            {
                // The multipliers stack on the boost set by orig. With adrenaline and a full
                // stomach, 10 becomes 10 × 1.4 × 1.1 = 15.4. With only one of the two it becomes
                // 14, and with neither it becomes 12.
                if (self.Adrenaline > 0f)
                {
                    self.jumpBoost *= 1.4f;
                    if (self.CurrentFood == self.MaxFoodInStomach)
                    {
                        self.jumpBoost *= 1.1f;
                    }
                }
                else if (self.CurrentFood == self.MaxFoodInStomach)
                {
                    self.jumpBoost *= 1.4f;
                }
                else
                {
                    self.jumpBoost *= 1.2f;
                }
            }
        }

        private void Player_ReleaseObject(On.Player.orig_ReleaseObject orig, Player self, int grasp, bool eu)
        {
            orig.Invoke(self, grasp, eu);
            if (self.slugcatStats.name.value == "QualeRia")
            {
                if (self.standing)
                {
                    print("are you sure?");
                }
            }
        }

        private void Player_Stun(On.Player.orig_Stun orig, Player self, int st)
        {
            orig.Invoke(self, st);
            if (self.slugcatStats.name.value == "QualeRia")
            {
                // Calling self.Stun goes back through this same hook with a stun value of 0. Orig
                // runs first in that call as well.
                if (self.Stunned)
                {
                    if (self.Adrenaline > 0f)
                    {
                        self.Stun(0);
                    }
                }
            }
        }

        private void Player_Die(On.Player.orig_Die orig, Player self)
        {
            orig.Invoke(self);
            if (self.slugcatStats.name.value == "QualeRia")
            {
                // Death clears the glow that Player_AddFood may have turned on.
                self.glowing = false;
            }
        }

        private void Player_AddFood(On.Player.orig_AddFood orig, Player self, int add)
        {
            orig.Invoke(self, add);
            if (self.slugcatStats.name.value == "QualeRia")
            {
                // The comparison is strict, so 5 food leaves the glow off and 6 turns it on. Glow
                // is only updated when food is added.
                if (self.CurrentFood > 5)
                {
                    self.glowing = true;
                }
                else
                {
                    self.glowing = false;
                }
            }
        }

        /// <summary>
        /// This is passed to Extras.WrapInit in OnEnable, so it runs once, after the original
        /// OnModsInit.
        /// </summary>
        private void LoadResources(RainWorld rainWorld)
        {
            AssetLoader.LoadAssets();
        }

        public static class AssetLoader
        {
            /// <summary>
            /// 图集文件夹的名字
            /// </summary>
            public static string AtlasesDirPath
            {
                get
                {
                    return "Belvitor_atlases";
                }
            }
            /// <summary>
            /// 按照文件名在【图集文件夹】下查找指定的图集，获取其FAtlas实例
            /// </summary>
            /// <param name="atlasName">图集的名字（不含拓展名）</param>
            /// <returns>指定的图集的FAtlas，如果未找到返回null</returns>
            public static FAtlas GetAtlas(string atlasName)
            {
                // The path is built the same way as in LoadAtlases, so "icons" maps to the atlas
                // loaded from "Belvitor_atlases/icons". This method only looks up atlases that are
                // already loaded and never loads a new one.
                string atlasFullName = IO.Path.Combine(AtlasesDirPath, atlasName);
                if (Futile.atlasManager.DoesContainAtlas(atlasFullName)) // 这句表示 Futile.atlasManager 具象化是否包含叫作 atlasFullName 的内容。
                {
                    return Futile.atlasManager.LoadAtlas(atlasFullName);
                }
                else
                {
                    return null; // 否则返回空
                }
            }
            /// <summary>
            /// 加载图集（在Mod初始化时执行）的函数
            /// </summary>
            public static void LoadAssets()
            {
                LoadAtlases(AtlasesDirPath); // 加载指定名字的图集所在文件夹（下同）
            }
            /// <summary>
            /// 加载指定文件夹下的所有图集
            /// </summary>
            /// <param name="targetDirPath">文件夹的路径</param>
            private static void LoadAtlases(string targetDirPath)
            {
                // The second argument is false here to list files, and true at the later call to
                // list subdirectories.
                string[] files = AssetManager.ListDirectory(targetDirPath, false, false, false);
                foreach (string file in files)
                {
                    // ToLower makes the extension check case-insensitive, so "icons.TXT" also
                    // counts.
                    if (IO.Path.GetExtension(file).ToLower() == ".txt")
                    {
                        string atlasName = IO.Path.GetFileNameWithoutExtension(file);
                        string atlasFullName = IO.Path.Combine(targetDirPath, atlasName); // 当同一路径下同时存在贴图文件和描述文件时，可以仅以文件名结尾访问到这些文件
                        Futile.atlasManager.LoadAtlas(atlasFullName);
                    }
                }
                string[] directories = AssetManager.ListDirectory(targetDirPath, true, false, false);
                foreach (string subdirectory in directories)
                {
                    // Recursion is depth-first, and each subdirectory path is passed as returned
                    // by ListDirectory.
                    LoadAtlases(subdirectory);
                }
            }
        }
    }
}
