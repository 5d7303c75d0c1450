/*
 * Wraps a Type and caches its ordered PropertyMetadata list on first use. The readable and
 * writable views are filtered from that cached array on each call, using CanRead and CanWrite.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Codeplex.Data.Serialization
{
    public class TypeMetadata
    {
        public Type Type { get; private set; }

        public TypeMetadata(Type type)
        {
            this.Type = type;
        }

        public IEnumerable<PropertyMetadata> GetReadableProperties()
        {
            return this.GetProperties(false);
        }

        public IEnumerable<PropertyMetadata> GetWritableProperties()
        {
            return this.GetProperties(true);
        }

        private IEnumerable<PropertyMetadata> GetProperties(bool writable)
        {
            return this.GetProperties()
                    .Where(pd => writable ? pd.CanWrite() : pd.CanRead());
        }

        private IEnumerable<PropertyMetadata> GetProperties()
        {
            if (this.properties == null)
            {
                // ToArray materializes the sorted sequence, so reflection and sorting run only on
                // the first call.
                this.properties = PropertyMetadata.Create(this).ToArray();
            }
            return this.properties;
        }

        private PropertyMetadata[] properties;
    }
}
