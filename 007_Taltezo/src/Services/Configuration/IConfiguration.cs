/*
 * Declares a store of values keyed by name. It has typed getters that take a default, plus a
 * second set of overloads with a create flag. It also has typed setters that return bool,
 * RemoveValue, GetValueNames, BeginUpdate and EndUpdate, and Flush.
 */
using System;

namespace Taltezo.Services.Configuration
{
  public interface IConfiguration : IDisposable
  {
    bool GetBoolean(string name, bool default_value);
    double GetDouble(string name, double default_val);
    string GetString(string name, string default_val);
    int GetInt(string name, int default_val);
    float GetFloat(string name, float default_val);
    
    /// <summary>
    /// These repeat the getters above with an extra trailing create flag, while the shorter forms
    /// omit it.
    /// </summary>
    bool GetBoolean(string name, bool default_value,bool create);
    double GetDouble(string name, double default_val,bool create);
    string GetString(string name, string default_val,bool create);
    int GetInt(string name, int default_val,bool create);
    float GetFloat(string name, float default_val,bool create);

    void BeginUpdate();
    void EndUpdate();

    /// <summary>
    /// Each setter returns a bool, while RemoveValue returns nothing.
    /// </summary>
    bool SetBoolean(string name, bool value);
    bool SetDouble(string name, double value);
    bool SetString(string name, string value);
    bool SetInt(string name, int value);
    bool SetFloat(string name, float value);
    void RemoveValue(string name);
    string[] GetValueNames();
    string ApplicationName { get; }
    void Flush();
  }
}
