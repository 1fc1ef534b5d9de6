// Starts the game at the Menu scene and plays it from typed commands on standard input (see Host).
using System;
using System.Text;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Host.Start(Environment.TickCount);
        Host.Run(Console.In);
    }
}
