/*
 * Four sbyte-backed field modifier codes, numbered 0 through 3.
 */
namespace dalbelix.data.model
{
    public enum DynamicDataFieldModifiers : sbyte
    {
        Update = 0,
        Delete = 1,
        DeleteWithAnd = 2,
        DeleteWithOr = 3
    };
}
