/*
 * One imported sheet row: the category type from the request, plus code, name and coefficient from
 * columns one to three.
 */
namespace GALREVAN.RoyaltyFundsMng.Business.Models.RoyaltyFundTypeDetail
{
    /// <summary>
    /// One imported royalty standard
    /// </summary>
    public class RoyaltyFundTypeDetailModel
    {
        public int CategoryType { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public decimal Coefficient { get; set; }
    }
}
