using System.Threading.Tasks;

namespace FlowRight.Validation.Rules;

/// <summary>
/// Represents a validation rule that can check a value and return an error message.
/// </summary>
/// <typeparam name="T">The type of value to validate.</typeparam>
public interface IRule<in T>
{
    /// <summary>
    /// Validates the specified value according to the rule's criteria.
    /// </summary>
    /// <param name="value">The value to validate.</param>
    /// <param name="displayName">The display name of the field being validated.</param>
    /// <returns>
    /// An error message if the validation fails; otherwise, <see langword="null"/>.
    /// </returns>
    string Validate(T value, string displayName);
}

/// <summary>
/// Extended rule interface that provides validation context information
/// </summary>
public interface IContextAwareRule<in T> : IRule<T>
{
    /// <summary>
    /// Validates with additional context information
    /// </summary>
    string Validate(T value, string displayName, Context.IValidationContext context);
}

/// <summary>
/// Async version of context-aware rule
/// </summary>
public interface IAsyncContextAwareRule<in T>
{
    /// <summary>
    /// Asynchronously validates with context information
    /// </summary>
    Task<string> ValidateAsync(T value, string displayName, Context.IValidationContext context);
}
