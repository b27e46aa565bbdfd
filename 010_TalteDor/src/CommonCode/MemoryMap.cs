/*
 * Provides a string-keyed store split into six dictionaries, one per value type: string, int,
 * double, float, bool and DateTime. A key must be created with AddItem before SetItem or a GetItem
 * method can use it. The overload chosen at the call decides which dictionary is searched, so the
 * same key can exist separately in several maps. Every failure, whether a duplicate add, a set on
 * an absent key or a read of an absent key, throws a plain System.Exception. Clear empties all six
 * maps, after which every key must be added again.
 */
using System;
using System.Collections.Generic;

namespace CommonCode
{
    public class MemoryMap : IMemoryMap
    {
        /// <summary>
        /// Starting values offered to subclasses for new entries: the numeric ones are all -1 and
        /// the string one is empty.
        /// </summary>
        public const double INITDOUBLE = -1;
        public const int INITINT = -1;
        public const string INITSTRING = "";
        public const bool INITBOOL = false;
        public const float INITFLOAT = -1;

        /// <summary>
        /// Each map holds only the keys added through the matching AddItem overload. Keys use the
        /// default string comparer, so lookups are case-sensitive, and a null key makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        private Dictionary<string, string> mapString;
        private Dictionary<string, int> mapInt;
        private Dictionary<string, double> mapDouble;
        private Dictionary<string, float> mapFloat;
        private Dictionary<string, bool> mapBool;
        private Dictionary<string, DateTime> mapDateTime;

        public MemoryMap()
        {
            mapString = new Dictionary<string, string>();
            mapInt = new Dictionary<string, int>();
            mapDouble = new Dictionary<string, double>();
            mapFloat = new Dictionary<string, float>();
            mapBool = new Dictionary<string, bool>();
            mapDateTime = new Dictionary<string, DateTime>();
        }

