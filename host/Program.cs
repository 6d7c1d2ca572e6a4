// dotnet run --project host [--data DIR] [--cloud DIR] [--frames N] [--user ID] [--user-name NAME] [--online true]
public static class Program
{
    public static int Main(string[] args)
    {
        return Game.Run(args, System.Console.In);
    }
}
