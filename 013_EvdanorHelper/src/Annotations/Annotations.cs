// ReSharper disable All
using System.Diagnostics.CodeAnalysis;

namespace Evdanor.Helper.Annotations
{
    /// <summary>
    /// Indicates that the marked parameter is a value provider (for instance, a public
    /// read-only static property).
    /// </summary>
    [AttributeUsage(
      AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field,
      AllowMultiple = true)]
    public sealed class ValueProviderAttribute : Attribute
    {
        /// <summary>
        /// Name identifies the value provider the marked element draws its values from.
        /// </summary>
        public ValueProviderAttribute([NotNull] string name)
        {
            Name = name;
        }

        [NotNull] public string Name { get; }
    }

    /// <summary>
    /// Indicates that the function argument should be a string literal and match one of the parameters
    /// of the caller function.
    /// For example, ReSharper annotates the parameter of <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <example><code>
    /// void Foo(string param) {
    ///   if (param == null)
    ///     throw new ArgumentNullException(nameof(param)); // No warning
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute { }

    /// <summary>
    /// Indicates that marked element should be localized or not.
    /// </summary>
    /// <example><code>
    /// [LocalizationRequiredAttribute(true)]
    /// public class Foo {
    ///   private string str = "my string"; // Warning: Localizable string
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// With no argument, the element is marked as needing localization.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; }
    }

    /// <summary>
    /// Marks types whose values should be compared with Equals rather than the == operator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }

    /// <summary>
    /// When applied to a target attribute, specifies a requirement for any type marked
    /// with the target attribute to implement or inherit specific type or types.
    /// </summary>
    /// <example><code>
    /// [BaseTypeRequired(typeof(IComponent)] // Specify requirement
    /// public class ComponentAttribute : Attribute { }
    /// 
    /// [Component] // ComponentAttribute requires implementing IComponent interface
    /// public class MyComponent : IComponent { }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }

        [NotNull] public Type BaseType { get; }
    }

    /// <summary>
    /// Marks a parameter that the called method uses only while the call runs, for example an
    /// enumerable it consumes at once and does not keep.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InstantHandleAttribute : Attribute { }

    /// <summary>
    /// Indicates that the method is pure - it's invocation doesn't cause any effects.
    /// Calls to such method are useless and R# produce warning about that.
    /// </summary>
    /// <example><code>
    /// [Pure] int Multiply(int x, int y) => x * y;
    /// 
    /// void M() {
    ///   Multiply(123, 42); // Warning: Return value of pure method is not used
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : Attribute { }

    /// <summary>
    /// Marks a method whose body serves as a source template for code completion, not as code that
    /// is called.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SourceTemplateAttribute : Attribute { }

    /// <summary>
    /// Allows specifying a specific format for the the Razor Area
    /// </summary>
    /// 
    /// <remarks>
    /// ASP MVC supports "areas", allowing different sections of a large site
    /// to be sectioned off into a relatively independent site structure.
    /// These areas do not add actions to the site, but provide their own controllers and views.
    /// Razor does not define a standard area folder structure,
    /// so this allows it to be defined, additively, through this attribute.
    /// Note, N should be replaced by the area (which can be: Area, Areas, AREA, Areas_EN, Areas-en, whatever fits the site).
    /// </remarks>
    /// <example><code>
    /// [AspMvcAreaMasterLocationFormat("~/N/Views/{1}/{0}.cshtml")]
    /// [AspMvcAreaPartialViewLocationFormat("~/N/Views/{1}/{0}.cshtml")]
    /// [AspMvcAreaPartialViewLocationFormat("~/N/Views/Shared/{0}.cshtml")]
    /// [AspMvcAreaViewLocationFormat("~/N/Views/{1}/{0}.cshtml")]
    /// [AspMvcAreaViewLocationFormat("~/N/Views/Shared/{0}.cshtml")]
    /// </code></example>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class AspMvcAreaMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Format holds a location pattern in which {0} and {1} are replaced when views are looked
        /// up, as in the example above.
        /// </summary>
        public AspMvcAreaMasterLocationFormatAttribute([NotNull] string format)
        {
            Format = format;
        }

        [NotNull] public string Format { get; }
    }
}
