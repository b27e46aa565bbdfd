/*
 * Gives typed configuration access on top of a string store. Derived classes implement GetString,
 * SetString and the value-list members, and every typed Get/Set overload here converts to and from
 * text and routes through them. The short overloads pass create as false. With create true, a
 * getter that falls back to its default writes that default back through the matching setter.
 */
using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Configuration
{
    /// <summary>
    /// Base implementation of IConfiguration interface.
    /// </summary>
    public abstract class ConfigurationBase : IConfiguration, IDisposable
    {
        public const string APPLFW_NAME = "Application Framework";
        public abstract string GetString(string name, string default_val, bool create);
        public abstract bool SetString(string name, string value);
        public abstract void RemoveValue(string name);
        public abstract string[] GetValueNames();
        public abstract void Flush();

        protected ConfigurationBase(string applicationName)
        {
            ApplicationName = applicationName;
        }

        public string GetString(string name, string default_val)
        {
            return GetString(name, default_val, false);
        }

        public bool GetBoolean(string name, bool default_val)
        {
            return GetBoolean(name, default_val, false);
        }

        public bool GetBoolean(string name, bool default_val, bool create)
        {
            // The default goes to the store as text, so a missing value usually comes back as that
            // text, and the create write runs only when the store returns null or empty. Any
            // stored text other than TRUE in any letter case, such as "yes", reads as false.
            string str = GetString(name, default_val ? "TRUE" : "FALSE");

            if (String.IsNullOrEmpty(str))
            {
                if (create)
                {
                    SetBoolean(name, default_val);
                }
                return default_val;
            }
            else if (str.ToUpper().Equals("TRUE"))
                return true;
            else
                return false;
        }

        public double GetDouble(string name, double default_val)
        {
            return GetDouble(name, default_val, false);
        }

        public double GetDouble(string name, double default_val, bool create)
        {
            // Uses the same scheme as GetBoolean: a default of 1.5 is passed as 1.50000000, the
            // pattern SetDouble also writes, so reads and writes agree.
            string str = GetString(name, ENFormat.DoubleToString(default_val, "0.00000000"));
            if (String.IsNullOrEmpty(str))
            {
                if (create)
                {
                    SetDouble(name, default_val);
                }
                return default_val;
            }
            else
                return ENFormat.StringToDouble(str);
        }

        public int GetInt(string name, int default_val)
        {
            return GetInt(name, default_val, false);
        }

        public int GetInt(string name, int default_val, bool create)
        {
            int ret_val = default_val;

            // The empty default makes a missing value fail TryParse just like malformed text such
            // as "12a". Both cases return default_val, and with create the default overwrites
            // whatever text was stored.
            if (Int32.TryParse(GetString(name, ""), out ret_val))
            {
                return ret_val;
            }
            else
            {
                if (create)
                {
                    SetInt(name, default_val);
                }
                return default_val;
            }
        }

        public float GetFloat(string name, float default_val)
        {
            return GetFloat(name, default_val, false);
        }

        public float GetFloat(string name, float default_val, bool create)
        {
            // Floats go through the double path, so they are stored with eight decimals and
            // narrowed on return.
            return (float)GetDouble(name, default_val, create);
        }

        /// <summary>
        /// These are empty here, and derived stores may override them.
        /// </summary>
        public virtual void BeginUpdate()
        {}

        public virtual void EndUpdate()
        {}

        public bool SetBoolean(string name, bool value)
        {
            return SetString(name, (value == true ? "TRUE" : "FALSE"));
        }

        public bool SetDouble(string name, double value)
        {
            return SetString(name, ENFormat.DoubleToString(value, "0.00000000"));
        }

        public bool SetInt(string name, int value)
        {
            return SetString(name, value.ToString());
        }

        public bool SetFloat(string name, float value)
        {
            return SetDouble(name, value);
        }


        #region IConfiguration Members

        public string ApplicationName { get; private set; }

        public virtual void Dispose()
        {
        }

        #endregion
    }
}
