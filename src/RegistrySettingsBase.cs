using System;

using Microsoft.Win32;

namespace sliver.Win32
{
  public class RegistrySettingsBase { 
    private string _company = ""; 
    private string _application = "";

    public RegistrySettingsBase(string company, string application)
    {
      Company = company;
      Application = application;
    }

    public string Company
    {
        get { return _company; }
        set { _company = value; }
    }
    public string Application 
    {
        get { return _application;}
        set { _application = value; }
    }

    protected enum Scope 
    { 
      User,
      Machine
    }

    protected string GetString(Scope scope, string name)
    {
      return GetValue(scope, name)?.ToString();
    }
    protected string GetString(Scope scope, string name, string defaultValue)
    {
      return GetValue(scope, name, defaultValue).ToString();
    }
    protected bool GetBool(Scope scope, string name, bool defaultValue)
    {
      // The stored value is parsed as text, so it must read "True" or "False" in any case, or
      // Parse throws.
      return bool.Parse(GetValue(scope, name, defaultValue).ToString());
    }
    protected int GetInt32(Scope scope, string name)
    {
      // The cast only works if the value is stored as a DWORD; a missing value gives null and the
      // unboxing throws.
      return (int)GetValue(scope, name);
    }
    protected int GetInt32(Scope scope, string name, int defaultValue)
    {
      return (int)GetValue(scope, name, defaultValue);
    }
    protected object GetObject(Scope scope, string name)
    {
      return GetValue(scope, name);
    }
    protected object GetObject(Scope scope, string name, object defaultValue)
    {
      return GetValue(scope, name, defaultValue);
    }
    protected void SetValue(Scope scope, string name, object value)
    {
      RegistryKey rk = GetAppKey(scope, true);
      rk.SetValue(name, value);
      rk.Close();
    }
    private object GetValue(Scope scope, string name)
    {
      return GetValue(scope, name, null, false);
    }
		
    private object GetValue(Scope scope, string name, object defaultValue)
    {
      return GetValue(scope, name, defaultValue, true);
    }
		
    private object GetValue(Scope scope, string name, object defaultValue, bool useDefault) 
    {
      object o;
      RegistryKey rk = GetAppKey(scope, false);
      if(rk == null)
      {
        return defaultValue;
      }
      // The flag keeps a passed null default separate from the no-default overloads.
      if(useDefault)
      {
      	o = rk.GetValue(name, defaultValue);
      }
      else
      {
      	o = rk.GetValue(name);
      }
      rk.Close();
      return o;
    }

    /// <summary>
    /// For a write, opens Software with write access and creates the company and application keys if
    /// absent; machine scope writes under HKEY_LOCAL_MACHINE and can fail without rights to write
    /// there. For a read, opens the application key read-only and returns null if it is absent. The
    /// caller owns the returned key and must close it.
    /// </summary>
    private RegistryKey GetAppKey(Scope scope, bool writable)
    {
      // Only the empty string is rejected here; a null name passes this check.
      if(_company == "")
      {
        throw new Exception("The Company property must be set before performing any operations.");
      }
      if(_application == "")
      {
        throw new Exception("The Application property must be set before performing any operations.");
      }
      
      RegistryKey sub;
      if(scope == Scope.User)
      {
        sub = Registry.CurrentUser.OpenSubKey("Software", writable);
      }
      else
      {
        sub = Registry.LocalMachine.OpenSubKey("Software", writable);
      }
      if(!writable)
      {
        RegistryKey appKey = sub.OpenSubKey(_company + "\\" + _application);
        sub.Close();
        return appKey;
      }
      
      RegistryKey coSub = sub.CreateSubKey(_company);
      RegistryKey appSub = coSub.CreateSubKey(_application);
      sub.Close();
      coSub.Close();
      return appSub;
    }
  }
}
