// Unity's part: it loads the first scene and runs the frames, with the player's input read as
// commands from standard input and the screen printed on request.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.RegisterScene(TestMainScene.Name, TestMainScene.Build);
            Host.Start(TestMainScene.Name);
            Host.Run(Console.In, Console.Out);
        }
    }
}
