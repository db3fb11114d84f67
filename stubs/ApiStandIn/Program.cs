// Stand-in server for this project's tests and runs (not part of the program): the entry point of
// `dotnet run --project stubs/ApiStandIn -- --urls http://127.0.0.1:PORT --data DIR`.

namespace ApiStandIn;

public class Program
{
  public static void Main(string[] args)
  {
    StandInServer.Build(args).Run();
  }
}
