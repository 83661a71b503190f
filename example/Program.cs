// The start: the host loads the plug-ins and starts the game. Without names it lists what the mod
// added; with names it runs one fight of about 5 s using them.
public static class Program
{
    public static int Main(string[] args)
    {
        var modIO = Game.Start();
        if (args.Length == 0) Game.PrintMod(modIO);
        else
        {
            var fight = new Fight(args);
            fight.Run(5f);
            fight.Report();
        }
        return 0;
    }
}
