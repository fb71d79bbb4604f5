/*
 * Account roles: Admin is zero, User one and Guest two.
 */
namespace VideoClipBuilder.Common.UserInformation
{
    public enum UserLevel
    {
        Admin=0,
        User,
        Guest            
    };
}
