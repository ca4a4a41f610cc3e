// Stands in for Unity's Input: buttons the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>();

        public static bool GetButton(string buttonName)
        {
            // An unknown button name gives false here, unlike Unity, which throws.
            return down.Contains(buttonName);
        }

        public static void SetButton(string name, bool isDown)
        {
            if (isDown)
            {
                down.Add(name);
            }
            else
            {
                down.Remove(name);
            }
        }

        internal static void Clear()
        {
            down.Clear();
        }
    }
}
