using System;
using System.Linq.Expressions;

namespace Codeplex.Data
{
    // Quasi-static typing

    /// <summary>
    /// Provides methods for creating a dynamic property instance.
    /// </summary>
    public static class DynamicProperty
    {
        /// <summary>
        /// Creates a dynamic property instance.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="name">The name of the property.</param>
        /// <returns>The dynamic property instance.</returns>
        public static DynamicProperty<T> Create<T>(string name)
        {
            // Without a default, reading an undefined property throws when Get runs; Create itself
            // does not throw.
            return Create<T>(name, () => { throw new InvalidOperationException(string.Format("Object doesn't have a property: {0}", name)); });
        }

        /// <summary>
        /// Creates a dynamic property instance.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="name">The name of the property.</param>
        /// <param name="defaultValue">The default value indicates the case property is not defined.</param>
        /// <returns>The dynamic property instance.</returns>
        public static DynamicProperty<T> Create<T>(string name, T defaultValue)
        {
            // The value is captured once, so the same instance is returned on every miss; pass a
            // provider for a fresh value each time.
            return Create<T>(name, () => defaultValue);
        }

        /// <summary>
        /// Creates a dynamic property instance.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="name">The name of the property.</param>
        /// <param name="defaultValueProvider">Provides a default value indicates the case property is not defined.</param>
        /// <returns>The dynamic property instance.</returns>
        public static DynamicProperty<T> Create<T>(string name, Func<T> defaultValueProvider)
        {
            return new DynamicProperty<T>(name, defaultValueProvider);
        }
    }

    /// <summary>
    /// Represents a property of the dynamic object.
    /// </summary>
    /// <typeparam name="T">The type of the property value.</typeparam>
    public class DynamicProperty<T>
    {
        /// <summary>
        /// The property name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The property type.
        /// </summary>
        public Type Type { get { return typeof(T); } }

        /// <summary>
        /// A delegate provides the default value indicates the case property is not defined.
        /// </summary>
        public Func<T> DefaultValueProvider { get; private set; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="defaultValueProvider">Provide the default value indicates the case property is not defined.</param>
        public DynamicProperty(string name, Func<T> defaultValueProvider)
        {
            this.Name = name;
            this.DefaultValueProvider = defaultValueProvider;
        }

        /// <summary>
        /// Determine whether the property is defined.
        /// </summary>
        /// <param name="json">The target dynamic object.</param>
        /// <returns>true is the property is defined, otherwise false.</returns>
        public bool IsDefined(DynamicJson json)
        {
            return json.IsDefined(this.Name);
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="json">The target dynamic object.</param>
        /// <returns>The property value. When the property is not defined, calls DefaultValueProvider.</returns>
        public T Get(DynamicJson json)
        {
            // The provider is called only when the property is undefined, so an expensive or
            // throwing default costs nothing on a hit.
            return json.Get<T>(this.Name, this.DefaultValueProvider);
        }

        /// <summary>
        /// Gets the property value with the default value.
        /// </summary>
        /// <param name="json">The target dynamic object.</param>
        /// <param name="defaultValue">The default value indicates the case property is not defined.</param>
        /// <returns>The property value. When the property is not defined, returns the specified default value.</returns>
        public T Get(DynamicJson json, T defaultValue)
        {
            return json.Get<T>(this.Name, defaultValue);
        }

        /// <summary>
        /// Sets the property value.
        /// </summary>
        /// <param name="json">The target dynamic object.</param>
        /// <param name="value">The property value to set.</param>
        public void Set(DynamicJson json, T value)
        {
            json.Set(this.Name, value);
        }

        /// <summary>
        /// Deletes the property definition.
        /// </summary>
        /// <param name="json">The dynamic object deletes the property.</param>
        /// <returns>true is the property deleted, false is the property was not defined.</returns>
        public bool Delete(DynamicJson json)
        {
            return json.Delete(this.Name);
        }
    }
}
