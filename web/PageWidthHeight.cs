/// <summary>
/// Fixed pixel width and height for the contact info view.
/// </summary>
public class PageWidthHeight
{
    public PageWidthHeight()
    {
    }

    public static readonly int Width_ContactInfo = 730;
    public static readonly int Height_ContactInfo = 710;
}
