using System;

using Microsoft.Win32;
using Xunit;

namespace sliver.Win32
{
  public class RegistrySettingsBaseTests : IDisposable
  {
    private class Settings : RegistrySettingsBase
    {
      public Settings(string company, string application) : base(company, application)
      {
      }

      public void SetUser(string name, object value) { SetValue(Scope.User, name, value); }
      public void SetMachine(string name, object value) { SetValue(Scope.Machine, name, value); }
      public string UserString(string name) { return GetString(Scope.User, name); }
      public string UserString(string name, string defaultValue) { return GetString(Scope.User, name, defaultValue); }
      public bool UserBool(string name, bool defaultValue) { return GetBool(Scope.User, name, defaultValue); }
      public int UserInt32(string name) { return GetInt32(Scope.User, name); }
      public int UserInt32(string name, int defaultValue) { return GetInt32(Scope.User, name, defaultValue); }
      public object UserObject(string name) { return GetObject(Scope.User, name); }
      public object UserObject(string name, object defaultValue) { return GetObject(Scope.User, name, defaultValue); }
      public object MachineObject(string name) { return GetObject(Scope.Machine, name); }
    }

    private readonly Settings _settings = new Settings("sliverTests", "Tests");

    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so both trees are
    /// removed after every test. False keeps this from throwing when a tree was never created.
    /// </summary>
    public void Dispose()
    {
      Registry.CurrentUser.DeleteSubKeyTree(@"Software\sliverTests", false);
      Registry.LocalMachine.DeleteSubKeyTree(@"Software\sliverTests", false);
    }

    [Fact]
    public void UserValuesReadBackByType()
    {
      _settings.SetUser("Name", "sliver");
      _settings.SetUser("Count", 42);
      _settings.SetUser("Enabled", true);

      Assert.Equal("sliver", _settings.UserString("Name"));
      Assert.Equal(42, _settings.UserInt32("Count"));
      Assert.True(_settings.UserBool("Enabled", false));
      // The stored count comes back through GetObject as a boxed int, not as a long or a string.
      Assert.Equal(42, Assert.IsType<int>(_settings.UserObject("Count")));
    }

    [Fact]
    public void MachineValueIsNotTheUsers()
    {
      _settings.SetMachine("Shared", "machine");

      Assert.Equal("machine", _settings.MachineObject("Shared"));
      // The same name under the user scope stays unset, so the two scopes are kept apart.
      Assert.Null(_settings.UserObject("Shared"));
    }

    [Fact]
    public void AbsentValuesGiveTheDefault()
    {
      Assert.Equal("none", _settings.UserString("Missing", "none"));
      Assert.True(_settings.UserBool("Missing", true));
      Assert.Equal(7, _settings.UserInt32("Missing", 7));
      Assert.Equal(3.5, _settings.UserObject("Missing", 3.5));
      Assert.Null(_settings.UserObject("Missing"));
      Assert.Null(_settings.MachineObject("Missing"));
      // Reading absent machine values must not create the machine key.
      Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\sliverTests"));
    }

    [Fact]
    public void EmptyCompanyOrApplicationIsRefused()
    {
      // Construction accepts the empty name, and the check fires on the first read or write.
      // Assert.Throws requires the thrown type to be exactly Exception.
      Exception company = Assert.Throws<Exception>(() => new Settings("", "App").UserObject("Name"));
      Assert.Equal("The Company property must be set before performing any operations.", company.Message);
      Exception application = Assert.Throws<Exception>(() => new Settings("sliverTests", "").SetUser("Name", 1));
      Assert.Equal("The Application property must be set before performing any operations.", application.Message);
    }
  }
}
