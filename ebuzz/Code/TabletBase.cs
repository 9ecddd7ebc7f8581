namespace eBuzz
{
    // Base page of eBuzz's tablet pages.
    public class TabletBase : System.Web.UI.Page
    {
    }
}
