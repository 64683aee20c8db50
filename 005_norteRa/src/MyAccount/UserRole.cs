/*
 * Enumerates the three user roles: student, parent and consultant.
 */
namespace norteRa.MyAccount
{
    public enum UserRole
    {
        student, parent, consultant
    }
}
