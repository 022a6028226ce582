/*
 * Checks ValidationContext through xUnit facts covering typed root access, service lookup through
 * a ServiceContainer, shared custom data, dotted path building, and rule recording by a
 * context-aware rule. Each fact builds its own contexts, so no state carries between facts.
 */
using System.ComponentModel.Design;
using FlowRight.Validation.Context;
using FlowRight.Validation.Rules;
using Xunit;

namespace FlowRight.Validation.Tests;

public class ValidationContextTests
{
    /// <summary>
    /// Test rule for which positive ints pass. It returns null on success and, on failure, returns
    /// a name as the error message.
    /// </summary>
    private class PositiveRule : IContextAwareRule<int>
    {
        public string Validate(int value, string displayName) => value > 0 ? null : displayName;

        public string Validate(int value, string displayName, IValidationContext context)
        {
            context.RecordRuleExecution("Positive", displayName, value > 0);
            // The context overload records the run, then reports the context's path as the message
            // in place of the display name it was given.
            return Validate(value, context.GetCurrentPropertyPath());
        }
    }

    [Fact]
    public void RootObjectIsGivenTypedOrNull()
    {
        var context = new ValidationContext("order");
        Assert.Equal("order", context.GetRootObject<string>());
        Assert.Null(context.GetRootObject<int[]>());
    }

    [Fact]
    public void ServicesResolveThroughTheProvider()
    {
        var services = new ServiceContainer();
        services.AddService(typeof(string), "clock");
        // The private child constructor passes the parent's provider on, so the lookup works from
        // a child.
        var child = new ValidationContext(1, services).CreateChildContext(2);
        Assert.Equal("clock", child.GetService<string>());
        Assert.Null(new ValidationContext(1).GetService<string>());
    }

    [Fact]
    public void CustomDataIsSharedAndTyped()
    {
        var root = new ValidationContext(1);
        root.CreateChildContext(2).SetCustomData("Key", 5);
        Assert.Equal(5, root.CustomData["Key"]);
        Assert.Equal(5, root.GetCustomData<int>("Key"));
        // A missing key yields default(int), which is 0.
        Assert.Equal(0, root.GetCustomData<int>("Missing"));
        Assert.True(root.RemoveCustomData("Key"));
        Assert.False(root.HasCustomData("Key"));
    }

    [Fact]
    public void ChildContextsBuildThePropertyPath()
    {
        var root = new ValidationContext(1);
        var street = root.CreateChildContext(2, "User").CreateChildContext(3, "Addresses[0]").CreateChildContext(4, "Street");
        Assert.Equal("User.Addresses[0].Street", street.GetCurrentPropertyPath());
        // A child's RootObject is the object passed to that child, not the root's object.
        Assert.Equal(4, street.RootObject);
        Assert.Same(root, street.Parent.Parent.Parent);
    }

    [Fact]
    public void RulesRunAgainstTheContextAndAreRecorded()
    {
        var root = new ValidationContext(1);
        var child = root.CreateChildContext(2, "User").CreateChildContext(3);
        var rule = new PositiveRule();
        Assert.Null(rule.Validate(3, "Count", child));
        // The grandchild was made without a name, so it keeps the path "User", and that path
        // becomes the failure message in place of "Count".
        Assert.Equal("User", rule.Validate(0, "Count", child));
        // Both calls ran on the grandchild yet show up on the root, because the list is shared.
        Assert.Equal(new[] { "Positive", "Positive" }, root.GetExecutedRules());
    }
}
