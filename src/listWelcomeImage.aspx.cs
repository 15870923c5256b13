/*
 * Lists the welcome images of one product level, taken from the productLevelId query value. It
 * also points the add link at the add page for that same level.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
using ClsService;

public class WelcomeImage_listWelcomeImage : System.Web.UI.Page
{
    protected HtmlAnchor addLink;
    protected Repeater rptWelcomeImage;

    private CDBUtil db = new CDBUtil();
    private WelcomeImageService welcomeService = new WelcomeImageService();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing productLevelId converts to 0 and selects level 0, while a non-numeric value
        // throws FormatException.
        int productLevelId = Convert.ToInt32(Request.QueryString.Get("productLevelId"));
        MySqlConnection conn = db.EstablishConnection(
            System.Web.Configuration.WebConfigurationManager.AppSettings["DBServer"],
            System.Web.Configuration.WebConfigurationManager.AppSettings["DBName"]);

        addLink.HRef = "addWelcomeImage.aspx?page=add&productLevelId=" + productLevelId;
        rptWelcomeImage.DataSource = welcomeService.getWelcomeImageByProductLevelID(db, conn, productLevelId);
        // This runs on every request, postbacks included, so the list is read and bound each time.
        rptWelcomeImage.DataBind();
    }
}
