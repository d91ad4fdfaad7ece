namespace dalbelix.data.model
{
    /// <summary>
    /// Extension forms of the ArmyHelper methods the code calls on an Army value.
    /// </summary>
    public static class ArmyExt
    {
        public static bool isArmyUnderConcealment(this Army self)
        {
            return ArmyHelper.isArmyUnderConcealment(self);
        }

        public static int getCapturedResourcesForFild(this Army self)
        {
            return ArmyHelper.getCapturedResourcesForFild(self);
        }
    }
}
