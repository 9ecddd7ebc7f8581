using System.Web.UI.WebControls;

namespace FTWebControl
{
    // FT's web controls, as the page's markup registers them (Assembly="FTWebControl").
    public class FTWebLabel : Label { }

    public class FTWebButton : Button { }

    public class FTWebLinkButton : LinkButton { }

    public class FTWebLiteral : Literal { }
}
