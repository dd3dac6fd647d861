namespace HxData.Model
{
    /// <summary>Model numbers within a family that the code singles out.</summary>
    public static class Families
    {
        public enum UX
        {
            E = 5,
        }
    }
}
