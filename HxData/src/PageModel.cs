/// <summary>
/// What the report pages print in their header besides the company: the company's initials, the
/// user's initials and the model. The start and the Company options page keep the initials here.
/// </summary>
internal static partial class PageModel
{
    public static string CompanyInitials { get; set; }

    public static string UserName { get; set; }

    public static string ModelName { get; set; }
}
