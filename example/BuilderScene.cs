using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builder (a second click on a level of the custom world 0): the level editor over Base. While
    /// the mouse button is held over the level (press/move/release), the chosen action runs on the
    /// cell under it: place the chosen block (one start and one end at most), erase.
    /// Objects: Builder (InSceneBuilder), LevelGenerator (Blocks), LevelEditor with EditArea (the
    /// level's 10 x 8 cells on layer Canvas), BuilderCanvas with a button per block type named as
    /// the type (regular, deadly, start, end, power, valuable, ..., water, current), Erase,
    /// EraseWater, Rotate, Save, PrevLevel, NextLevel, Test (test play on and off) and BuilderBack
    /// (MenuButton: to the level select).
    /// </summary>
    public static class BuilderScene
    {
        public static void Build()
        {
            InSceneBuilder builder = Make.Add<InSceneBuilder>("Builder");
            builder.editorLevel = new LevelInfo(0, 0);
            builder.baseScene = Assets.Scene("Base");
            LevelGenerator generator = builder.levelGenerator = Blocks.Generator();

            LevelEditor editor = Make.Add<LevelEditor>("LevelEditor");
            editor.levelGenerator = generator;
            editor.blockLayer = LayerMask.GetMask("Ground", "Deadly", "OneWay", "Item");
            editor.waterLayer = LayerMask.GetMask("Water");
            editor.groundLayer = LayerMask.GetMask("Ground", "Deadly", "OneWay");
            editor.canvasLayer = LayerMask.GetMask("Canvas");
            // A trigger, so the bubble of test play passes through it.
            BoxCollider2D area = Make.Add<BoxCollider2D>("EditArea", editor.transform);
            area.size = new Vector2(10, 8);
            area.isTrigger = true;
            area.gameObject.layer = LayerMask.NameToLayer("Canvas");

            RectTransform canvas = Make.Canvas("BuilderCanvas", 1);
            builder.objectsToControl = new[] { canvas.gameObject };
            BlockType[] types = (BlockType[])Enum.GetValues(typeof(BlockType));
            for (int i = 0; i < types.Length; i++)
            {
                Tool(types[i].ToString(), canvas, null, i % 6, i / 6).onClick.AddPersistentListener(editor.SetBlockType, types[i]);
            }
            Tool("Erase", canvas, null, 0, 15).onClick.AddPersistentListener(editor.SetState, LevelEditor.State.erase);
            Tool("EraseWater", canvas, null, 1, 15).onClick.AddPersistentListener(editor.SetState, LevelEditor.State.eraseWater);
            Tool("Rotate", canvas, editor.Rotate90, 2, 15);
            Tool("Save", canvas, editor.SaveToFile, 3, 15);
            Tool("PrevLevel", canvas, null, 0, 16).onClick.AddPersistentListener(editor.SwitchLevel, false);
            Tool("NextLevel", canvas, null, 1, 16).onClick.AddPersistentListener(editor.SwitchLevel, true);
            Tool("Test", canvas, builder.ToggleTesting, 2, 16);
            Make.Button<MenuButton>("BuilderBack", canvas, 170, 70, 360, -800).levelSelectScene = Assets.Scene("LevelSelect");
        }

        /// <summary>
        /// A button in the grid of six columns: rows 0-4 above the level, 15 and 16 below it.
        /// </summary>
        static Button Tool(string name, Transform canvas, UnityEngine.Events.UnityAction click, int column, int row)
        {
            return Make.Button(name, canvas, click, 170, 70, -450 + 180 * column, 870 - 90 * row);
        }
    }
}
