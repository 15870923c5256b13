namespace ASP
{
    // the site's application class, named by Global.asax
    public class GlobalParam : System.Web.HttpApplication
    {
    }
}
