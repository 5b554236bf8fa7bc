/*
 * ReflectionCacheEntry builds a name-to-field map of a type's instance fields, listing
 * auto-property backing fields under their property name. UIMessage pairs an int id with an object
 * payload. MessageMap is a static registry from int ids to Types and to MessageHandles. Each of
 * its dictionaries is locked on itself around every access. Its lookups return null or false when
 * an id is absent.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

using MsgPack;

namespace MsgPack
{
    #region ReflectionCacheEntry
    public class ReflectionCacheEntry
    {
        /// <summary>
        /// These flags cover both public and non-public instance fields; static fields are not
        /// included.
        /// </summary>
        const BindingFlags FieldBindingFlags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
            BindingFlags.GetField | BindingFlags.SetField;

        public ReflectionCacheEntry(Type t)
        {
            FieldInfo[] fields = t.GetFields(FieldBindingFlags);

            // The capacity equals the field count, since each field adds at most one key.
            IDictionary<string, FieldInfo> fieldMap = new Dictionary<string, FieldInfo>(fields.Length);

            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo info = fields[i];
                String member_name = info.Name;
                // key processing for automatically implemented properties (if applies)

                if (member_name[0] == '<')
                {
                    // Name of a automatically generated field for some automatically implemented property
                    // is mangled with brackets. '<key>k_BackingField'
                    int trailing_bracket;
                    // For example, "<Count>k__BackingField" has '>' at index 6, so Substring(1, 5)
                    // yields "Count". The check for a value > 1 leaves a name like "<>x"
                    // unchanged, because it would leave an empty key.
                    if ((trailing_bracket = member_name.IndexOf('>')) > 1)
                    {
                        // Cut the name using known pattern
                        member_name = member_name.Substring(1, trailing_bracket - 1);
                    }
                }

                // The indexer is used rather than Add, so a repeated key keeps the last field seen
                // instead of throwing.
                fieldMap[member_name] = info;
            }
            FieldMap = fieldMap;
        }

        public IDictionary<string, FieldInfo> FieldMap
        {
            get;
            private set;
        }
    }
    #endregion

    public class UIMessage
    {
        public int mid;
        
        public object mobj;
    }

    public static class MessageMap
    {
        /// <summary>
        /// _cache maps ids to Types and _handles maps ids to handles; each lock guards only its own
        /// dictionary.
        /// </summary>
        private static Dictionary<int, Type> _cache;
        private static Dictionary<int, MessageHandle> _handles;

        static MessageMap()
        {
            _cache = new Dictionary<int, Type>();
            _handles = new Dictionary<int, MessageHandle>();
        }

        public static MessageHandle GetHandle(int id)
        {
            // The lock covers only the lookup; an unknown id falls through to return null.
            lock (_handles)
            {
                MessageHandle mh = null;

                if (_handles.TryGetValue(id, out mh))
                {
                    return mh;
                }
            }

            return null;
        }

        public static Type GetType(int id)
        {
            lock (_cache)
            {            
                Type type = null;

                if (_cache.TryGetValue(id, out type))
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// This matches GetType(id) != null under the same lock.
        /// </summary>
        public static bool Lookup(int id)
        {
            lock (_cache)
            {
                Type type = null;

                if (_cache.TryGetValue(id, out type))
                    return true; // found
            }

            return false;
        }

        /// <summary>
        /// Removing an id that is not present does nothing.
        /// </summary>
        public static void RemoveType(int id)
        {
            lock (_cache)
            {
                _cache.Remove(id);
            }
        }

        /// <summary>
        /// Only the type map is emptied; registered handles stay.
        /// </summary>
        public static void Clear()
        {
            lock (_cache)
            {
                _cache.Clear();
            }
        }
    }
}
