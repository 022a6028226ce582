using System;
using System.Collections.Generic;

namespace FlowRight.Validation.Context;

/// <summary>
/// Provides context information during validation execution
/// </summary>
public interface IValidationContext
{
    /// <summary>
    /// Object being validated (may differ from target in nested validation)
    /// </summary>
    object RootObject { get; }

    /// <summary>
    /// Get the root object as strongly-typed
    /// </summary>
    T GetRootObject<T>() where T : class;

    /// <summary>
    /// Service provider for dependency injection
    /// </summary>
    IServiceProvider ServiceProvider { get; }

    /// <summary>
    /// Get a service from the service provider
    /// </summary>
    T GetService<T>() where T : class;

    /// <summary>
    /// Custom validation data
    /// </summary>
    IReadOnlyDictionary<string, object> CustomData { get; }

    /// <summary>
    /// Set custom data
    /// </summary>
    void SetCustomData(string key, object value);

    /// <summary>
    /// Get custom data
    /// </summary>
    T GetCustomData<T>(string key);

    /// <summary>
    /// Check if custom data exists
    /// </summary>
    bool HasCustomData(string key);

    /// <summary>
    /// Remove custom data
    /// </summary>
    bool RemoveCustomData(string key);

    /// <summary>
    /// Create a child context for nested object validation
    /// </summary>
    IValidationContext CreateChildContext(object childObject, string propertyName = null);

    /// <summary>
    /// Get the current property path (e.g., "User.Addresses[0].Street")
    /// </summary>
    string GetCurrentPropertyPath();

    /// <summary>
    /// Parent context if this is a child context
    /// </summary>
    IValidationContext Parent { get; }

    /// <summary>
    /// List of rules that have been executed
    /// </summary>
    IReadOnlyList<string> GetExecutedRules();

    /// <summary>
    /// Record that a rule has been executed
    /// </summary>
    void RecordRuleExecution(string ruleIdentifier, string propertyName, bool success);
}
