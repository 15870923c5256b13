/*
 * Reads and writes welcomeimage rows and reads product rows through CDBUtil, turning DataTable
 * rows into the model classes. Every method takes the CDBUtil and the connection from its caller.
 * Each query or statement opens and closes that connection by itself, so the methods need no set
 * order of calls. Values always go in as MySqlParameter objects whose names match the SQL
 * placeholders. Reads of welcomeimage go through toList and its writes through toParameters, so
 * those two helpers carry the column set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
using ClsModel;

namespace ClsService
{
    public class WelcomeImageService
    {
        /// <summary>
        /// Wraps the highest WelcomeImageID in a one-item list. IFNULL turns an empty table into 0
        /// rather than DBNull, which Convert.ToInt32 would reject. With IDs 1, 4 and 7 stored, the
        /// result holds 7.
        /// </summary>
        public List<ClsWelcomeImageModel> getMaxWelcomeImageID(CDBUtil db, MySqlConnection conn)
        {
            ClsWelcomeImageModel welcomeModel = new ClsWelcomeImageModel();
            welcomeModel.WelcomeImageID = Convert.ToInt32(db.List(conn,
                "SELECT IFNULL(MAX(WelcomeImageID), 0) FROM welcomeimage").Rows[0][0]);
            return new List<ClsWelcomeImageModel> { welcomeModel };
        }

        public List<ClsWelcomeImageModel> getWelcomeImage(CDBUtil db, MySqlConnection conn, int id)
        {
            // Gives an empty list when no row has this ID.
            return toList(db.List(conn, "SELECT * FROM welcomeimage WHERE WelcomeImageID = @id",
                new MySqlParameter("@id", id)));
        }

        public List<ClsWelcomeImageModel> getWelcomeImageByProductLevelID(CDBUtil db, MySqlConnection conn, int productLevelId)
        {
            // Rows come back sorted by Ordering, which is the order the list page shows them in.
            return toList(db.List(conn, "SELECT * FROM welcomeimage WHERE ProductLevelID = @productLevelId ORDER BY Ordering",
                new MySqlParameter("@productLevelId", productLevelId)));
        }

        /// <summary>
        /// The model's own WelcomeImageID is written as is, so the caller must choose it first, for
        /// instance one above the value from getMaxWelcomeImageID. Each model is a separate
        /// statement, and an exception stops the loop, leaving the later models unwritten.
        /// </summary>
        public void insertWelcomeImage(CDBUtil db, MySqlConnection conn, List<ClsWelcomeImageModel> list)
        {
            foreach (ClsWelcomeImageModel welcomeModel in list)
            {
                db.Execute(conn, "INSERT INTO welcomeimage (WelcomeImageID, ProductLevelID, ImageFileName, ProductIDList, Ordering, UpdateDate) " +
                    "VALUES (@WelcomeImageID, @ProductLevelID, @ImageFileName, @ProductIDList, @Ordering, @UpdateDate)", toParameters(welcomeModel));
            }
        }

        public void updateWelcomeImage(CDBUtil db, MySqlConnection conn, List<ClsWelcomeImageModel> list)
        {
            foreach (ClsWelcomeImageModel welcomeModel in list)
            {
                // Matches on WelcomeImageID and overwrites every other column. An ID with no row
                // changes nothing and raises no error, since the row count from Execute is
                // dropped.
                db.Execute(conn, "UPDATE welcomeimage SET ProductLevelID = @ProductLevelID, ImageFileName = @ImageFileName, " +
                    "ProductIDList = @ProductIDList, Ordering = @Ordering, UpdateDate = @UpdateDate WHERE WelcomeImageID = @WelcomeImageID",
                    toParameters(welcomeModel));
            }
        }

        /// <summary>
        /// These names must match the placeholders of both the INSERT and the UPDATE, or that
        /// placeholder is no longer bound.
        /// </summary>
        private MySqlParameter[] toParameters(ClsWelcomeImageModel welcomeModel)
        {
            return new MySqlParameter[] {
                new MySqlParameter("@WelcomeImageID", welcomeModel.WelcomeImageID),
                new MySqlParameter("@ProductLevelID", welcomeModel.ProductLevelID),
                new MySqlParameter("@ImageFileName", welcomeModel.ImageFileName),
                new MySqlParameter("@ProductIDList", welcomeModel.ProductIDList),
                new MySqlParameter("@Ordering", welcomeModel.Ordering),
                new MySqlParameter("@UpdateDate", welcomeModel.UpdateDate) };
        }

        private List<ClsWelcomeImageModel> toList(DataTable table)
        {
            List<ClsWelcomeImageModel> list = new List<ClsWelcomeImageModel>();
            foreach (DataRow row in table.Rows)
            {
                ClsWelcomeImageModel welcomeModel = new ClsWelcomeImageModel();
                // Convert.ToInt32 and Convert.ToDateTime throw on a NULL column, so the four
                // numeric and date columns must hold values; only the two text columns tolerate
                // NULL.
                welcomeModel.WelcomeImageID = Convert.ToInt32(row["WelcomeImageID"]);
                welcomeModel.ProductLevelID = Convert.ToInt32(row["ProductLevelID"]);
                welcomeModel.ImageFileName = row["ImageFileName"].ToString(); // a cleared picture (NULL) reads as ""
                welcomeModel.ProductIDList = row["ProductIDList"].ToString();
                welcomeModel.Ordering = Convert.ToInt32(row["Ordering"]);
                welcomeModel.UpdateDate = Convert.ToDateTime(row["UpdateDate"]);
                list.Add(welcomeModel);
            }
            return list;
        }
    }

    public class ProductsService
    {
        public List<ClsProductsModel> getProductsByProductLevelID(CDBUtil db, MySqlConnection conn, int productLevelId)
        {
            List<ClsProductsModel> list = new List<ClsProductsModel>();
            // Products come sorted by ID, and a NULL name becomes an empty string.
            foreach (DataRow row in db.List(conn, "SELECT ProductID, ProductName1 FROM products WHERE ProductLevelID = @productLevelId ORDER BY ProductID",
                new MySqlParameter("@productLevelId", productLevelId)).Rows)
            {
                ClsProductsModel productModel = new ClsProductsModel();
                productModel.ProductID = Convert.ToInt32(row["ProductID"]);
                productModel.ProductName1 = row["ProductName1"].ToString();
                list.Add(productModel);
            }
            return list;
        }
    }

    public class ProductLevelService
    {
    }
}