        /// <summary>
        /// Reports whether the key exists in any of the six maps without saying which. True here
        /// does not mean a given typed Get will succeed: a key added as a bool still makes
        /// GetItemInt throw.
        /// </summary>
        public bool ContainsItem(string Key)
        {
            if ((mapString.ContainsKey(Key) == true) || (mapInt.ContainsKey(Key) == true) || (mapDouble.ContainsKey(Key) == true) || (mapFloat.ContainsKey(Key) == true) || (mapBool.ContainsKey(Key) == true) || (mapDateTime.ContainsKey(Key) == true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each SetItem overload only overwrites an existing entry in its own map. Overload
        /// resolution uses the argument's static type, so SetItem(key, 5) targets the int map even
        /// if the key was added as a float, and throws there.
        /// </summary>
        public void SetItem(string Key, string Value)
        {
            if (mapString.ContainsKey(Key) == true)
            {
                mapString[Key] = Value;
            }
            else
            {
                throw new Exception("The string Key \"" + Key + "\" does not exist");
            }
        }

        public void SetItem(string Key, int Value)
        {
            if (mapInt.ContainsKey(Key) == true)
            {
                mapInt[Key] = Value;
            }
            else
            {
                throw new Exception("The int Key \"" + Key + "\" does not exist");
            }
        }

        public void SetItem(string Key, double Value)
        {
            if (mapDouble.ContainsKey(Key) == true)
            {
                mapDouble[Key] = Value;
            }
            else
            {
                throw new Exception("The double Key \"" + Key + "\" does not exist");
            }
        }

        public void SetItem(string Key, float Value)
        {
            if (mapFloat.ContainsKey(Key) == true)
            {
                mapFloat[Key] = Value;
            }
            else
            {
                throw new Exception("The float Key \"" + Key + "\" does not exist");
            }
        }

        public void SetItem(string Key, bool Value)
        {            
            if (mapBool.ContainsKey(Key) == true)
            {
                mapBool[Key] = Value;
            }
            else
            {
                throw new Exception("The Bool Key \"" + Key + "\" does not exist");
            }
        }

        public void SetItem(string Key, DateTime Value)
        {
            if (mapDateTime.ContainsKey(Key) == true)
            {
                mapDateTime[Key] = Value;
            }
            else
            {
                throw new Exception("The DateTime Key \"" + Key + "\" does not exist");
            }

        }

        /// <summary>
        /// Each AddItem overload creates a new entry in its own map and throws if that map already
        /// has the key. A second run of a setup routine such as LocalDatabase.Initialize on the
        /// same instance therefore fails at the first repeated key.
        /// </summary>
        public void AddItem(string Key, string Value)
        {
            if (mapString.ContainsKey(Key) == false)
            {
                mapString.Add(Key, Value);
            }
            else
            {
                throw new Exception("The string Key \"" + Key + "\" already exists");
            }
        }

        public void AddItem(string Key, int Value)
        {
            if (mapInt.ContainsKey(Key) == false)
            {
                mapInt.Add(Key, Value);
            }
            else
            {
                throw new Exception("The int Key \"" + Key + "\" already exists");
            }
        }

        public void AddItem(string Key, double Value)
        {
            if (mapDouble.ContainsKey(Key) == false)
            {
                mapDouble.Add(Key, Value);
            }
            else
            {
                throw new Exception("The double Key \"" + Key + "\" already exists");
            }
        }

        public void AddItem(string Key, float Value)
        {
            if (mapFloat.ContainsKey(Key) == false)
            {
                mapFloat.Add(Key, Value);
            }
            else
            {
                throw new Exception("The float Key \"" + Key + "\" already exists");
            }
        }

        public void AddItem(string Key, bool Value)
        {
            if (mapBool.ContainsKey(Key) == false)
            {
                mapBool.Add(Key, Value);
            }
            else
            {
                throw new Exception("The Bool Key \"" + Key + "\" already exists");
            }
        }

        public void AddItem(string Key, DateTime Value)
        {
            if (mapDateTime.ContainsKey(Key) == false)
            {
                mapDateTime.Add(Key, Value);
            }
            else
            {
                throw new Exception("The DateTime Key \"" + Key + "\" already exists!");
            }
        }

        /// <summary>
        /// Each GetItem method reads only its own map. A missing key throws an exception whose
        /// message leaves out the key name, unlike the Set and Add messages.
        /// </summary>
        public string GetItemString(string Key)
        {
            if (mapString.ContainsKey(Key) == true)
            {
                return mapString[Key];
            }
            throw new Exception("Item does not exist");
        }

        public int GetItemInt(string Key)
        {
            if (mapInt.ContainsKey(Key) == true)
            {
                return mapInt[Key];
            }
            throw new Exception("Item does not exist");
        }

        public bool GetItemBool(string Key)
        {
            if (mapBool.ContainsKey(Key) == true)
            {
                return mapBool[Key];
            }
            throw new Exception("Item does not exist");
        }

        public double GetItemDouble(string Key)
        {
            if (mapDouble.ContainsKey(Key) == true)
            {
                return mapDouble[Key];
            }
            throw new Exception("Item does not exist");
        }

        public float GetItemFloat(string Key)
        {
            if (mapFloat.ContainsKey(Key) == true)
            {
                return mapFloat[Key];
            }
            throw new Exception("Item does not exist");
        }

        public DateTime GetItemDateTime(string Key)
        {
            if (mapDateTime.ContainsKey(Key) == true)
            {
                return mapDateTime[Key];
            }
            throw new Exception("Item does not exist");
        }

        /// <summary>
        /// Removes every entry from all six maps. After this, Set and Get throw for every key until
        /// AddItem runs again, and the Add methods can run again without duplicate-key errors.
        /// </summary>
        public void Clear()
        {
            mapString.Clear();
            mapInt.Clear();
            mapDouble.Clear();
            mapFloat.Clear();
            mapBool.Clear();
            mapDateTime.Clear();
        }
    }
}
