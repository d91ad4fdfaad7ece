namespace dalbelix.quest
{
    /// <summary>
    /// Constants of the quest engine; PaymentHelper imports the class under the alias QuestConstant
    /// and reads none of it.
    /// </summary>
    public static class Constant
    {
    }
}
