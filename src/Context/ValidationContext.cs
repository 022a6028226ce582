/*
 * Holds the state for one validation run: the object under validation, an optional service
 * provider, a string-keyed custom data store and a list of executed rule identifiers. Child
 * contexts made through CreateChildContext reuse their parent's dictionary and list. Data written
 * or rules recorded at any depth are therefore visible from the root. Each child keeps its own
 * object and its own dotted property path.
 */
using System;
using System.Collections.Generic;

namespace FlowRight.Validation.Context;

/// <summary>
/// Validation context; a root and its child contexts share custom data and executed rules
/// </summary>
public class ValidationContext : IValidationContext
{
    private readonly Dictionary<string, object> customData = new();
    private readonly List<string> executedRules = new();
    private readonly string propertyPath = "";

    /// <summary>
    /// Creates a root context for the object under validation
    /// </summary>
    public ValidationContext(object rootObject, IServiceProvider serviceProvider = null)
    {
        RootObject = rootObject;
        ServiceProvider = serviceProvider;
    }

    private ValidationContext(object childObject, ValidationContext parent, string path)
        : this(childObject, parent.ServiceProvider)
    {
        Parent = parent;
        propertyPath = path;
        // The child takes the parent's collections in place of the fresh ones from the field
        // initializers, and this is what shares custom data and executed rules across the tree.
        customData = parent.customData;
        executedRules = parent.executedRules;
    }

    public object RootObject { get; }

    public T GetRootObject<T>() where T : class => RootObject as T;

    public IServiceProvider ServiceProvider { get; }

    public T GetService<T>() where T : class => ServiceProvider?.GetService(typeof(T)) as T;

    public IReadOnlyDictionary<string, object> CustomData => customData.AsReadOnly();

    public void SetCustomData(string key, object value) => customData[key] = value;

    /// <summary>
    /// Returns default when the key is missing or the stored value is not a T, so a stored 5 read
    /// as string gives null.
    /// </summary>
    public T GetCustomData<T>(string key) => customData.TryGetValue(key, out var value) && value is T typed ? typed : default;

    public bool HasCustomData(string key) => customData.ContainsKey(key);

    public bool RemoveCustomData(string key) => customData.Remove(key);

    /// <summary>
    /// A null or empty name keeps the parent's path. Otherwise the name is joined with a dot, so
    /// "User" then "Street" gives "User.Street", and at the root's empty path the name stands
    /// alone.
    /// </summary>
    public IValidationContext CreateChildContext(object childObject, string propertyName = null) =>
        new ValidationContext(childObject, this, string.IsNullOrEmpty(propertyName) ? propertyPath
            : propertyPath.Length == 0 ? propertyName : $"{propertyPath}.{propertyName}");

    public string GetCurrentPropertyPath() => propertyPath;

    public IValidationContext Parent { get; }

    public IReadOnlyList<string> GetExecutedRules() => executedRules.AsReadOnly();

    /// <summary>
    /// Only the identifier is stored, appended in call order, so a rule run twice appears twice.
    /// </summary>
    public void RecordRuleExecution(string ruleIdentifier, string propertyName, bool success) => executedRules.Add(ruleIdentifier);
}
