// The start: the host loads the plug-ins and starts the game, then lists what the mod added.
public static class Program
{
    public static int Main(string[] args)
    {
        Game.PrintMod(Game.Start());
        return 0;
    }
}
