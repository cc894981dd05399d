using System;

namespace sliver.Win32
{
  // Keeps a name and a count for the user and a server for the whole machine.
  public class ExampleSettings : RegistrySettingsBase
  {
    public ExampleSettings(string company, string application) : base(company, application)
    {
    }

    public string Name
    {
      get { return GetString(Scope.User, "Name"); }
      set { SetValue(Scope.User, "Name", value); }
    }
    public int Count
    {
      get { return GetInt32(Scope.User, "Count"); }
      set { SetValue(Scope.User, "Count", value); }
    }
    public string Server
    {
      get { return GetString(Scope.Machine, "Server"); }
      set { SetValue(Scope.Machine, "Server", value); }
    }
    /// <summary>
    /// No setter; this reads false while no Verbose value is stored.
    /// </summary>
    public bool Verbose
    {
      get { return GetBool(Scope.User, "Verbose", false); }
    }
  }

  // Usage: example <company> <application> <name> <count> <server>
  public static class Program
  {
    /// <summary>
    /// Needs five arguments; fewer throw IndexOutOfRangeException. A non-numeric count makes
    /// int.Parse throw FormatException after the name is already stored.
    /// </summary>
    public static void Main(string[] args)
    {
      ExampleSettings settings = new ExampleSettings(args[0], args[1]);
      settings.Name = args[2];
      settings.Count = int.Parse(args[3]);
      settings.Server = args[4];
      Console.WriteLine("Name: " + settings.Name);
      Console.WriteLine("Count: " + settings.Count);
      Console.WriteLine("Server: " + settings.Server);
      Console.WriteLine("Verbose: " + settings.Verbose);
    }
  }
}
