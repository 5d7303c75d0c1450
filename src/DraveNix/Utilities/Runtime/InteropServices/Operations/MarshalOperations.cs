/*
 * Picks and caches one marshalling helper per element type, so callers can move arrays to and from
 * unmanaged memory without knowing whether the type is primitive or a structure. The non-generic
 * GetDefault and the typed Default property share one cache keyed by Type. On a miss, a Factory
 * tries the primitive classes and falls back to MarshalStructOperations. The Array overloads in
 * MarshalOperations<T> cast to T[] and call the typed overloads that each element class
 * implements.
 */
using System;
using System.Collections;

using DraveNix.Utilities.Runtime.InteropServices.Operations.Internal;

namespace DraveNix.Utilities.Runtime.InteropServices.Operations
{
    public abstract class MarshalOperations : IMarshalOperations
    {
        public static MarshalOperations GetDefault(Type type)
        {
            // This shares the cache with Default, so whichever path asks first decides the
            // instance stored for a type.
            return MarshalOperations.defaults.Get(type, Create);
        }

        private static MarshalOperations Create(Type type)
        {
            return new Factory(type).Create();
        }

        protected internal static readonly MarshalOperationsCache defaults = new MarshalOperationsCache();

        public abstract void ReadArray(IntPtr source, Array destination, int startIndex, int length);

        public abstract void WriteArray(Array source, int startIndex, IntPtr destination, int length, bool fDeleteOld);

        /// <summary>
        /// A plain cast, not a copy: the result is the same array, and it throws
        /// InvalidCastException when the element types cannot be reinterpreted.
        /// </summary>
        protected static T[] Convert<T>(Array input)
        {
            return (T[])input;
        }

        public virtual void DestroyArray(IntPtr ptr, int length)
        {
            // do nothing;
        }


        protected class Factory
        {
            private readonly Type type;

            public Factory(Type type)
            {
                this.type = type;
            }

            public virtual MarshalOperations Create()
            {
                // Only the exact types listed get the bulk Marshal.Copy path; anything else,
                // including an enum backed by Int32, goes to the structure class.
                return this.CreatePrimitive()
                    ?? this.CreateStruct();
            }

            protected MarshalOperations CreatePrimitive()
            {
                var type = this.type;
                if (type == typeof(SByte))
                    return new MarshalSByteOperations();
                if (type == typeof(Byte))
                    return new MarshalByteOperations();
                if (type == typeof(Char))
                    return new MarshalCharOperations();
                if (type == typeof(Int16))
                    return new MarshalShortOperations();
                if (type == typeof(UInt16))
                    return new MarshalUShortOperations();
                if (type == typeof(Int32))
                    return new MarshalIntOperations();
                if (type == typeof(UInt32))
                    return new MarshalUIntOperations();
                if (type == typeof(Int64))
                    return new MarshalLongOperations();
                if (type == typeof(UInt64))
                    return new MarshalULongOperations();
                if (type == typeof(Single))
                    return new MarshalFloatOperations();
                if (type == typeof(Double))
                    return new MarshalDoubleOperations();
                if (type == typeof(IntPtr))
                    return new MarshalIntPtrOperations();
                if (type == typeof(UIntPtr))
                    return new MarshalUIntPtrOperations();

                return null;
            }

            protected MarshalOperations CreateStruct()
            {
                // Builds MarshalStructOperations<T> by reflection, since here the element type is
                // known only at run time.
                return (MarshalOperations)Activator.CreateInstance(typeof(MarshalStructOperations<>).MakeGenericType(this.type));
            }
        }

        protected internal class MarshalOperationsCache
        {
            private readonly Hashtable instances = new Hashtable();

            public MarshalOperations Get(Type type, Func<Type, MarshalOperations> factory)
            {
                if (type == null)
                    throw new ArgumentNullException("type");

                // Reads happen without the lock; a miss takes the lock and looks again, so
                // concurrent first requests for one type share one stored instance.
                return this.GetInstance(type)
                    ?? this.CreateInstance(type, factory);
            }

            private MarshalOperations CreateInstance(Type type, Func<Type, MarshalOperations> factory)
            {
                lock (this.instances)
                {
                    var instance = this.GetInstance(type);
                    if (instance == null)
                    {
                        instance = factory(type);
                        // A null from the factory is not cached, so the factory is asked again on
                        // the next request for that type.
                        if (instance != null)
                        {
                            this.SetInstance(type, instance);
                        }
                    }
                    return instance;
                }
            }

            private MarshalOperations GetInstance(Type type)
            {
                return (MarshalOperations)instances[type];
            }

            private void SetInstance(Type type, MarshalOperations operations)
            {
                instances[type] = operations;
            }
        }
    }

    public abstract class MarshalOperations<T> : MarshalOperations, IMarshalOperations<T>
    {
        public static MarshalOperations<T> Default
        {
            // The cast relies on the cache holding, for typeof(T), a class derived from
            // MarshalOperations<T>, which both factories here produce.
            get { return (MarshalOperations<T>)MarshalOperations.defaults.Get(typeof(T), Create); }
        }

        private static MarshalOperations Create(Type type)
        {
            return new Factory().Create();
        }


        public override void ReadArray(IntPtr source, Array destination, int startIndex, int length)
        {
            // An array that cannot be cast to T[] fails here with InvalidCastException before any
            // memory is read.
            this.ReadArray(source, (T[])destination, startIndex, length);
        }

        public override void WriteArray(Array source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            this.WriteArray((T[])source, startIndex, destination, length, fDeleteOld);
        }

        public abstract void ReadArray(IntPtr source, T[] destination, int startIndex, int length);

        public abstract void WriteArray(T[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld);

        protected new class Factory : MarshalOperations.Factory
        {
            public Factory()
                : base(typeof(T))
            {
            }

            public override MarshalOperations Create()
            {
                // Unlike the base factory, this creates the structure class directly from T
                // without reflection.
                return this.CreatePrimitive()
                    ?? new MarshalStructOperations<T>();
            }
        }
    }
}
