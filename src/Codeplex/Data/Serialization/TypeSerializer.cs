/*
 * Caches a TypeMetadata for each Type and a compiled enum parser for each enum type, in two
 * Hashtables. Each lookup checks ContainsKey outside the lock and writes under the lock, so two
 * threads that miss at the same time may both build an entry, and the last write stays.
 */
using System;
using System.Collections;

namespace Codeplex.Data.Serialization
{
    public class TypeSerializer
    {
        public TypeMetadata GetTypeMetadata(Type type)
        {
            if (!this.typeMetadataCache.ContainsKey(type))
            {
                lock (this.typeMetadataCache)
                {
                    this.typeMetadataCache[type] = new TypeMetadata(type);
                }
            }
            return (TypeMetadata)this.typeMetadataCache[type];
        }

        public object ParseEnum(Type enumType, string value)
        {
            if (enumType == null) throw new ArgumentNullException("enumType is required");
            // Every enum type derives from Enum and passes this check, while System.Enum itself
            // does not.
            if (!enumType.IsSubclassOf(typeof(Enum))) throw new ArgumentException(string.Format("Type is not Enum: {0}", enumType));

            return this.GetParseEnum(enumType)(value);
        }

        /// <summary>
        /// Loading and caching delegates serializing string to enum.
        /// </summary>
        /// <param name="enumType">Enum type</param>
        /// <returns>Function defined by type enumType with the string.</returns>
        private Func<string, object> GetParseEnum(Type enumType)
        {
            if (!this.parseEnumCache.ContainsKey(enumType))
            {
                lock (this.parseEnumCache)
                {
                    // The compiled delegate is built once per enum type, and later ParseEnum calls
                    // reuse it.
                    this.parseEnumCache[enumType] = EnumExtensions.CreateParseEnum(enumType);
                }
            }

            return (Func<string, object>)this.parseEnumCache[enumType];
        }

        // Type -> TypeMetadata
        private readonly Hashtable typeMetadataCache = new Hashtable();

        // Type -> string -> Enum
        private readonly Hashtable parseEnumCache = new Hashtable();
    }
}
