namespace IxdeTec
{
    /// <summary>
    /// The pressure-equipment category of a unit, declared in rising severity: the classifier keeps
    /// the stricter of two categories by comparing their values. SEP (sound engineering practice)
    /// is below every numbered category.
    /// </summary>
    public enum CeCategory
    {
        SEP,
        Category1,
        Category2,
        Category3,
        Category4,
        Category5
    }

    /// <summary>
    /// The conformity assessment module that goes with a category.
    /// </summary>
    public enum Module
    {
        SEP,
        A,
        A1,
        B,
        B1,
        D1,
        E1,
        G,
        H,
        H1,
        B_F,
        B_D,
        B1_F,
        B_C1,
        B1_D,
        B_E
    }
}
