// Stand-in for the Unity engine's MonoBehaviour: only what the plugin calls, its text written to
// standard output.
using System;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public static void print(object message) => Console.WriteLine(message);
    }
}
