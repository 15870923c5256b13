/*
 * Plain data holders: a welcome image tied to a product level with its picture file, product list,
 * ordering and update time, and a product's ID and name.
 */
using System;

namespace ClsModel
{
    public class ClsWelcomeImageModel
    {
        public int WelcomeImageID { get; set; }
        public int ProductLevelID { get; set; }
        public string ImageFileName { get; set; }
        public string ProductIDList { get; set; }
        public int Ordering { get; set; }
        public DateTime UpdateDate { get; set; }
    }

    public class ClsProductsModel
    {
        public int ProductID { get; set; }
        public string ProductName1 { get; set; }
    }

    public class ClsProductLevelModel
    {
    }
}
