// 程序入口: 建场景, 然后读取标准输入中的命令
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The scene must exist before Run starts reading commands from standard input.
        Scene.Make();
        EngineHost.Run(Console.In);
    }
}
