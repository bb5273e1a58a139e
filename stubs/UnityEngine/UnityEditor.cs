// Stand-in for Unity's editor, which cannot be had here: only the MenuItem attribute that puts an
// editor script's method in the editor's menu. Not Unity, not the game.
using System;

namespace UnityEditor
{
    public class MenuItem : Attribute
    {
        public string menuItem;

        public MenuItem(string itemName)
        {
            menuItem = itemName;
        }
    }
}
