/*
 * Adds or edits a welcome image record for one product level. On first load it reads page, id and
 * productLevelId from the query string, then fills the ID box, a checkbox list of that level's
 * products, the ordering box and, when editing, an image preview. On submit it saves any uploaded
 * image under the application folder and inserts or updates the record through
 * WelcomeImageService, then returns to the list page. Every request first opens the shared
 * connection in connectDB and loads label text through callLanguageXml, and every helper reuses db
 * and conn. Submitting an edit without a new file reads the old image name back out of the
 * showImageName markup written on the first load.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
using ClsModel;
using ClsService;
using pRoMiSeLanguage;

public class WelcomeImage_addWelcomeImage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Label Label1;
    protected Label Label2;
    protected TextBox txtWelcomeImageID;
    protected HtmlGenericControl picture1;
    protected HtmlTableRow trShowPic;
    protected HtmlGenericControl showImageName;
    protected HtmlTableRow trShowPicName;
    protected Label Label3;
    protected FileUpload txtImageLink1;
    protected Label Label5;
    protected CheckBoxList chkListMenu;
    protected Panel panel1;
    protected Label Label4;
    protected TextBox txtItemOrder;
    protected Button btnSubmit;
    protected HtmlInputButton btnCancel;
    protected HtmlGenericControl previousPage;
    protected HtmlForm frmAddWelcomeImage;

    /// <summary>
    /// db, conn and the three services are shared by every helper; conn is replaced on each request
    /// by connectDB.
    /// </summary>
    private CDBUtil db = new CDBUtil();
    private MySqlConnection conn = new MySqlConnection();
    private WelcomeImageService welcomeService = new WelcomeImageService();
    private ProductLevelService productLevelService = new ProductLevelService();
    private ProductsService productService = new ProductsService();

    private ClsWelcomeImageModel welcomeModel = new ClsWelcomeImageModel();
    private ClsProductLevelModel productLevelModel = new ClsProductLevelModel();
    private ClsProductsModel productModel = new ClsProductsModel();

    /// <summary>
    /// A relative folder used both as a URL below "../" and as a physical path under the
    /// application root; Page_Load sets it before the preview or the submit handler uses it.
    /// </summary>
    private string FolderName = "";

    // label language
    private string txtPrevPage = "";
    private string txtShowPicName = "";

    /// <summary>
    /// Typed access to the request's profile and application objects by casting what Context holds.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected ASP.GlobalParam ApplicationInstance
    {
        get
        {
            return (ASP.GlobalParam)Context.ApplicationInstance;
        }
    }

    protected void connectDB()
    {
        // Both DBServer and DBName app settings must exist, otherwise ToString on the missing
        // value throws.
        string DBServer = System.Web.Configuration.WebConfigurationManager.AppSettings["DBServer"].ToString();
        string DBName = System.Web.Configuration.WebConfigurationManager.AppSettings["DBName"].ToString();
        conn = db.EstablishConnection(DBServer, DBName);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Language 2 is the default when the session has none, so language loading can always run.
        if (Session["LangID"] == null)
        {
            Session["LangID"] = 2;
        }

        FolderName = "Resources/Shop/WelcomeImage";

        if (Session["LangID"] != null)
        {
            connectDB();
            callLanguageXml();

            if (!Page.IsPostBack)
            {
                string page = "";
                int id = 0;
                int productLevelId = 0;

                if (Request.QueryString.Get("page") != null)
                {
                    page = Request.QueryString.Get("page");
                }

                if (page == "edit")
                {
                    // Only edit reads an id; a missing id converts to 0, and non-numeric text
                    // throws FormatException.
                    id = Convert.ToInt32(Request.QueryString.Get("id"));
                }

                if (Request.QueryString.Get("productLevelId") != null)
                {
                    productLevelId = Convert.ToInt32(Request.QueryString.Get("productLevelId"));
                }

                // Each helper queries the record on its own, so each assumes the id exists when
                // editing.
                createTxtWelcomeImageID(page, id);
                createChkListMenu(page, id, productLevelId);
                createTxtItemOrder(page, id);

                if (page == "edit")
                { createShowPicture(page, id); }
                else
                {
                    // When adding there is no stored image, so both preview rows are hidden.
                    trShowPic.Style.Add("display", "none");
                    trShowPicName.Style.Add("display", "none");
                }

                // The back link keeps productLevelId so the list reopens on the same level; the
                // value is an int, so it adds no markup.
                previousPage.InnerHtml = "<a href='listWelcomeImage.aspx?productLevelId=" +
                    productLevelId + "'><< " + txtPrevPage + "</a>";
            }
        }
    }

    /// <summary>
    /// Add shows the current maximum ID plus one, e.g. a maximum of 7 shows 8; edit shows the
    /// stored ID; any other page value leaves 0. Both branches expect the service to return at
    /// least one row.
    /// </summary>
    protected void createTxtWelcomeImageID(string page, int id)
    {
        List<ClsWelcomeImageModel> welcomeModel = new List<ClsWelcomeImageModel>();
        int welcomeImageID = 0;

        if (page == "add")
        {
            welcomeModel = welcomeService.getMaxWelcomeImageID(db, conn);
            welcomeImageID = welcomeModel[0].WelcomeImageID + 1;
        }
        else if (page == "edit")
        {
            welcomeModel = welcomeService.getWelcomeImage(db, conn, id);
            welcomeImageID = welcomeModel[0].WelcomeImageID;
        }

        txtWelcomeImageID.Text = welcomeImageID.ToString();
    }

    protected void createChkListMenu(string page, int id, int productLevelId)
    {
        List<ClsProductsModel> productModel = productService.getProductsByProductLevelID(db, conn, productLevelId);
        List<ClsWelcomeImageModel> welcomeModel = new List<ClsWelcomeImageModel>();

        string[] prodIDArray = null;

        for (int i = 0; i < productModel.Count; i++)
        {
            // Each item shows ProductName1 and carries ProductID as its value, which is what the
            // submit handler joins into ProductIDList.
            chkListMenu.Items.Insert(i, productModel[i].ProductName1);
            chkListMenu.Items[i].Value = productModel[i].ProductID.ToString();
        }

        if (page == "edit")
        {
            welcomeModel = welcomeService.getWelcomeImage(db, conn, id);
            string productIDList = welcomeModel[0].ProductIDList;
            // The stored list is comma separated, so "3,5" ticks the items with values 3 and 5;
            // matching is exact string equality, so an entry such as " 5" ticks nothing.
            prodIDArray = productIDList.Split(',');

            for (int i = 0; i < chkListMenu.Items.Count; i++)
            {
                for (int j = 0; j < prodIDArray.Length; j++)
                {
                    if (chkListMenu.Items[i].Value == prodIDArray[j])
                    {
                        chkListMenu.Items[i].Selected = true;
                    }
                }
            }
        }
    }

    protected void createTxtItemOrder(string page, int id)
    {
        List<ClsWelcomeImageModel> welcomeModel = new List<ClsWelcomeImageModel>();
        // New records default to ordering 0.
        txtItemOrder.Text = "0";

        if (page == "edit")
        {
            welcomeModel = welcomeService.getWelcomeImage(db, conn, id);
            txtItemOrder.Text = welcomeModel[0].Ordering.ToString();
        }
    }

    protected void createShowPicture(string page, int id)
    {
        List<ClsWelcomeImageModel> welcomeModel = new List<ClsWelcomeImageModel>();

        if (page == "edit")
        {
            welcomeModel = welcomeService.getWelcomeImage(db, conn, id);

            // Spaces become underscores to match the name under which uploads are saved on submit.
            if (welcomeModel[0].ImageFileName.Replace(" ", "_").Trim() != "" && welcomeModel[0].ImageFileName.Replace(" ", "_").Trim() != null) //have file to show
            {
                picture1.InnerHtml = "<img src='../" + FolderName + "/" +
                    HttpUtility.HtmlEncode(welcomeModel[0].ImageFileName.Replace(" ", "_").Trim()) + "' height='100px' width='100px' style='border-style: none' />";
                // The text before "&nbsp;" is the encoded file name that the submit handler reads
                // back; the close icon reloads this page with clearpic=1.
                showImageName.InnerHtml = HttpUtility.HtmlEncode(welcomeModel[0].ImageFileName.Replace(" ", "_").Trim()) +
                    "&nbsp;<a href='addWelcomeImage.aspx?page=edit&productLevelId=" + welcomeModel[0].ProductLevelID +
                    "&id=" + welcomeModel[0].WelcomeImageID + "&clearpic=1'><img src='../images/icon_close.png' height='25px' width='25px' style='border-style: none' /></a>";
            }
            else //don't have file to show
            {
                trShowPic.Style.Add("display", "none");
                showImageName.InnerHtml = txtShowPicName;
            }

            // clearpic overrides the preview even when a file name is stored, showing the
            // placeholder text instead.
            if (Request.QueryString.Get("clearpic") != null) //clear cross pic
            {
                trShowPic.Style.Add("display", "none");
                showImageName.InnerHtml = txtShowPicName;
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        ClsWelcomeImageModel welcomeModel = new ClsWelcomeImageModel();
        List<ClsWelcomeImageModel> welcomeList = new List<ClsWelcomeImageModel>();

        string page = "";
        string dir = Request.PhysicalApplicationPath + FolderName;

        if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);

        if (Request.QueryString.Get("page") != null)
        {
            page = Request.QueryString.Get("page");
        }

        string welcomeImageID = ""; // (hidden) welcomeImageID
        string imageFileName = ""; // (input file) txtImageLink1
        string productIDList = ""; // (checkboxlist) chkListMenu
        string ordering = ""; // (textbox) txtItemOrder  
        string productLevelId = "";
        DateTime updateDate = DateTime.Now;
        int checkPosCount = 0;

        if (Request.QueryString.Get("productLevelId") != null)
        {
            productLevelId = Request.QueryString.Get("productLevelId");
        }

        welcomeImageID = txtWelcomeImageID.Text;

        // Path.GetFileName drops any client path and spaces become underscores, so "My Pic.jpg"
        // becomes "My_Pic.jpg". MIME type is judged by extension alone, and a non-image name is
        // emptied so nothing is saved.
        imageFileName = Path.GetFileName(txtImageLink1.FileName).Replace(" ", "_").Trim();
        if (imageFileName != "" &&
            !MimeMapping.GetMimeMapping(imageFileName).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
        {
            imageFileName = "";
        }
        if (txtImageLink1.HasFile && imageFileName != "")
        {
            // An existing file of the same name gets the record ID as a prefix, e.g.
            // "8_My_Pic.jpg", so the older file stays on disk.
            if (File.Exists(dir + "/" + imageFileName)) // keep the picture that another record may show
                imageFileName = welcomeImageID + "_" + imageFileName;
            txtImageLink1.SaveAs(dir + "/" + imageFileName);
        }
        if (page == "edit" && imageFileName == "") // edit, don't select new file
        {
            // clearpic stores a null file name, removing the image from the record.
            if (Request.QueryString.Get("clearpic") != null) //cross clear pic
            {
                imageFileName = null;
            }
            else
            {
                // Otherwise the previous name is recovered from the preview markup; the
                // placeholder text has no "&nbsp;" and yields an empty name.
                int nameEnd = showImageName.InnerHtml.IndexOf("&nbsp;");
                imageFileName = nameEnd >= 0 ? HttpUtility.HtmlDecode(showImageName.InnerHtml.Substring(0, nameEnd)) : "";
            }
        }

        //just get which data is checked
        checkPosCount = 0;
        // Joins checked values with commas: items 3 and 5 give "3,5", and none checked gives an
        // empty string.
        for (int i = 0; i < chkListMenu.Items.Count; i++)
        {
            if (chkListMenu.Items[i].Selected)
            {
                checkPosCount = checkPosCount + 1;
                if (checkPosCount > 1)
                {
                    productIDList = productIDList + ",";
                }
                productIDList = productIDList + chkListMenu.Items[i].Value;
            }
        }

        ordering = txtItemOrder.Text; // (textbox) txtItemOrder  

        // Convert.ToInt32 throws FormatException for non-numeric ordering or for a missing
        // productLevelId, which stays "".
        welcomeModel.WelcomeImageID = Convert.ToInt32(welcomeImageID);
        welcomeModel.ProductLevelID = Convert.ToInt32(productLevelId);
        welcomeModel.ImageFileName = imageFileName;
        welcomeModel.ProductIDList = productIDList;
        welcomeModel.Ordering = Convert.ToInt32(ordering);
        welcomeModel.UpdateDate = updateDate;

        welcomeList.Add(welcomeModel);

        // Page values other than add or edit save nothing and stay on this page.
        if (page == "add")
        {
            welcomeService.insertWelcomeImage(db, conn, welcomeList);
            Response.Redirect("listWelcomeImage.aspx?productLevelId=" + productLevelId);
        }
        else if (page == "edit")
        {
            welcomeService.updateWelcomeImage(db, conn, welcomeList);
            Response.Redirect("listWelcomeImage.aspx?productLevelId=" + productLevelId);
        }
    }

    /// <summary>
    /// Reads entry set 40013 from Resources\Language05.xml in the session language; the indexes 0
    /// to 8 map in order to the controls below, so fewer than nine entries throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected void callLanguageXml()
    {
        int langID = Convert.ToInt32(Session["LangID"]);

        string langXml = "Language05.xml";
        string appPath = Request.PhysicalApplicationPath;
        appPath += @"\Resources\";
        appPath += langXml;
        List<Language_Data> langData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(40013, -1, -1, langID
                    , appPath);

        btnSubmit.Text = langData[0].Lang;//SaveData
        btnCancel.Value = langData[1].Lang;//Cancel
        Label1.Text = langData[2].Lang;//WelcomeImageID
        Label2.Text = langData[3].Lang;//ShowPicture
        Label3.Text = langData[4].Lang;//ImageLink
        Label4.Text = langData[5].Lang;//ItemOrder
        // These two strings are kept in fields for Page_Load and createShowPicture, which is why
        // this method must run before them.
        txtPrevPage = langData[6].Lang;//Previous Page
        txtShowPicName = langData[7].Lang;//showImageName
        Label5.Text = langData[8].Lang;//ProductID


    }
}
