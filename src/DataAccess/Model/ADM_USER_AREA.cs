/*
 * Assigns a city to a user with a string active flag; CITY_ID and USER_ID are plain ints that read
 * 0 until set.
 */
namespace DataAccess.Model
{
    public partial class ADM_USER_AREA
    {
        public ADM_USER_AREA()
        {
        }
    
        public int USER_AREA_ID { get; set; }
        public int CITY_ID { get; set; }
        public int USER_ID { get; set; }
        public string ISACTIVE { get; set; }
    
        public virtual CM_CITY CM_CITY { get; set; }
    }
}
