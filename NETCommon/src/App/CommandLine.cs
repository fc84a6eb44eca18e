/*
 * Parses "key=value" arguments once into a dictionary with lowercase keys, then serves typed
 * lookups from it. Every typed getter goes through GetOption, so a missing key returns the
 * caller's default unchanged, while a present value is a string that must convert to the requested
 * type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NETCommon.App
{
    public class CommandLine
    {
        public CommandLine(string[] args, char sep)
        {
            this.args = args;
            this.sep = sep;
            values = new Dictionary<string, string>();
            foreach (string arg in args)
            {
                // Splitting into at most two parts keeps any later '=' in the value, so "/q=x=y"
                // gives key "q" and value "x=y"; an empty argument yields no parts and is skipped.
                string[] p = arg.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0)
                {
                    continue;
                }
                // TrimStart removes every leading separator, so "//Out" and "Out" both become
                // "out"; a repeated key overwrites the earlier value.
                string k = p[0].TrimStart(sep);
                values[k.ToLower()] = p.Length == 1 ? "" : p[1].Trim('"');
            }
        }

        public CommandLine(string[] args)
            : this(args, '/')
        {

        }
        public bool IsOptionExists(string key)
        {
            return values.ContainsKey(key.ToLower()); 
        }

        public object GetOption(string key, object defaultValue)
        {
            string o = null;
            if (!values.TryGetValue(key.ToLower(), out o))
            {
                return defaultValue;
            }
            else
            {
                return o;
            }
        }
        public string GetString(string key, string defaultValue)
        {
            return Convert.ToString(GetOption(key, defaultValue));
        }
        public Int32 GetInt32(string key, Int32 defaultValue)
        {
            // A present value is parsed with the current culture; text that is not a number throws
            // FormatException.
            return Convert.ToInt32(GetOption(key, defaultValue));
        }
        public DateTime GetDateTime(string key, DateTime defaultValue)
        {
            return Convert.ToDateTime(GetOption(key, defaultValue));
        }
        public Enum GetEnum(string key, Enum defaultValue)
        {
            // Parsing ignores case; defaultValue must not be null, since its runtime type selects
            // the enum.
            return (Enum)Enum.Parse(defaultValue.GetType(), GetString(key, defaultValue.ToString()), true);
        }
        public float GetFloat(string key, float defaultValue)
        {
            // The invariant culture makes "1.5" parse the same way on any locale.
            return (float)Convert.ToDouble(GetOption(key, defaultValue), CultureInfo.InvariantCulture);
        }
        public bool GetBool(string key, bool defaultValue)
        {
            object o = GetOption(key, defaultValue);
            // An option given without a value, such as "/flag", is on.
            return "".Equals(o) || Convert.ToBoolean(o, CultureInfo.InvariantCulture);
        }

        private string[] args;
        private Dictionary<string, string> values;
        private char sep = '/';
    }
}
