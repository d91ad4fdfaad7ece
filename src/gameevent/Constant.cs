namespace dalbelix.gameevent
{
    /// <summary>
    /// Constants of the game events; PaymentHelper imports the class under the alias
    /// GameEventConstant and reads none of it.
    /// </summary>
    public static class Constant
    {
    }
}
