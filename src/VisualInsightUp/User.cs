/*
 * Holds one user's id, user type, first and last names, and organization as public fields.
 */
namespace VisualInsight
{
    public class User
    {
        public ulong userid;
        public int usertype;
        public string firstname;
        public string lastname;
        public string organization;
    }
}
